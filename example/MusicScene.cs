/*
 * Builds the music minigame scene in code: the camera, the hidden HUD, the object generator, and
 * the minigame that points at that generator. A single loop over three lanes fills every per-lane
 * array and list at the same index. Life i, dot i, pop i, and lane, model and button i therefore
 * all belong to lane i + 1. Completion is public and returns the connector it builds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The MusicMinigame scene: three lanes running down the screen to their buttons, the minigame
/// with its prefabs, and the canvas with the points, the lives and the completion screen.
/// </summary>
static class MusicScene
{
    public static void Build()
    {
        var camera = Add<Camera>("Main Camera", null);
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);

        var canvas = Ui<Canvas>("Canvas", null).transform;
        var hud = Screen<MusicMinigameConnector>("MusicMinigame", canvas);
        hud.hitCounter = Label("HitCounter", hud.transform, "Points: 0");
        // Sized for three slots, and the loop below fills each one.
        hud.lifes = new GameObject[3];
        var generator = Add<MusicObjectGenerator>("MusicObjectGenerator", null);
        // The pool's parent is a root object of its own, outside the canvas.
        generator.poolParent = Make("Pool", null);
        generator.musicDots = new GameObject[3];
        generator.poppingParticles = new GameObject[3];
        var game = Add<MusicMiniGame>("MusicMiniGame", null);
        game.musicObjectGenerator = generator;
        game.lanes = new List<GameObject>();
        game.lanesModels = new List<GameObject>();
        game.buttons = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            hud.lifes[i] = Ui<Image>("Life" + (i + 1), hud.transform).gameObject;
            Label("Heart", hud.lifes[i].transform, "life " + (i + 1));
            generator.musicDots[i] = Prefab("Dot" + (i + 1), typeof(MeshRenderer));
            generator.poppingParticles[i] = Prefab("Pop" + (i + 1), typeof(ParticleSystem));
            // x is (i - 1) * 2, so the lanes sit at x = -2, 0 and 2, and every point of the centre
            // lane has x = 0.
            Lane(game, i + 1, (i - 1) * 2);
        }
        game.goodComboTextPrefab = ComboText("GoodCombo", "Good!");
        game.greatComboTextPrefab = ComboText("GreatCombo", "Great!");
        game.perfectComboTextPrefab = ComboText("PerfectCombo", "Perfect!");
        game.countdownTextPrefab = Countdown();

        Completion(canvas);
        var sounds = Add<AudioClipsList>("AudioClipsList", null);
        // This scene has its own AudioClipsList, holding four of the names that
        // Gameplay.SoundNames lists.
        sounds.clips = new[] { Clip("pet_party_new_v1"), Clip("m_1"), Clip("fail"), Clip("main_success") };
    }

    /// <summary>
    /// A lane from the top of the screen down to its button, which sits where a bubble is at
    /// the hit centre (0.845 of the way).
    /// </summary>
    static void Lane(MusicMiniGame game, int n, float x)
    {
        var lane = Add<BezierCurve>("Lane" + n, null);
        // For x = 2 the points are (0.6, 6), (1.6, 0) and (2, -6), so the outer lanes start near
        // the middle at the top and spread outward toward the bottom.
        lane.points = new[] { new Vector3(x * 0.3f, 6, 0), new Vector3(x * 0.8f, 0, 0), new Vector3(x, -6, 0) };
        game.lanes.Add(lane.gameObject);
        var model = Add<Animator>("LaneModel" + n, lane.transform);
        game.lanesModels.Add(model.gameObject);
        var button = Add<MusicGameButton>("LaneButton" + n, null);
        // For x = 2 this gives (1.86, -4.14); the centre lane's button sits at (0, -4.14).
        button.transform.position = new Vector3(x * 0.93f, -4.14f, 0);
        button.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 1);
        game.buttons.Add(button.gameObject);
    }

    static GameObject ComboText(string name, string text)
    {
        var combo = Prefab(name, typeof(RectTransform), typeof(Text), typeof(Animator));
        combo.GetComponent<Text>().text = text;
        return combo;
    }

    /// <summary>The countdown's texts wait hidden for its animation, which shows them in turn.</summary>
    static GameObject Countdown()
    {
        var countdown = Prefab("Countdown", typeof(RectTransform), typeof(Animator), typeof(MiniGameTextAnimator));
        var animator = countdown.GetComponent<MiniGameTextAnimator>();
        animator.textContent3 = Label("Three", countdown.transform, "3");
        animator.textContent2 = Label("Two", countdown.transform, "2");
        animator.textContent1 = Label("One", countdown.transform, "1");
        animator.textContent0 = Label("Start", countdown.transform, "Go!");
        // Runs after all four labels exist, so each of them is hidden, Go! included.
        foreach (var text in countdown.GetComponentsInChildren<Text>())
        {
            text.gameObject.SetActive(false);
        }
        return countdown;
    }

    /// <summary>The completion screen, also the FlappyMinigame scene's.</summary>
    public static CompleteGameConnector Completion(Transform canvas)
    {
        // Its progress bar is built the same way as MainMenuUi's Meter, with a Fill child, plus a
        // label that starts at 0%.
        var complete = Screen<CompleteGameConnector>("Complete", canvas);
        complete.progressBar = Ui<ProgressBar>("ProgressBar", complete.transform);
        complete.progressBar.fill = Ui<Image>("Fill", complete.progressBar.transform).transform;
        Label("Percent", complete.progressBar.transform, "0%");
        complete.okButton = Ui<Button>("OK", complete.transform);
        return complete;
    }
}
