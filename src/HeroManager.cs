/*
 * Controls the player sprite. A trigger hit from a "DDONG3"-tagged object outside fever time plays
 * a sound, freezes its physics and marks it dead. While dead, Update pulses its scale and then
 * asks GameManager for the result screen and a best-score comparison. While alive in the
 * game-start state, staying at or above the bonus label outside fever time earns periodic 30-point
 * scores. resetGame restores all of this state for a new round.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour {
	private bool isDead;
	private bool isSizeUp = true;
	private int restartTime;
	private float size = .5f;
	private int deadFrame;
	private bool isResultUI;

	public GameObject bonusLabelObj;
	private bool isBonus;
	private int bonusTime = 1;
	private AddScoreManager addScoreManager;
	private tk2dSprite hSprite;
	private bool isShowHero = true;
	public AudioClip deadClip;

	void Start () {
		addScoreManager = GameObject.Find("AddScoreManager").GetComponent<AddScoreManager>();
		hSprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	void OnCollisionEnter(Collision other) {
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "DDONG3" && GameManager.GetInstance().getSubGameState() != GameManager.SUBSTATE_FEVERTIME) {
			AudioSource.PlayClipAtPoint(deadClip,gameObject.transform.position);
			gameObject.rigidbody.isKinematic = true;
			isDead = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(isDead) {
			// Once the result screen has been requested, the pulse stops, so resultUI and
			// CompareBestScore run only once per death.
			if(isResultUI)return;

			if(isSizeUp) {
				size += .1f;
				gameObject.transform.localScale = new Vector3(size,size,size);
			}else {
				size -= .1f;
				gameObject.transform.localScale = new Vector3(size,size,size);
			}
			deadFrame++;
			// deadFrame reaches 21 before it resets, so the scale grows for 21 frames (0.5 to
			// about 2.6) and then shrinks for 21.
			if(deadFrame > 20) {
				deadFrame = 0;
				isSizeUp = !isSizeUp;
			}
			restartTime++;
			// Starting from 0, restartTime passes 70 on the 71st dead frame.
			if(restartTime > 70) {
				gameObject.transform.localScale = new Vector3(0,0,0);
				isResultUI = true;
				GameManager.GetInstance().resultUI();
				GameManager.GetInstance().CompareBestScore();
			}
		}else {
			if(GameManager.GetInstance().getGameState() == GameManager.STATE_GAME_START) {
				if(gameObject.transform.position.y >= bonusLabelObj.transform.position.y) {
					if(GameManager.GetInstance().getSubGameState() == GameManager.SUBSTATE_FEVERTIME) {
						isBonus = false;bonusTime = 1;
					}else {
						isBonus = true;
					}
				}else {
					isBonus = false;bonusTime = 1;
				}
				if(isBonus) {
					// bonusTime starts at 1 and is checked before it increments, so the first 30
					// points come on the 40th frame in a row above the label, then every 40 frames
					// after that. Dropping below the label or entering fever resets it to 1.
					if(bonusTime % 40 == 0) {
						addScoreManager.makeScore(30,new Vector3(0,0,-2));
					}
						bonusTime ++;
				}
				hSprite.color = new Color(1,1,1,1);
				isShowHero = true;
			}
		}
	}

	public void scaleUp() {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(2,2,1),"time",1f,
												"easeType",iTween.EaseType.easeOutSine));
	}

	public void scaleDown() {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1f,
												"easeType",iTween.EaseType.easeOutSine));
	}
		

	public void resetGame() {
		isDead = false;
		restartTime = 0;
		deadFrame = 0;
		isSizeUp = true;
		size = .5f;
		isBonus = false;
		bonusTime = 1;
		isShowHero = true;
		isResultUI = false;
		// Undoes the kinematic freeze set in OnTriggerEnter so physics can move the hero again.
		gameObject.rigidbody.isKinematic = false;
		gameObject.transform.localScale = new Vector3(1,1,1);
		gameObject.transform.position = new Vector3(0,0,-2);
		gameObject.rigidbody.velocity = new Vector2(0,0);
	}

}
