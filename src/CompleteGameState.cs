/*
 * Runs the completion screen for a minigame. StartState reads the progress value from
 * InitCompleteGameParams and gives it to the connector. On OK it loads the Gameplay scene and
 * switches to the main menu at the end of the frame. At the end of the next frame it adds the same
 * value to the player's Fun meter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CompleteGameState : TamagotchiUIState<CompleteGameConnector> {

    public override void StartState(Common.Managers.States.StartParameter startParameter)
    {
        base.StartState(startParameter);

        // The start parameter must be an InitCompleteGameParams, because the as cast yields null
        // for any other type.
        var param = startParameter as InitCompleteGameParams;


        connector.Init(param.progressValue, () =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Gameplay");

            GoToMainMenuFrame(param.progressValue);
            
            
            // The tutorial advances only while it is still unfinished.
            if (Tutorial.haveTutorialNotEnded)
            {
                Tutorial.SetNextStep();
            }
        });
    }

    public void GoToMainMenuFrame(int funToAdd)
    {
        StartCoroutine(goToMainMenu(funToAdd));
    }

    protected IEnumerator goToMainMenu(int funToAdd){
		yield return new WaitForEndOfFrame();
        Common.Managers.Manager.Get<Common.Managers.StateMachineManager>().SetState<MainMenuState>(null);
        TransitionScreen.Instance.Uncover();
		yield return new WaitForEndOfFrame();
		DataManager.Instance.playerData.AddToMeter(funToAdd, MeterType.Fun);
	}
}
