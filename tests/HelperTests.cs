/*
 * Exercises scene helpers and the pet's idle behaviour inside the test process. Time advances only
 * through Wait, which feeds "wait" commands to the host loop and returns what it printed. Tests
 * that need the menu, canvas or pet call InProcessGame.Start, which starts the game only if no
 * popup connector exists yet. The "engine" collection keeps these classes from running in
 * parallel, because they share one scene.
 */
using System;
using System.Collections.Generic;
using Common.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The scene helpers and the pet's idle life, in this process, frames run by the stand-in's loop.</summary>
[Collection("engine")]
public class HelperTests
{
    /// <summary>
    /// Maps 0 to 0 and 1 to 1 and is symmetric, so halfway through a tween the value is about
    /// halfway, as the 4 to 6 range expects.
    /// </summary>
    static readonly AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    /// <summary>
    /// Returns the printed output, so tests can match lines such as anim or sound.
    /// </summary>
    static string Wait(string seconds)
    {
        return InProcessGame.Run("wait " + seconds);
    }

    static T Make<T>(string name) where T : Component
    {
        // RectTransform is added with T, so the graphic's rectTransform, which casts the
        // transform, is not null.
        return new GameObject(name, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    // Scene helpers

    [Fact]
    public void TweenerRunsTweensToTheirEndsAndFinishesEachOnce()
    {
        var tweener = new GameObject("Tweener").AddComponent<Tweener>();
        var camera = new GameObject("Camera").AddComponent<Camera>();
        float value = 0;
        var position = Vector3.zero;
        var color = Color.white;
        int finished = 0;
        tweener.AddTween(new FloatTween(1, 0, 10, v => value = v, () => finished++, curve));
        tweener.AddTween(new PositionTween(1, Vector3.zero, new Vector3(1, 2, 3), v => position = v, () => finished++, curve));
        tweener.AddTween(new GenericTween<Color>(1, Color.white, Color.black, v => color = v, Color.Lerp, () => finished++, curve));
        tweener.AddTween(new CameraRotateTween(camera, 90, 0, 1, curve, () => finished++));
        Wait("0.5");
        // The float tween runs from 0 to 10 over 1 s; at 0.5 s the eased curve gives about 5.
        Assert.InRange(value, 4, 6);
        Wait("1");
        // At 1.5 s every tween has passed its 1 s end, and finished is 4. Each callback ran
        // exactly once even though frames kept coming.
        Assert.Equal((10f, new Vector3(1, 2, 3), Color.black, 4), (value, position, color, finished));
        // The third argument is the number of decimal places compared.
        Assert.Equal(90, camera.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void FadderCoversThenLetsClicksThrough()
    {
        new GameObject("Tweener").AddComponent<Tweener>();
        var fadder = Make<Image>("Fade").gameObject.AddComponent<Fadder>();
        fadder.fadeImage = fadder.GetComponent<Image>();
        fadder.fadeColor = Color.black;
        fadder.animationValues = curve;
        Wait("0");
        bool covered = false;
        fadder.Fade(() => covered = true, false, false);
        // Right after Fade starts, the image blocks clicks while it covers the screen.
        Assert.True(fadder.fadeImage.raycastTarget);
        Wait("1");
        // After the fade, the callback has run and the black image is still shown, but it no
        // longer catches clicks.
        Assert.True(covered && fadder.fadeImage.enabled && !fadder.fadeImage.raycastTarget);
        Assert.Equal(Color.black, fadder.fadeImage.color);
    }

    [Fact]
    public void GradientTintsFromBottomToTop()
    {
        var gradient = Make<Text>("Title").gameObject.AddComponent<Gradient>();
        Wait("0");
        var vh = new VertexHelper();
        // The vertices lie at heights 10, 0 (default position) and 5.
        vh.AddUIVertexTriangleStream(new List<UIVertex> { new UIVertex { position = new Vector3(0, 10, 0) }, new UIVertex(), new UIVertex { position = new Vector3(0, 5, 0) } });
        gradient.ModifyMesh(vh);
        var vertices = new List<UIVertex>();
        vh.GetUIVertexStream(vertices);
        // The red channel rises with height: 0 at y 0, 255 at y 10, and 127.5 rounded to 128 at y
        // 5.
        Assert.Equal(new byte[] { 255, 0, 128 }, vertices.ConvertAll(v => v.color.r).ToArray());
    }

    [Fact]
    public void FPSCounterShowsTheFrameTime()
    {
        var counter = Make<Text>("FPS").gameObject.AddComponent<FPSCounter>();
        counter.text = counter.GetComponent<Text>();
        Wait("3");
        // The expected text means frames 20 ms apart, and 1000 / 20 gives 50 fps.
        Assert.Equal("20.0 ms (50 fps)", counter.text.text);
    }

    [Fact]
    public void PoolsHandOutPushedObjectsAgain()
    {
        var simple = new SimplePool();
        simple.Init(1, () => new GameObject("Obstacle"));
        var obstacle = simple.Pop();
        simple.Push(obstacle);
        // Push deactivates the object, and the next Pop hands back that same object active again.
        Assert.False(obstacle.activeSelf);
        Assert.Same(obstacle, simple.Pop());
        Assert.True(obstacle.activeSelf);

        var parent = new GameObject("Dots").transform;
        int pushed = 0;
        var pool = new ObjectPool();
        pool.Init(0, () => new GameObject("Dot"), go => pushed++, parent);
        var dot = pool.Pop();
        // PushMe returns the dot to the pool after 0.6 s, which falls within the 1 s wait.
        dot.AddComponent<PushMe>().Init(pool, 0.6f);
        Wait("1");
        Assert.Equal(1, pushed);
        Assert.Same(parent, dot.transform.parent);
        // The test uses == null because Unity's equality operator reports a destroyed component as
        // null, even though the reference is not.
        Assert.True(dot.GetComponent<PushMe>() == null);
        Assert.Same(dot, pool.Pop());
    }

    [Fact]
    public void InputBlockerAndOnTopShowRestoreWhatTheyLift()
    {
        InProcessGame.Start();
        var panel = Make<RectTransform>("Panel");
        panel.SetParent(Manager.Get<CanvasManager>().canvas.transform, false);
        var items = new[] { Make<RectTransform>("A"), Make<RectTransform>("B") };
        Array.ForEach(items, item => item.SetParent(panel, false));

        InputEnabler.Instance.BlockInput();
        InputEnabler.Instance.PutOnTop(items[0].gameObject);
        // PutOnTop moved the item under a new parent. That parent is active while input is blocked
        // and inactive once input is enabled again.
        var blende = items[0].parent;
        Assert.True(blende.gameObject.activeSelf);
        InputEnabler.Instance.RestoreObject(items[0].gameObject);
        InputEnabler.Instance.EnableInput();
        Assert.False(blende.gameObject.activeSelf);

        OnTopShow.Instance.PutOnTop(items[0].gameObject);
        Assert.Same(OnTopShow.Instance.transform, items[0].parent);
        OnTopShow.Instance.RestoreObject(items[0].gameObject);
        // RestoreObject puts the item back under the panel at its first sibling index, where it
        // was.
        Assert.Equal(((Transform)panel, 0), (items[0].parent, items[0].GetSiblingIndex()));
        OnTopShow.Instance.ShowTutorialHand(items[1].gameObject);
        // The hand sits half a unit right of and below the target's position.
        Assert.Equal(items[1].position + new Vector3(0.5f, -0.5f, 0), OnTopShow.Instance.tutorialHand.transform.position);
        OnTopShow.Instance.HideHand();
        Assert.False(OnTopShow.Instance.tutorialHand.activeSelf);
        // The panel is removed because later tests in the collection share this scene.
        Object.Destroy(panel.gameObject);
    }

    [Fact]
    public void UtilitiesRoundAndSolve()
    {
        // A value of 150 already rounds up to 200, while 149.4 rounds down to 100.
        Assert.Equal((100, 200), (Utilities.roundToNearestHundred(149.4f), Utilities.roundToNearestHundred(150)));
        // x² − 3x + 2 has roots 2 and 1; true selects the larger root, 2.
        Assert.Equal((2f, 1f), (Utilities.quadForm(1, -3, 2, true), Utilities.quadForm(1, -3, 2, false)));
        // x² + 1 has no real root, so the result is NaN.
        Assert.True(float.IsNaN(Utilities.quadForm(1, 0, 1, true)));
        // The timestamp is in Unix seconds and may differ from now by at most one second.
        Assert.InRange(Utilities.getCurrentTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
    }

    [Fact]
    public void ResourcesLoaderLoadsTheGamesTextFiles()
    {
        Assert.Contains("food_0=", ResourcesLoader.instance.LoadAsset<TextAsset>("translations").text);
        // An asset name that is not found gives null.
        Assert.Null(ResourcesLoader.instance.LoadAsset<TextAsset>("missing"));
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectAcrossASceneLoad()
    {
        InProcessGame.Start();
        var kept = new GameObject("Kept", typeof(DontDestroyOnLoad));
        var plain = new GameObject("Plain");
        // The Gameplay scene loads again as after a minigame, and the menu state is set again.
        SceneManager.LoadScene("Gameplay");
        Wait("0.1");
        Manager.Get<StateMachineManager>().SetState<MainMenuState>();
        Wait("0.1");
        // The plain object was destroyed by the scene load and compares equal to null; the kept
        // one survives.
        Assert.True(kept != null && plain == null);
    }

    // Idle life

    [Fact]
    public void PetBlinksOrBobsItsHeadEveryTwoSeconds()
    {
        InProcessGame.Start();
        var animator = MainMenu.currentPet.GetComponent<Animator>();
        animator.SetTrigger("None");
        // Waiting just over two seconds lets one idle cycle fire.
        var output = Wait("2.1");
        var state = animator.GetCurrentAnimatorStateInfo(0);
        Assert.True(state.IsName("BlinkTrg") || state.IsName("BobbleTrg"));
        Assert.Matches("anim Pet (BlinkTrg|BobbleTrg)", output);
    }

    [Fact]
    public void PetSoundMethodsPlayTheirNamedSounds()
    {
        InProcessGame.Start();
        // Sound is switched on so each played sound prints a line.
        Manager.Get<SoundsManager>().soundEnabled = true;
        var pet = MainMenu.currentPet;
        var output = InProcessGame.Printed(() =>
        {
            pet.MakeHappySound();
            pet.MakeWaveSound();
            pet.MakeBoredSound();
            pet.MakeHungrySound();
            pet.MakeEatSound();
            pet.MakeHappyJumpSound();
        });
        // Lines are compared in call order; \r is stripped so Windows line endings still match.
        Assert.Equal("sound Reward_Hapiness_anim_02_mono,sound idle_waving_01,sound idle_boring,sound idle_hungry,sound crunch,sound happy_jump",
            string.Join(",", output.Trim().Split('\n')).Replace("\r", ""));
    }
}
