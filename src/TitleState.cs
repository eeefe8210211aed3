/*
 * Opens the title screen: play covers the screen, then sets the main menu state and, while the
 * tutorial is at its naming step, pushes the naming popup with a random name from the settings'
 * list as the proposal.
 */
using System.Collections.Generic;
using Common.Managers;
using Common.Managers.States;
using UnityEngine;

public class TitleState : TamagotchiUIState<TitleConnector>
{
    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);

        // Cleared first so that a restarted title state leaves play with one listener, not one per
        // start.
        connector.playButton.onClick.RemoveAllListeners();
        connector.playButton.onClick.AddListener(() =>
        {
            // MainMenuState uncovers the screen once it has started.
            TransitionScreen.Instance.Cover(() =>
            {
                Manager.Get<StateMachineManager>().SetState<MainMenuState>();
                // A new player names the pet first, with a proposed name.
                if (Tutorial.IsStepEqual(TutorialSteps.Naming))
                {
                    List<string> names = Manager.Get<ModelManager>().settingsModel.GetNames();
                    Manager.Get<StateMachineManager>().PushState<NamingPopupState>(new NameKeeper(names[Random.Range(0, names.Count)]));
                }
            });
        });
    }
}
