/*
 * Spawns prefabs at random points along the top screen edge on a frame counter whose interval
 * follows the game and fever state read from GameManager each frame. Normal play shortens the
 * interval every 500 frames, while fever steps either reset the counters or spawn one prefab type
 * at a fixed interval. Awake must run before any spawn, because spawning goes through the cached
 * PlayScene.
 */
using UnityEngine;

public class DdongManager : MonoBehaviour {
		
	private const int FIRST_MAKE_TIME = 30;

	/// <summary>
	/// Spawn interval in frames. Starts at FIRST_MAKE_TIME and shrinks during normal play.
	/// </summary>
	private int makeTime = FIRST_MAKE_TIME;
	
	private int nowTime;
	
	public GameObject playSceneObject;
	
	private PlayScene playScene;
	
	private int stepTime;

	public void Awake() {
		playScene = playSceneObject.GetComponent("PlayScene") as PlayScene;

		nowTime = 0;
		stepTime = 1;
	}

	private GameObject MakeDdong(int flag) {
		// Integer Random.Range excludes the upper bound, so x stays within 10 to width-11 pixels.
		int randomX = Random.Range(10, Screen.width - 10);
		int topY = Screen.height - 1;
		Vector3 rangeLocation = playScene.m_camera.ScreenCamera.ScreenToWorldPoint(new Vector3(randomX, topY, 0));
		
		GameObject prefab = Resources.Load("Prefab/Ddong/Ddong" + flag) as GameObject;
		GameObject ddong = Instantiate(prefab, new Vector3(rangeLocation.x, rangeLocation.y, -2f), transform.rotation) as GameObject;
		ddong.name = "Ddong" + flag;

		return ddong;
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.GetInstance().getGameState() == GameManager.STATE_GAME_RESULT)
		{
			return;
		}

		if (GameManager.GetInstance().getSubGameState() == GameManager.SUBSTATE_FEVERTIME) {
			if (GameManager.GetInstance().getFeverTimeStep() == 1) {
				nowTime = 0;
				stepTime = 1;

				makeTime = 20;
			} else if (GameManager.GetInstance().getFeverTimeStep() == 2) {
				// After step 1 sets the interval to 20, this spawns every 20 frames, because the
				// counter is zeroed and then incremented in the same frame.
				if (nowTime >= makeTime) {
					nowTime = 0;
					MakeDdong(4);
				}

				nowTime++;
			} else if (GameManager.GetInstance().getFeverTimeStep() == 3) {
				nowTime = 0;
				stepTime = 1;

				makeTime = 25;
			}

			return;
		}

		// Once per 500 normal-play frames the interval falls by 5 down to 5 (30, 25, ... 5), then
		// by 1 to a floor of 1.
		if (stepTime % 500 == 0) {
			if (makeTime <= 5) {
				makeTime--;
				
				if (makeTime < 1)
				{
					makeTime = 1;
				}

			} else {
				makeTime -= 5;
			}
		}
		
		if (nowTime >= makeTime)
		{
		    nowTime = 0;
		
		    // 똥이 나올 확률은 10%, 하트는 90%
		    int randomTypeNum = Random.Range(0 , 10);
		    if (randomTypeNum > 0)
			{
				MakeDdong(3);
			} else {

				// Both 2 and 3 give type 1, so it takes half of this branch.
				int randomDdongType = Random.Range(0 , 4);
				if (randomDdongType == 0) {
					MakeDdong(4);
				} else if (randomDdongType == 1) {
					MakeDdong(2);
				} else {
					MakeDdong(1);
				}
			}
		}

		nowTime++;
		stepTime++;
	}
	
	
	public void resetGame() {
		nowTime = 0;
		stepTime = 1;
		makeTime = FIRST_MAKE_TIME;
	}
	
	/// <summary>
	/// Unlike resetGame, this keeps the current interval.
	/// </summary>
	public void resetHeartGame() {
		nowTime = 0;
		stepTime = 1;
	}
}
