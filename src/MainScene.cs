using UnityEngine;

public class MainScene : MonoBehaviour {

	public AudioClip btnClip;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown( KeyCode.Escape ) ) {
			#if UNITY_EDITOR
			UnityEditor.EditorApplication.isPlaying = false;
			#else
			Application.Quit();
			#endif
		}
	}

	public void onClick_Play() {
		AudioSource.PlayClipAtPoint(btnClip,gameObject.transform.position);
		GameManager.GetInstance().setGameState(GameManager.STATE_GAME_START);
		GameManager.GetInstance().reStartGame();
	}
}
