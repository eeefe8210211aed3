/*
 * Base for minigame states, generic over their connector, that advances an unfinished tutorial by
 * one step on start.
 */
using Common.Managers.States.UI;
using Common.Managers.States;
using Common.Managers;

public class MInigameState<T> : TamagotchiUIState<T> where T : UIConnector {

    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
		if(Tutorial.haveTutorialNotEnded)
		{
			Tutorial.SetNextStep();
		}
    }
}
