/*
 * Same pickup logic as the 100-point item but worth 70, which makeScore plays with the first sound
 * clip; it either scores on a hero touch or fades out after landing on WALL1.
 */
using UnityEngine;

public class Ddong2 : MonoBehaviour {

	AddScoreManager addScoreManager;
	bool isDestroy;
	tk2dSprite ddongSprite;
	int destroyTime = 50;

	// Use this for initialization
	void Start () {
		ddongSprite = gameObject.GetComponent("tk2dSprite") as tk2dSprite;
		addScoreManager = GameObject.Find ("AddScoreManager").GetComponent<AddScoreManager>();
	}
	
	// Use this for initialization
	void Awake () {
	}

	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.tag == "WALL1") {
			gameObject.rigidbody.isKinematic = true;
			isDestroy = true;
		} else if(other.gameObject.tag == "HERO") {
			// Checking isDestroy stops an item that has already landed from being collected while
			// it fades.
			if(!isDestroy){
				float xPos = gameObject.transform.position.x;
				float yPos = gameObject.transform.position.y;
				
				if(GameManager.GetInstance().getGameState() == GameManager.STATE_GAME_START) {
					addScoreManager.makeScore(70, new Vector3(xPos, yPos, -3));
				}
				Destroy(gameObject.transform.parent.gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision other) {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isDestroy) {
			// Destroy takes effect after the frame, so the decrement and fade still run once at
			// zero; RGB is forced to white each frame.
			if(destroyTime <=0) {
				Destroy(gameObject.transform.parent.gameObject);
			}
			destroyTime--;
			ddongSprite.color = new Color(1f,1f,1f, ddongSprite.color.a - 0.02f);
		}
	}
}
