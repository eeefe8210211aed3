/*
 * Shows a tutorial message window; OK moves the tutorial on only when it is still at the shown
 * step, then pops the window.
 */
using Common.Managers;
using Common.Managers.States;

public class TutorialWindowState : TamagotchiUIState<TutorialWindowConnector>
{
    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);

        // Any other parameter type throws InvalidCastException here.
        TutorialStartParam param = (TutorialStartParam)startParameter;
        // For step Dress the key is "tutorial.Dress" and the fallback text "Dress".
        connector.messageText.text = string.IsNullOrEmpty(param.text)
            ? Manager.Get<TranslationsManager>().GetText("tutorial." + param.step, param.step.ToString())
            : param.text;

        connector.okButton.onClick.RemoveAllListeners();
        connector.okButton.onClick.AddListener(() =>
        {
            // The step moves first, so the menu below sees the new step when it unfreezes.
            if (Tutorial.IsStepEqual(param.step))
                Tutorial.SetNextStep();
            Manager.Get<StateMachineManager>().PopState();
        });
    }
}
