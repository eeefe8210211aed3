using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States;
using static Kit;

/// <summary>
/// The Gameplay scene: camera, canvas with every state's connector, the scene helpers, the pet's
/// place and creator, the rooms, the clothes catalogue. Art is blank placeholders.
/// </summary>
static class Gameplay
{
    // Every sound name the scripts ask AudioClipsList for.
    public static readonly string[] SoundNames =
    {
        "Reward_Hapiness_anim_02_mono", "crunch", "fail", "gift_open_mono", "happy_jump", "idle_boring",
        "idle_hungry", "idle_waving_01", "m_1", "main_success", "tranission", "pet_party_new_v1",
    };

    public static void Build()
    {
        var camera = Add<Camera>("Main Camera", null);
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.5f, 0);

        var canvas = Ui<Canvas>("Canvas", null).transform;
        Helpers(canvas);

        Screen<InitializerConnector>("Initializer", canvas);
        var title = Screen<TitleConnector>("Title", canvas);
        title.playButton = Ui<Button>("Play", title.transform);

        MainMenuUi.Build(canvas);
        Popups.Build(canvas);

        // Under the camera, so the pet stands in front of it in whichever room it faces.
        var petParent = Make("PetParent", camera.transform);
        petParent.tag = "PetParent";
        var petCreator = Add<PetCreator>("PetCreator", null);
        petCreator.petPrefab = Pet.Build();
        petCreator.petPosition = new Vector3(0, -1.5f, 3);

        Rooms.Build(camera);
        Closet.Catalogue();
        Add<GameLauncher>("GameLauncher", null);
    }

    /// <summary>The scene helpers every scene that shows the menu needs.</summary>
    static void Helpers(Transform canvas)
    {
        var transition = Add<TransitionScreen>("TransitionScreen", null);
        transition.coverScreenPrefab = Prefab("Cover", typeof(RectTransform), typeof(Image), typeof(Animator));
        // Over the whole screen: clear until its cover clip has played, clear again after its uncover clip.
        var cover = transition.coverScreenPrefab.GetComponent<Image>();
        Stretch(cover);
        cover.color = Color.clear;
        cover.GetComponent<Animator>().AddClip("cover", screen => screen.GetComponent<Image>().color = Color.black);
        cover.GetComponent<Animator>().AddClip("uncover", screen => screen.GetComponent<Image>().color = Color.clear);

        var inputEnabler = Ui<InputEnabler>("InputEnabler", canvas);
        inputEnabler.blendePrefab = Prefab("Blende", typeof(RectTransform), typeof(Image));

        var onTop = Ui<OnTopShow>("OnTopShow", canvas);
        onTop.tutorialHand = Ui<Image>("TutorialHand", onTop.transform).gameObject;
        Label("Hand", onTop.tutorialHand.transform, "tap here");
        onTop.tutorialHand.SetActive(false);

        Add<GlobalInvoker>("GlobalInvoker", null);
        Add<Tweener>("Tweener", null);
        var sounds = Add<AudioClipsList>("AudioClipsList", null);
        sounds.clips = System.Array.ConvertAll(SoundNames, Clip);
    }
}
