/*
 * Links the music minigame's HUD to its state. On start, the state finds the MusicMiniGame in the
 * scene and initialises it. ShowLifes and ShowHitsNumber pass lives and points to the connector.
 */
using Common.Managers.States.UI;
using UnityEngine.UI;
using Common.Managers.States;
using Common.Managers;
using UnityEngine;

public class MusicMinigameConnector : UIConnector
{
    public Text hitCounter;
	public GameObject[] lifes;

	public void SetLifesCounter(int counter){
		for (int i = 0; i <lifes.Length ; i++)
		{
			// With counter 2 and three icons, icons 0 and 1 are shown and icon 2 is hidden.
			lifes[i].SetActive(i<counter); 
		}
	}

    public void SetTexts(int counter, int hitsAccu)
    {
        hitCounter.text = string.Format("Points: {0}", counter);
    }
}

public class MusicMinigameState : MInigameState<MusicMinigameConnector>
{
    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
        MusicMiniGame minigame = Object.FindObjectOfType<MusicMiniGame>();
        minigame.InitMinigame();
    }

	public void ShowLifes(int number){
		connector.SetLifesCounter(number);
	}

	public void ShowHitsNumber(int number, int accuracy){
        connector.SetTexts(number,accuracy);
    }
}
