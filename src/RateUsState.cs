/*
 * A rate prompt. StartState hooks the connector's apply and return callbacks. Four stars or fewer
 * switch to SupportState in no-email mode, and its return switches back to this prompt. Five or
 * more open the store page for this app's bundle, record that the user has rated, and pop the
 * prompt.
 */
using Common.Managers;
using Common.Managers.States;
using UnityEngine;

public class RateUsState : TamagotchiUIState<RateUsStateConnector>{

    public override void StartState(StartParameter parameter)
    {
        base.StartState(parameter);
        connector.onApplyButtonClicked = OnApply;
        connector.onReturnButtonClicked = OnReturn;
    }

    void OnApply(int starNo) {
        if (starNo <= 4)
        {
            var supportParameter = new SupportStateStartParameter();
            supportParameter.onReturn = () =>
            {
                Manager.Get<StateMachineManager>().SetState<RateUsState>();
            };
            supportParameter.noEmailMode = true;
            Manager.Get<StateMachineManager>().SetState<SupportState>(supportParameter);
        }
        else {
            Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
            Manager.Get<ModelManager>().timeBasedRateUs.RatedAlready();
            Manager.Get<StateMachineManager>().PopState();
        }
    }

    void OnReturn() {
        Manager.Get<StateMachineManager>().PopState();
    }

}
