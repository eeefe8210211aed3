using Common.Managers;
using Common.Managers.States;

public class TitleState : TamagotchiUIState<TitleConnector>
{
    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);

        connector.playButton.onClick.RemoveAllListeners();
        connector.playButton.onClick.AddListener(() =>
        {
            // MainMenuState uncovers the screen once it has started.
            TransitionScreen.Instance.Cover(() =>
            {
                Manager.Get<StateMachineManager>().SetState<MainMenuState>();
            });
        });
    }
}
