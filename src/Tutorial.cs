/*
 * Static helpers that read and advance the tutorial step stored in DataManager's player data, and
 * that push the tutorial window state for a step.
 */
using UnityEngine;
using Common.Managers;


public class Tutorial
{
	public static TutorialSteps GetNextStep(TutorialSteps step)
	{
		if(step == TutorialSteps.End)
			return TutorialSteps.End;
		// Advances by the enum's underlying integer, so steps follow their numeric values; for
		// example, a step of 3 becomes the step of 4, while End stays End.
		return (TutorialSteps)((int)step+1);
	}
	
	public static TutorialSteps GetCurrentStep()
	{
		return DataManager.Instance.playerData.tutorialStep;
	}
	
	public static bool IsStepEqual(TutorialSteps step)
	{
		return DataManager.Instance.playerData.tutorialStep == step;
	}
	
	public static bool haveTutorialNotEnded
	{
		get { return DataManager.Instance.playerData.tutorialStep != TutorialSteps.End; }
	}
	
	public static TutorialSteps SetNextStep()
	{
		// Reads the stored step, advances it, and writes it back; the result is logged and
		// returned.
		DataManager.Instance.playerData.tutorialStep = GetNextStep(DataManager.Instance.playerData.tutorialStep);
		Debug.Log ("Tutorial step set: " + DataManager.Instance.playerData.tutorialStep);
		return DataManager.Instance.playerData.tutorialStep;
	}
	public static void ShowTutorialWindow(TutorialSteps step){
		Manager.Get<StateMachineManager> ().PushState<TutorialWindowState>(new TutorialStartParam(step, string.Empty));
	}
	public static void ShowTutorialWindowForCurrent(){
		// Does the same as ShowTutorialWindow, using the step currently stored in player data.
		Manager.Get<StateMachineManager> ().PushState<TutorialWindowState>(new TutorialStartParam(DataManager.Instance.playerData.tutorialStep, string.Empty));
	}
}
