/*
 * Opens the yes/no popup by passing its start parameter, cast to DecidePopupParams, to the
 * connector.
 */
using Common.Managers.States;
using UnityEngine;

public class DecidePopupState : TamagotchiUIState<DecidePopupConnector> {

    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
        connector.Init(startParameter as DecidePopupParams);
    }
}
