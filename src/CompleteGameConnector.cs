/*
 * Shows the end-of-minigame result screen. Init plays a success sound, wires the OK button to the
 * caller's callback, and caps the shown progress at 100.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States.UI;
using Common.Managers;
using Common.Managers.States;

public class CompleteGameConnector : UIConnector {

    public ProgressBar progressBar;

	public Button okButton;

	public void Init(int progressBarValue, Action onButtonClick){
		Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("main_success"));
		okButton.onClick.AddListener(() => {
			onButtonClick.Invoke();
		});
		// A value of 150 shows "100%" with a full bar, and 40 shows "40%" with the bar at 0.4.
		progressBar.GetComponentInChildren<Text>().text = Mathf.Min(100, progressBarValue) + "%";
		progressBar.setValue(Mathf.Min(1f, progressBarValue / 100f));
	}
}
