/*
 * A popup for naming the pet. Unless the tutorial has ended, StartState sets the tutorial step to
 * Naming. It then gives the connector the NameKeeper's name and whether the tutorial is still
 * running. During the tutorial the close button is hidden and accepting also advances the
 * tutorial. Accepting always stores the typed text as the pet name and pops the popup.
 */
using Common.Managers;
using Common.Managers.States.UI;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States;

public class NamingPopupConnector : UIConnector {

	public Text hiText;
	public Text titleText;
	public Text subtitleText;
	public Text messageText;
	public Button closeButton;
	public Button acceptButton;

    public InputField input;

    public void Init(string name, bool isTutorial) {
        input.text = name;
		closeButton.gameObject.SetActive(!isTutorial);
		// Cleared first so a popup opened again does not stack handlers from the last time.
		closeButton.onClick.RemoveAllListeners();
		acceptButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener (() => {
			Manager.Get<StateMachineManager> ().PopState ();
		});
        acceptButton.onClick.AddListener(()=> {
            DataManager.Instance.playerData.petName = input.text;
			if(isTutorial)
				Tutorial.SetNextStep();
			Manager.Get<StateMachineManager>().PopState();
        });
    }
}

public class NamingPopupState : TamagotchiUIState<NamingPopupConnector> {

    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);

		if(DataManager.Instance.playerData.tutorialStep != TutorialSteps.End)
			DataManager.Instance.playerData.tutorialStep = TutorialSteps.Naming;

		// The parameter must be a NameKeeper, because the direct cast throws for any other
		// non-null type.
		NameKeeper keeper = (NameKeeper) startParameter;
		this.connector.Init(keeper.name, DataManager.Instance.playerData.tutorialStep != TutorialSteps.End);
    }
}
