/*
 * Lazily created singleton that holds the game state and sub-state as plain ints, the fever step,
 * and hero, spawner and UI components found by object name. setGameState switches which of the
 * "MainScene" and "PlayScene" roots is active. Score calls pass through to UIManager, and the best
 * score lives in PlayerPrefs under "Best Score". Component references are only looked up while the
 * play root is active, so methods using them need that lookup to have happened first.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static int STATE_GAME_START = 1;
	public static int STATE_GAME_PAUSE = 2;
	public static int STATE_GAME_RESULT = 3;
	public static int STATE_GAME_MAIN = 4;
	
	public static int SUBSTATE_NO = 1;
	public static int SUBSTATE_FEVERTIME = 2;
	
	/// <summary>
	/// Starts at 0, which matches no STATE_ constant until the state is set.
	/// </summary>
	private int gameState;

	private int gameSubState;
	
	private static GameManager instance;
	
	private static GameObject container;
	
	private HeroManager heroManager;
	private DdongManager ddongManager;
	private UIManager uiManager;
	
	/// <summary>
	/// DdongManager reads values 1, 2 and 3 from this.
	/// </summary>
	private int feverTimeStep;
	
	private GameObject playScene;
	private GameObject mainScene;
	
	void Awake () {
		managerCheck ();
	}
	
	public static GameManager GetInstance()
	{
		if(!instance)
		{
			container = new GameObject();
			container.name = "GameManager";
			instance = container.AddComponent(typeof(GameManager)) as GameManager;
		}
		return instance;
	}
	
	/// <summary>
	/// GameObject.Find only finds active objects. Each root is cached once found, so it can still
	/// be toggled after it is deactivated.
	/// </summary>
	void managerCheck() {
		if(playScene == null) {
			playScene = GameObject.Find("PlayScene");
		}
		if(mainScene == null) {
			mainScene = GameObject.Find("MainScene");
		}
		
		if(playScene != null && playScene.activeSelf) {
			if(heroManager == null) {
				heroManager = GameObject.Find("Hero").GetComponent<HeroManager>();
			}
			if(ddongManager == null) {
				ddongManager = GameObject.Find("DdongManager").GetComponent<DdongManager>();
			}
			if(uiManager == null) {
				uiManager = GameObject.Find("UI").GetComponent<UIManager>();
			}
		}
	}
	
	public void setFeverTimeStep(int step) {
		feverTimeStep = step;
	}
	
	public int getFeverTimeStep() {
		return feverTimeStep;
	}
	
	public void setGameState(int s) {
		gameState = s;
		// Every state other than MAIN shows the play root, including pause and result. In this
		// else branch the lookup runs before the play root is activated, so child managers are not
		// found here if it was inactive.
		if(gameState == STATE_GAME_MAIN) {
			managerCheck();
			playScene.SetActive(false);
			mainScene.SetActive(true);
		} else {
			managerCheck();
			mainScene.SetActive(false);
			playScene.SetActive(true);
		}
	}
	
	public int getGameState() {
		return gameState;
	}

	public void setSubGameState(int s) {
		gameSubState = s;
	}
	
	public int getSubGameState() {
		return gameSubState;
	}

	public void resultUI() {
		uiManager.appearResultUI();
	}
	
	/// <summary>
	/// Each manager is reset before the state switch re-activates the play root.
	/// </summary>
	public void reStartGame() {
		heroManager.resetGame();
		ddongManager.resetGame();
		uiManager.resetGame();
		
		GetInstance().setGameState(STATE_GAME_START);
		GetInstance().setSubGameState(SUBSTATE_NO);
	}

	public void CompareBestScore() {
		int score = GetInstance().getScore ();
		int best_score = GetInstance().getBestScore ();

		// Only a strictly higher score replaces the stored best.
		if (score > best_score) {
			GetInstance().SetBestScore(score);
		}
	}
	
	public void addScore(int addNum) {
		uiManager.addScore(addNum);
	}
	
	public int getScore() {
		return uiManager.getScore();
	}
	
	public void addGoldenDdong() {
		uiManager.addGoldenDdong();
	}
	
	public int getBestScore() {
		int best_score = 0;
		// Returns 0 when no best score has been saved yet.
		if(PlayerPrefs.HasKey ("Best Score"))  
		{  
			best_score = PlayerPrefs.GetInt ("Best Score");  
		}
		return best_score;
	}
	
	public void SetBestScore(int score) {
		PlayerPrefs.SetInt ("Best Score", score); 
		// Save writes the preferences at once, rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
