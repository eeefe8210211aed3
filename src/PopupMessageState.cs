/*
 * A message popup. Init sets the title and message texts, and the title defaults to "Message" when
 * none is given. The close button, wired in Start, pops the state.
 */
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States.UI;
using Common.Managers.States;

public class PopupMessageConnector : UIConnector {

	public Text titleText;
	public Text messageText;
    public Button closeButton;
    
	void Start () {
		closeButton.onClick.AddListener (() => {
			Manager.Get<StateMachineManager> ().PopState ();
		});
	}

    public void Init(string message, string title = "Message")
    {
        titleText.text = title;
        messageText.text = message;
    }
}

public class PopupMessageState : TamagotchiUIState<PopupMessageConnector> {

}
