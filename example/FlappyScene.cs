using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The FlappyMinigame scene: the balloon player drifting right with the camera following it,
/// the obstacle generator it switches on at the first tap, and the canvas with the tutorial texts
/// and the completion screen.
/// </summary>
static class FlappyScene
{
    public static void Build()
    {
        var canvas = Ui<Canvas>("Canvas", null).transform;
        var hud = Screen<FlappConnector>("Flappy", canvas);
        var tutorial = Make("TutorialTexts", hud.transform, typeof(RectTransform));
        Label("TapToStart", tutorial.transform, "Tap to start");
        Label("TapToJump", tutorial.transform, "Tap to jump over the walls");

        var player = Add<FlappyPlayer>("Player", null);
        player.gameObject.AddComponent<Rigidbody>().useGravity = false;
        player.gameObject.AddComponent<SphereCollider>();
        Add<Animator>("Balloons", player.transform);
        player.tutorialTexts = tutorial;
        var obstacles = Add<ObstacleGenerator>("Obstacles", null);
        obstacles.objectToFollow = player.gameObject;
        obstacles.obstaclesRandom = new[] { Obstacle("Walls", 3.5f), Obstacle("NarrowWalls", 3) };
        obstacles.distanceXToPregenerate = 20;
        obstacles.startObstacleXDistance = 6;
        obstacles.topRandomY = 1.5f;
        obstacles.bottomRandomY = -1.5f;
        obstacles.distanceToClear = 10;
        player.obstacleCreator = obstacles.gameObject;

        var camera = Add<Camera>("Main Camera", null);
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -15);
        camera.gameObject.AddComponent<FollowXAxis>().objectToFollow = player.gameObject;

        var starter = Add<GameStarter>("GameStarter", null);
        starter.player = player;
        starter.counter = Label("Counter", hud.transform);
        MusicScene.Completion(canvas);
        Add<Tweener>("Tweener", null);
        var sounds = Add<AudioClipsList>("AudioClipsList", null);
        sounds.clips = new[] { Clip("main_success") };
    }

    /// <summary>A wall above and one below a gap of the given height, each a box collider.</summary>
    static GameObject Obstacle(string name, float gap)
    {
        var obstacle = Prefab(name);
        var top = Add<BoxCollider>("Top", obstacle.transform);
        top.transform.localPosition = new Vector3(0, gap / 2 + 5, 0);
        top.size = new Vector3(1, 10, 1);
        var bottom = Add<BoxCollider>("Bottom", obstacle.transform);
        bottom.transform.localPosition = new Vector3(0, -gap / 2 - 5, 0);
        bottom.size = new Vector3(1, 10, 1);
        return obstacle;
    }
}
