using System;
using Common.Managers;
using Common.Managers.States.UI;
using UnityEngine;
using UnityEngine.UI;

public class DecidePopupConnector : UIConnector {
    
	public Text messageText;
	public Button noButton;
	public Button yesButton;

	public Action onYes;
	public Action onNo;


    public void Init(DecidePopupParams param)
    {
        onYes = param.onYes;
        onNo = param.onNo;
        messageText.text = param.message;

        // Each button runs its callback before popping the popup; a null callback only closes it.
        // The screen is reused, so the last opening's listeners are cleared first.
        yesButton.onClick.RemoveAllListeners();
        noButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(() =>
        {
            if (onYes != null) onYes();
            Manager.Get<StateMachineManager>().PopState();
        });

        noButton.onClick.AddListener(() =>
        {
            if (onNo != null) onNo();
            Manager.Get<StateMachineManager>().PopState();
        });
    }
}
