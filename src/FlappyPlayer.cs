/*
 * Moves the player in physics steps. Update latches mouse presses and releases, and FixedUpdate
 * uses them once per step. Before play, a press starts the game: gravity turns on, the obstacle
 * generator is enabled at the player's x, and the tutorial texts fade. During play, a press either
 * jumps or floats while forward speed grows with time. A collision, or leaving the y band, ends
 * the game once and pushes the complete state with the play time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Common.Managers;

public class FlappyPlayer : MonoBehaviour {

	private Rigidbody rigidBody;
	public Vector3 velocity = new Vector3(4, 0, 0);
	public Vector3 jumpPower = new Vector3(0, 300, 0);
	public Vector3 floatPower = new Vector3(0, 10, 0);
	public bool shouldJump = true;
	private bool haveCollided = false;
	private bool gameStarted = false;
	/// <summary>
	/// Set once by ReturnToMain, so the end state is pushed only once; it also makes StartPlayer
	/// return early.
	/// </summary>
	private bool gameEnded = false;
	// A press or release seen in a frame, kept until a fixed step reads it once.
	private bool pressed = false;
	private bool released = false;
	/// <summary>
	/// Vertical speed while floating: set to floatPower.y on a press, raised by velocityYIncrease
	/// on each float step, and zeroed on release.
	/// </summary>
	public float currentYVelocity;
	private float timeRunning = 0;
	public float velocityYIncrease = 0.03f;
	public float startArc = 4;
	public float arcTanMul = 0.1f;
	public float speedMul = 2;
	public float currentXVelocity = 4;
	public GameObject obstacleCreator;
	public GameObject tutorialTexts;
	// Use this for initialization
	void Awake () {
		rigidBody = GetComponent<Rigidbody>();
		GetComponentInChildren<Animator>().SetBool("BalloonsReady", true);
		obstacleCreator.SetActive(false);
	}
	
	public void PrestartPlayer()
	{
		rigidBody.velocity = velocity;
	}
	
	public void StartPlayer()
	{
		if (gameEnded) {
			return;
		}
		shouldJump = FlappyConfig.shouldJump;
		rigidBody.useGravity = true;
		rigidBody.velocity = velocity;
		gameStarted = true;
		gameEnded = false;
		// Starting from the player's own x makes the first obstacle appear one spacing ahead of
		// the player.
		obstacleCreator.GetComponent<ObstacleGenerator>().lastCreatedObstacleAt = transform.position.x;
		obstacleCreator.SetActive(true);
		StartCoroutine(FadeTexts());
	}

	private IEnumerator FadeTexts()
	{

		yield return new WaitForSeconds(0.2f);

		// Without a tweener the texts are hidden at once instead of faded.
		if (Tweener.instance != null)
		{
			Text[] texts = tutorialTexts.GetComponentsInChildren<Text>();
			Tweener.instance.AddTween(new GenericTween<Color>(2, Color.white, new Color(1, 1, 1, 0),
				color => {
					for (int i = 0; i < texts.Length; i++) {
						texts[i].color = color;
					}
				},
				(col_a, col_b, value) => { return Color.Lerp(col_a, col_b, value); },
				null, AnimationCurve.EaseInOut(0, 0, 1, 1)));
		}
		else
		{
			tutorialTexts.SetActive(false);
		}

	}

	private void gameButtonsHandle()
	{
		if (pressed)
		{
			if (shouldJump) {
				jump();
			}
			else
			{
				currentYVelocity = floatPower.y;
				floatHarder();
			}
		}
		
		if (Input.GetMouseButton(0) && !shouldJump) {
			floatHarder();
		}
		
		if (released)
		{
			currentYVelocity = 0;
		}
		
		// With the defaults, timeRunning 0 gives speed 4, and the speed rises toward 2 × π/2 + 4 ≈
		// 7.14 as the arctangent levels off.
		currentXVelocity = speedMul * Mathf.Atan(timeRunning * arcTanMul) + startArc;
		rigidBody.velocity = new Vector3(currentXVelocity, rigidBody.velocity.y, 0);
		timeRunning += Time.fixedDeltaTime;
	}

	void FixedUpdate () {
		if (!haveCollided && gameStarted) {
			gameButtonsHandle();
		} 
		else if (!gameEnded && pressed)
		{
			StartPlayer();
		}
		// Cleared on every step, so each latched press or release is acted on only once.
		pressed = false;
		released = false;
		
		if (transform.position.y < -10 || transform.position.y > 10)
		{
			FinishGame();
		}
	}

	void Update () {
		// OR-ing keeps an input seen in any frame until the next fixed step clears it.
		pressed |= Input.GetMouseButtonDown(0);
		released |= Input.GetMouseButtonUp(0);
	}

	void UpdateTime()
	{
		timeRunning += Time.deltaTime;
	}

	void jump()
	{
		// Zeroing vertical speed first gives every jump the same lift, whether falling or rising.
		rigidBody.velocity = new Vector3(rigidBody.velocity.x, 0, 0);
		rigidBody.AddForce(jumpPower);
	}
	
	void floatHarder()
	{
		rigidBody.velocity = new Vector3(rigidBody.velocity.x, currentYVelocity, 0);
		currentYVelocity += velocityYIncrease;
	}

	void OnCollisionEnter(Collision collision) 
	{
		haveCollided = true;
		ReturnToMain();
	}

	private void FinishGame()
	{
		Destroy(Camera.main.GetComponent<FollowXAxis>());
		ReturnToMain();
	}

	void ReturnToMain() {
		
		if (!gameEnded)
		{
			gameEnded = true;
			// The score is play time rounded up, so 3.2 becomes 4.
			Manager.Get<StateMachineManager>().PushState<CompleteGameState>(new InitCompleteGameParams(Mathf.CeilToInt(timeRunning)));
		}
	}
}
