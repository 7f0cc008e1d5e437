/*
 * Keeps the score and golden counter labels in sync and runs fever time, whose substate and step
 * live in GameManager. The third golden item sets the fever substate with step 1, plays a sound,
 * scales the hero up and slides a label across the screen; the end of the slide sets step 2.
 * Update then counts frames: after step 2 it scales the hero down and sets step 3, and after step
 * 3 it returns the substate to SUBSTATE_NO.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public GameObject ScoreNumObj;
	tk2dTextMesh scoreNumLabel;
	public GameObject goldenNumObj;
	tk2dTextMesh goldenNumLabel;

	PlayScene playScene;
	HeroManager heroManager;

	GameObject feverLabelObj;
	GameObject resultUIObj;

	int score = 0;

	int maxGoldenDdong = 3;
	int nowGoldenDdong = 0;
	int feverTimer = 0;

	public AudioClip feverClip;

	// Use this for initialization
	void Start () {
	
	}

	void Awake () {
		// The objects named "PlayScene", "Hero" and "ResultUI" must be active in the scene, since
		// GameObject.Find only returns active objects.
		playScene = GameObject.Find("PlayScene").GetComponent<PlayScene>();
		heroManager = GameObject.Find("Hero").GetComponent<HeroManager>();
		if(resultUIObj == null) {
			resultUIObj = GameObject.Find("ResultUI");
		}

		scoreNumLabel = ScoreNumObj.GetComponent<tk2dTextMesh>();
		scoreNumLabel.text = "" + score;
		// Commit applies the text change to the tk2dTextMesh; each label update below repeats it.
		scoreNumLabel.Commit();

		goldenNumLabel = goldenNumObj.GetComponent<tk2dTextMesh>();
		goldenNumLabel.text = "" + nowGoldenDdong + "/" +maxGoldenDdong;
		goldenNumLabel.Commit();
	}

	// Update is called once per frame
	void Update () {
		if(GameManager.GetInstance().getSubGameState() == GameManager.SUBSTATE_FEVERTIME) {
			if(GameManager.GetInstance().getFeverTimeStep() == 1) {
				// Step 1 holds the timer at 0 while the label slides.
				feverTimer = 0;
			} else if(GameManager.GetInstance().getFeverTimeStep() == 2) {
				feverTimer++;
				// Frames, not seconds: step 3 starts on the 501st Update in step 2, so the length
				// depends on frame rate.
				if(feverTimer > 500) {
					feverTimer = 0;
					heroManager.scaleDown();
					GameManager.GetInstance().setFeverTimeStep(3);
				}
			} else if(GameManager.GetInstance().getFeverTimeStep() == 3) {
				feverTimer++;
				// Fever ends on the 100th frame of step 3.
				if(feverTimer >= 100) {
					feverTimer = 0;
					GameManager.GetInstance().setSubGameState(GameManager.SUBSTATE_NO);
				}
			}
		}
	}

	void initFeverMessage() {
		// The label spawns 300 pixels left of the screen, 80 pixels above the vertical centre, at
		// z -9.
		int mPointY = Screen.height / 2 + 80;
		Vector3 mp;
		int mPointX = -300;
		mp = playScene.m_camera.ScreenCamera.ScreenToWorldPoint(new Vector3(mPointX, mPointY, 0.0f));
		GameObject prefab = (GameObject)Resources.Load("Prefab/Message/FeverTimeLabel");
		feverLabelObj = (GameObject)Object.Instantiate(prefab, new Vector3(mp.x,mp.y,-9), transform.rotation);

		moveFeverMessage ();
		heroManager.scaleUp ();
	}

	void moveFeverMessage() {
		int mPointY = Screen.height / 2 + 80;
		Vector3 mp;
		int mPointX;
		mPointX = Screen.width / 2;
		mp = playScene.m_camera.ScreenCamera.ScreenToWorldPoint(new Vector3(mPointX, mPointY, 0.0f));
		// First tween moves to world x 0 over 0.5 s; the second waits 1.0 s, then moves 300 pixels
		// past the right edge and calls endFeverMessage on this object.
		iTween.MoveTo(feverLabelObj, iTween.Hash("position", new Vector3(0, mp.y, feverLabelObj.transform.position.z), "easetype", iTween.EaseType.easeInOutSine,"time", 0.5f));

		mPointX = Screen.width + 300;
		mPointY = Screen.height / 2 + 80;
		mp = playScene.m_camera.ScreenCamera.ScreenToWorldPoint(new Vector3(mPointX, mPointY, 0.0f));
		iTween.MoveTo(feverLabelObj, iTween.Hash("position", new Vector3(mp.x, mp.y, feverLabelObj.transform.position.z), "easetype", iTween.EaseType.easeInOutSine,"time", 0.5f,"delay", 1.0f,"oncomplete", "endFeverMessage", "oncompletetarget",gameObject));
	}

	void endFeverMessage() {
		print("=== end end ===");
		Object.Destroy(feverLabelObj);
		GameManager.GetInstance().setFeverTimeStep(2);
	}

	public void addGoldenDdong() {
		nowGoldenDdong++;
		// The third golden item starts fever and the counter goes back to 0.
		if(nowGoldenDdong >= maxGoldenDdong) {
			GameManager.GetInstance().setSubGameState(GameManager.SUBSTATE_FEVERTIME);
			GameManager.GetInstance().setFeverTimeStep(1);
			nowGoldenDdong = 0;

			AudioSource.PlayClipAtPoint(feverClip,gameObject.transform.position);
			initFeverMessage();
		} else {
			print("== now gold : "+nowGoldenDdong);
		}
		goldenNumLabel.text = "" + nowGoldenDdong + "/" +maxGoldenDdong;
		goldenNumLabel.Commit();
	}

	public void addScore(int addNum) {
		score = score + addNum;
		scoreNumLabel.text = "" + score;
		scoreNumLabel.Commit();
	}

	public void setScore(int num) {
		score = num;
		scoreNumLabel.text = "" + score;
		scoreNumLabel.Commit();
	}

	public int getScore() {
		return score;
	}

	public void appearResultUI() {
		resultUIObj.SetActive(true);
	}

	/// <summary>
	/// Clears score and golden count and hides the result UI, leaving fever state and timer as they
	/// are.
	/// </summary>
	public void resetGame() {
		setScore(0);
		nowGoldenDdong = 0;
		goldenNumLabel.text = "" + nowGoldenDdong + "/" +maxGoldenDdong;
		goldenNumLabel.Commit();

		resultUIObj.SetActive(false);
	}
}
