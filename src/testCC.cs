using UnityEngine;

public class testCC : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Awake() {
		// Sets the main state in Awake so it is in place before any Start call in the scene.
		GameManager.GetInstance().setGameState(GameManager.STATE_GAME_MAIN);
	}

	// Update is called once per frame
	void Update () {

	}
}
