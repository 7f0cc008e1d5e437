/*
 * Turns a score award into a sound, a point credit to the game manager and a tracked floating
 * score object, then advances and prunes those objects each frame.
 */
using UnityEngine;
using System.Collections;

public class AddScoreManager : MonoBehaviour {

	ArrayList scoreList;
	public AudioClip scoreClip1;
	public AudioClip scoreClip2;
	// Use this for initialization
	void Start () {
	
	}

	void Awake() {
		scoreList = new ArrayList ();
	}

	public void test() {
		Debug.Log ("Testttest");
	}

	public void makeScore(int score, Vector3 pos) {

		// Only scores from 11 to 999 play the first clip and exactly 1000 plays the second, so 10
		// is silent and 70 uses clip one.
		if (score > 10 && score < 1000) {
			AudioSource.PlayClipAtPoint (scoreClip1, gameObject.transform.position);
		} else if (score == 1000) {
			AudioSource.PlayClipAtPoint (scoreClip2, gameObject.transform.position);
		}

		GameManager.GetInstance ().addScore (score);
		ScoreObj scoreObj = new ScoreObj ();
		scoreObj.setScoreObj (score, pos);
		scoreList.Add (scoreObj);
	}
	
	// Update is called once per frame
	void Update () {

		// Finished objects are gathered first because removing from scoreList inside its own
		// foreach would throw.
		ArrayList removeList = new ArrayList ();
		foreach(ScoreObj so in scoreList) {
			so.prepare();
			if(so.isDestroy == true) {
				removeList.Add(so);
			}
		}

		foreach(ScoreObj removeTarget in removeList) {
			scoreList.Remove(removeTarget);
		}
	}
}
