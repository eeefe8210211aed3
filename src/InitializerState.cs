/*
 * A startup state with an empty connector. At the end of the frame it starts in, it replaces
 * itself with TitleState through the state machine.
 */
using System.Collections;
using Common.Managers;
using Common.Managers.States.UI;
using Common.Managers.States;
using UnityEngine;

public class InitializerConnector : UIConnector
{
	
}

public class InitializerState : TamagotchiUIState<InitializerConnector> {

    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
        
		StartCoroutine(changeMenuState());
    }

    public override void UnfreezeState()
    {
        base.UnfreezeState();
    }

	IEnumerator changeMenuState() {
		// The coroutine waits so that StartState returns before the state is swapped.
		yield return new WaitForEndOfFrame();
        Manager.Get<StateMachineManager>().SetState<TitleState>();
	}
}
