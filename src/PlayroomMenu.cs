using System.Collections;
using Common.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Playroom screen: each minigame button covers the screen, then loads the minigame's scene.
/// </summary>
public class PlayroomMenu : RoomMenu {

    public Button musicButton;
    public Button balloonButton;

    void Start () {
        musicButton.onClick.AddListener(() => {
            TransitionScreen.Instance.Cover(() => {
                SceneManager.LoadScene("MusicMinigame");
                TransitionScreen.Instance.GoToMusicMinigame();
            });
        });
        balloonButton.onClick.AddListener(() => {
            TransitionScreen.Instance.Cover(() => {
                SceneManager.LoadScene("FlappyMinigame");
                // This menu goes with the old scene, so the kept transition screen waits for the load.
                TransitionScreen.Instance.StartCoroutine(startFlappyAfterLoad());
            });
        });
    }

    IEnumerator startFlappyAfterLoad() {
        yield return null;
        Manager.Get<StateMachineManager>().SetState<FlappyMinigameState>();
    }
}
