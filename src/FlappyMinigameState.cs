/*
 * An empty connector and state whose behaviour all comes from MInigameState.
 */
using Common.Managers.States;
using Common.Managers.States.UI;
using UnityEngine;

public class FlappConnector : UIConnector
{
}

public class FlappyMinigameState : MInigameState<FlappConnector>
{
}
