/*
 * A falling hazard that gives 10 points when it lands during play outside fever time, and that
 * ends the game when it touches the hero outside fever time; in both cases it fades and then
 * destroys its parent.
 */
using UnityEngine;

public class Ddong3 : MonoBehaviour {
	
	bool isDestroy;
	tk2dSprite ddongSprite;
	int destroyTime = 50;
	
	// Use this for initialization
	void Start () {
		ddongSprite = gameObject.GetComponent("tk2dSprite") as tk2dSprite;
	}
	
	// Use this for initialization
	void Awake () {
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.tag == "WALL1") {
			gameObject.rigidbody.isKinematic = true;
			isDestroy = true;
			// A landed hazard no longer hurts the hero.
			gameObject.tag = "Untagged";
			
			if(GameManager.GetInstance().getGameState() == GameManager.STATE_GAME_START) {
				// Fever time suppresses the landing bonus, so a landing then scores nothing.
				if(GameManager.GetInstance().getSubGameState() != GameManager.SUBSTATE_FEVERTIME) {
					GameManager.GetInstance().addScore(10);
				}
			}			
			
			} else if(other.gameObject.tag == "HERO" && !isDestroy) {
				// Set before the fever check, so a hit during fever time starts the fade and the
				// hazard cannot end the game later.
				isDestroy = true;
				if(GameManager.GetInstance().getSubGameState() != GameManager.SUBSTATE_FEVERTIME) {
					// The hero branch does not check the game state, so a hit outside fever time
					// switches to the result state whatever the current state.
					gameObject.rigidbody.isKinematic = true;
					GameManager.GetInstance().setGameState(GameManager.STATE_GAME_RESULT);
				}
			}
	}
	
	void OnCollisionEnter(Collision other) {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isDestroy) {
			if(destroyTime <=0) {
				Destroy(gameObject.transform.parent.gameObject);
			}
			destroyTime--;
			ddongSprite.color = new Color(1f,1f,1f, ddongSprite.color.a - 0.02f);
		}
	}
}
