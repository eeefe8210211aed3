/*
 * Carries the progress value that CompleteGameState shows and adds as Fun.
 */
using UnityEngine;
using Common.Managers.States;

public class InitCompleteGameParams : StartParameter {
	
	public int progressValue;

	public InitCompleteGameParams(int value){
		this.progressValue = value;
	}
}
