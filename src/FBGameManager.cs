/*
 * Lazily created singleton that links the result screen to the Facebook helper. Start initializes
 * the helper once and logs out any session it restores. FBLoginCheck then either posts the stored
 * best score at once or logs in first. A successful login requests permissions, and granted
 * permissions lead to the score post. Every failure along this chain re-enables the result buttons
 * through a ResultManager that is found by the "ResultUI" name and then cached. requestScore
 * stores the player's own leaderboard score in fbUserScore.
 */
using UnityEngine;

using System.Collections.Generic;

public class FBGameManager : MonoBehaviour {
	string user_token;
	
	private static FBGameManager instance;
	
	private static GameObject container;
	
	public int fbUserScore;

	private ResultManager resultManager;
	
	public static FBGameManager GetInstance()
	{
		// Unity's bool test is also false for a destroyed instance, so a new container is created
		// in that case.
		if(!instance)
		{
			container = new GameObject();
			container.name = "FBGameManager";
			instance = container.AddComponent(typeof(FBGameManager)) as FBGameManager;
		}
		return instance;
	}


	void Start()
	{
		FacebookManager fbManager = FacebookManager.Instance;
		if (!fbManager.InitCalled)
		{
			// Because a restored session is logged out here, a later FBLoginCheck goes through
			// FBLogin and the permission request.
			fbManager.Initialize(() => {
				if(FacebookManager.Instance.LoggedIn)
				{
					FacebookManager.Instance.Logout();
				}
			});
		}
	}

	public void FBLoginCheck() {
		if (FacebookManager.Instance.LoggedIn)
		{
			Debug.Log ("## logined");

			postScore (GameManager.GetInstance().getBestScore());
		}
		else
		{
			Debug.Log ("#### not logined");

			FBLogin ();
		}
	}
	
	void AuthCallback()
	{
		Debug.Log(FB.UserId);
		
		FacebookManager.Instance.GetPermissions(
			(List<string> success) =>
			{
				foreach (string s in success)
				{
					Debug.Log ("## GetPermissions Success : " + s + " ##");
				}

				postScore (GameManager.GetInstance().getBestScore());
			},
			(string reason) =>
			{
				enableBtns ();
				Debug.Log ("UGetPermissions Fail : " + reason);
			}
		);
	}

	void FBLogin() 
	{
		FacebookManager.Instance.Login("publish_actions,user_friends",() =>{
            AuthCallback();
        }, (string reason) =>{
			enableBtns ();
			Debug.Log("User cancelled login");
		});
	}

	void enableBtns() {
		if (resultManager == null) {
			// GameObject.Find only sees active objects, so this lookup needs the result UI to be
			// shown.
			resultManager = GameObject.Find ("ResultUI").GetComponent<ResultManager>();
		}

		resultManager.enable_btns ();
	}

	void postScore(int score) {
		FacebookManager.Instance.PostScore(score, () => {
			Debug.Log ("## postScore Success ##");

			if (resultManager == null) {
				resultManager = GameObject.Find ("ResultUI").GetComponent<ResultManager>();
			}
			resultManager.showFbScore ();
			
		}, 
		(string reason) => {
			enableBtns ();
			Debug.Log ("## postScore fail : " + reason + " ##");
		});
	}

	void requestScore() {

		FacebookManager.Instance.RequestScores(
			(List<Facebook.LeaderboardEntry> leaderboard) =>
			{
				Debug.Log ("## 1");
				foreach ( var entry in leaderboard)
				{
					Debug.Log ("## 2 : " + entry.Id + " , " + FacebookManager.Instance.UserID);
					// Matches the player's own row by user id or by the literal id "me". If
					// several rows match, the last one wins.
					if(entry.Id == FacebookManager.Instance.UserID || entry.Id == "me")
					{
						Debug.Log ("## 3");
						fbUserScore = entry.Score;
						
						Debug.Log ("## FBUserScore : " + fbUserScore);
					}
				}

			},
			(string reason) =>
			{
				Debug.Log ("## requestScore fail : " + reason + " ##");
			}
         );
	}
}
