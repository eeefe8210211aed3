using UnityEngine;
using UnityEngine.UI;

public class GameStarter : MonoBehaviour {
	public FlappyPlayer player;
	public Text counter;
	// Use this for initialization
	void Start () {
		gameStarter();
	}
	
	/// <summary>
	/// Gives the player its starting velocity before the game begins.
	/// </summary>
	void gameStarter() {
		player.PrestartPlayer();
	}
	
}
