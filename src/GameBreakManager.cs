/*
 * Runs one brick-breaking round as a state machine. Start collects the active Block and Ball
 * objects, sets up the panels and loads the saved best score. Update then polls input and the
 * scene to move between NotStarted, Playing, Completed and Failed. SwitchTo applies each state's
 * sound, text and panel changes. Other code feeds points in through SetScore and SetCoin, and the
 * best score persists in PlayerPrefs. Escape and the dialog buttons pause through Time.timeScale
 * or leave for the selector scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[RequireComponent (typeof (AudioSource))]
public class GameBreakManager : MonoBehaviour {

	// The object that displays various feedback messages
	public GUIText FeedbackText;

	// Messages
	public string GameNotStartedText;
	public string GameCompletedText;
	public string GameFailedText;

	// Sounds
	public AudioClip StartSound;
	public AudioClip FailedSound;

	// The current game state
	GameState currentState;

	// All the blocks & balls
	Block[] allBlocks;
	Ball[] allBalls;

	public GameObject _objresult;
	public GameObject _objmain;
	public GameObject _objissure;

	public UILabel label_score;
	public UILabel label_best_score;
	public UILabel label_coin;
	public UILabel win_you_score;
	public UILabel win_you_coin;
	public UILabel win_best_score;
    
	public int coin;
	public int score;
	public int best_score;

	public static GameBreakManager instance = null;
	public static bool is_touched;

	public static int touch_count;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () 
	{
		Time.timeScale = 1;
		// These arrays are captured once, so the completion check in Update reads BlockIsDestroyed
		// on these same objects rather than searching again.
		allBlocks = FindObjectsOfType (typeof(Block)) as Block[];
		allBalls = FindObjectsOfType (typeof(Ball)) as Ball[];

		SwitchTo (GameState.NotStarted);

		_objresult.SetActive (false);
		_objmain.SetActive (true);
		_objissure.SetActive (false);

		InitData ();
	}

	void InitInterstital() {

	}

	void InitData() 
	{
		coin = 0;
		score = 0;
		best_score = PlayerPrefs.GetInt ("GameBreakBestScore", 0);

		label_score.text = score.ToString ();
		label_best_score.text = best_score.ToString ();
		win_best_score.text = best_score.ToString ();

		label_coin.text = coin.ToString ();
	}

	public void SetScore(int num) {
		score += num;
		// With >= a tie rewrites the same value, and each new high is saved at once. For example,
		// best 40 and score 35 plus 10 gives 45, which is stored.
		if (score >= best_score) {
			best_score = score;
			PlayerPrefs.SetInt ("GameBreakBestScore", best_score);
		}

		label_score.text = score.ToString ();
		label_best_score.text = best_score.ToString ();
		win_best_score.text = best_score.ToString ();
	}

	public void SetCoin(int num) {
		coin += num;
		label_coin.text = coin.ToString ();
	}

	bool IsMouseOverUI	{
		get	{
			Vector3 pos = Input.mousePosition;
			// NGUI's UICamera.Raycast reports whether a UI collider is under the pointer.
			GameObject ui = UICamera.Raycast (pos) ? UICamera.lastHit.collider.gameObject : null;
			if (ui != null)	{
				return true;
			}
			return false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown("escape")){
			ButtonIsExitGame();
		}
			// handle game state
		switch(currentState)
		{
		case GameState.NotStarted:
			// A click on a UI button is swallowed here so that it does not also launch the balls.
			if (IsMouseOverUI) {
				
				return;
			}
			if(Input.GetMouseButtonDown(0)) {
				// launch balls
				for(int i=0; i<allBalls.Length; i++)
					allBalls[i].Launch();
				Time.timeScale = 1;
				SwitchTo (GameState.Playing);
			}
			break;

		case GameState.Playing:
			// check if all blocks have been destroyed
			bool allDestroyed = true;
			for(int i=0; i<allBlocks.Length; i++)
				if(allBlocks[i].BlockIsDestroyed == false)
				{
					allDestroyed = false;
					break;
				}
			// check if all balls have been destroyed
			if(FindObjectOfType(typeof(Ball)) == null)
				SwitchTo(GameState.Failed);

			// set new state
			if(allDestroyed)
				SwitchTo(GameState.Completed);
			break;

		case GameState.Completed:
			break;

		case GameState.Failed:
			break;
		}
	}

	public void SwitchTo(GameState newState)
	{
		currentState = newState;
		AudioSource audioSource = GetComponent<AudioSource> ();
		switch(currentState)
		{
		case GameState.NotStarted:
		// Any unlisted state falls back to the NotStarted message.
		default:
			DisplayText(GameNotStartedText);
			break;

		case GameState.Playing:
			audioSource.PlayOneShot(StartSound);
			DisplayText(string.Empty);
			break;

		case GameState.Completed:
			audioSource.PlayOneShot(StartSound);
			DisplayText(GameCompletedText);
			_objresult.SetActive (true);
			_objmain.SetActive (false);
			win_you_coin.text = coin.ToString ();
			win_you_score.text = score.ToString();
			// Coins are banked only on completion, so a failed round adds nothing to the saved
			// total.
			EarnCoin ();
			break;

		case GameState.Failed:
			audioSource.PlayOneShot(FailedSound);
			DisplayText(GameFailedText);
			_objresult.SetActive (true);
			_objmain.SetActive (false);
			break;
		}
	}

	void DisplayText(string text)
	{
		FeedbackText.text = text;
	}

	IEnumerator RestartAfter(float seconds)
	{
		yield return new WaitForSeconds (seconds);
		Restart ();
	}

	public void Restart()
	{
		// Reloading the scene runs Start again, which resets the time scale, the score and the
		// coins.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
		
	public void ButtonIsExitGame()
	{
		// Once the result panel is showing, Escape leaves straight away. Before that, it opens the
		// confirm dialog and freezes time, but only while NotStarted or Playing.
		if (_objresult.activeSelf) {
			ExitLittleGame ();
		} else {
			if (currentState != GameState.Failed && currentState != GameState.Completed) {
				_objissure.SetActive (true);
				Time.timeScale = 0;
			}

		}
	}

	public void ButtonYes()
	{
		_objissure.SetActive (false);
		// Confirming exit ends the round as Completed, so the coins gathered so far are still
		// banked.
		SwitchTo (GameState.Completed);
	}

	public void ButtonNo()
	{
		_objissure.SetActive (false);
		// The game goes on in the state it was paused in.
		Time.timeScale = 1;
	}

	public void BackTOSelectGameScene()
	{
		ExitLittleGame ();
	}

	void ExitLittleGame()
	{
		// The pause set by the exit dialog would otherwise last into the selector.
		Time.timeScale = 1;
		SceneManager.LoadScene ("LittleGameSelector");
	}

	private void EarnCoin() {
		Singleton<GameSaveManager>.Instance.AddCurrentCoin (coin);
	}
}
