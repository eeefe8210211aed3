using Common.Managers;
using UnityEngine;

/// <summary>
/// Starts the state machine on the first load of the Gameplay scene. A reload (after a minigame)
/// finds a state already running and leaves it to that state.
/// </summary>
public class GameLauncher : MonoBehaviour
{
    void Start()
    {
        if (Manager.Get<StateMachineManager>().currentState == null)
        {
            Manager.Get<StateMachineManager>().SetState<InitializerState>();
        }
    }
}
