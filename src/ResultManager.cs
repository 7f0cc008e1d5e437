/*
 * Drives the result screen: Awake hides the shop and Facebook score panels and finds the
 * "ResultScore" label, which Update refills from GameManager's score every frame. Button handlers
 * play a click and do nothing while isEnableBtns is false.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {

	public GameObject shopUIObj;
	public GameObject fbScoreUIObj;
	tk2dTextMesh scoreLabel;

	public AudioClip btnClip;
	bool isEnableBtns = true;

	// Use this for initialization
	void Start () {
	
	}

	void Awake() {
		shopUIObj.SetActive(false);
		fbScoreUIObj.SetActive(false);
		scoreLabel = GameObject.Find("ResultScore").GetComponent<tk2dTextMesh>();
	}

	void OnEnable() {
	
	}
	
	public void onClick_Restart() {
		// Restart leaves the buttons enabled, so each tap calls reStartGame.
		if (!isEnableBtns)
						return;
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		GameManager.GetInstance().reStartGame();
	}

	public void onClick_Facebook() {
		if (!isEnableBtns)
						return;
		// Only enable_btns clears this lock, so further taps are ignored until it is called.
		disable_btns ();
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		FBGameManager.GetInstance ().FBLoginCheck ();
	}

	public void enable_btns() {
		isEnableBtns = true;
	}

	public void disable_btns() {
		isEnableBtns = false;
	}

	public void showFbScore () {
		fbScoreUIObj.SetActive(true);
		// Swaps panels: the score panel shows and this result object hides.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(scoreLabel != null) {
			scoreLabel.text = "" + GameManager.GetInstance().getScore();
		}
	}
}
