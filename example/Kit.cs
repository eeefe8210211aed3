using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes scene objects: an object with its components under a parent; the scenes then set one
/// value a line, as the inspector would.
/// </summary>
static class Kit
{
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>A UI object: a RectTransform with the component T.</summary>
    public static T Ui<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A prefab (an asset outside the scene) with its components.</summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        var go = GameObject.Prefab(name);
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>A connector's object: under the canvas, hidden until its state starts.</summary>
    public static T Screen<T>(string name, Transform canvas) where T : Component
    {
        var screen = Ui<T>(name, canvas);
        screen.gameObject.SetActive(false);
        return screen;
    }

    /// <summary>A popup's connector: its first child, a background over the whole screen, takes the taps meant for what lies under it.</summary>
    public static T Popup<T>(string name, Transform canvas) where T : Component
    {
        var popup = Screen<T>(name, canvas);
        Stretch(Ui<Image>("Background", popup.transform));
        return popup;
    }

    /// <summary>Stretches the image over its parent, as anchors at the corners would.</summary>
    public static void Stretch(Image image)
    {
        image.rectTransform.offsetMin = Vector2.zero;
        image.rectTransform.offsetMax = Vector2.zero;
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }
}
