/*
 * Runs the play screen: Awake starts the looping background music, Start caches the tk2dCamera and
 * sets GameManager to STATE_GAME_START, and each frame ties the music to that state and steers the
 * hero from mouse input. Escape calls goMain, which stops the music and switches the state to
 * STATE_GAME_MAIN.
 */
using UnityEngine;

public class PlayScene : MonoBehaviour {

	public GameObject ddongManagerObj;
	public GameObject mainCameraObj;
	public GameObject heroObj;
	DdongManager ddongManager;
	/// <summary>
	/// Overwritten in Start; UIManager reads its ScreenCamera to place the fever label.
	/// </summary>
	public tk2dCamera m_camera;

	public AudioClip bgmClip;
	
	float m_fDivX = 1.0f;
	float m_fDivY = 1.0f;
	// Use this for initialization
	void Start () {
		m_camera = (tk2dCamera)mainCameraObj.GetComponent("tk2dCamera");
		GameManager.GetInstance().setGameState(GameManager.STATE_GAME_START);
	}
	
	public void Awake() {
		ddongManager = ddongManagerObj.GetComponent("DdongManager") as DdongManager;
		audio.clip = bgmClip;
		audio.loop = true;
		audio.Play();
	}

	void goMain() {
		if(audio.isPlaying) {
			audio.Stop();
		}
		GameManager.GetInstance().setGameState(GameManager.STATE_GAME_MAIN);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// 메인 화면으로 돌아가기
			goMain();
			return;
		}

		// The music restarts whenever the state is back at start and stops in any other state.
		if(GameManager.GetInstance().getGameState() == GameManager.STATE_GAME_START) {
			if(!audio.isPlaying) {
				audio.loop = true;
				audio.Play();
			}
		} else {
			if(audio.isPlaying) {
				audio.Stop();  
			}
		}
	
		if(Input.GetMouseButton(0)) {
			if(GameManager.GetInstance().getGameState() != GameManager.STATE_GAME_START) return;
			
			int screenCenterX = Screen.width/2;
			// A 10-pixel dead zone sits around the centre: with width 800, x above 405 gives
			// (3,3), x below 395 gives (-3,3), anything between gives straight up.
			if(Input.mousePosition.x > (screenCenterX+5)) {
				heroObj.rigidbody.velocity = new Vector2(3, 3);
			} else if(Input.mousePosition.x < (screenCenterX-5)) {
				heroObj.rigidbody.velocity = new Vector2(-3, 3);
			} else {
				heroObj.rigidbody.velocity = new Vector2(0, 3);
			}
		}
	}
}
