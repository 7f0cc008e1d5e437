/*
 * Builds a friends leaderboard panel each time its object is enabled and tears it down when the
 * object is disabled. OnEnable shows the stored best score and, if logged in, requests scores. The
 * callback copies the entries into lBoard, creates one row prefab per entry in friendList, sorts
 * lBoard by score descending and lays the rows out in the scroll area, filling row i from
 * lBoard[i]. OnDisable destroys the rows and nulls both lists, and late callbacks check this
 * before touching the panel. Buttons close back to the result UI, post to the wall or send
 * invitations.
 */
using UnityEngine;
using System.Collections;

using System.Linq;
using System.Collections.Generic;

public class FBScoreUIManager : MonoBehaviour {

	List<Facebook.LeaderboardEntry> lBoard = null;
	/// <summary>
	/// Holds the row objects, and its identity also marks one opening of the panel. It is non-null
	/// from OnEnable until OnDisable.
	/// </summary>
	ArrayList friendList = null;

	public tk2dUIScrollableArea scrollArea = null;
	public GameObject resultUIObj = null;

	private ResultManager resultManager;

	// Use this for initialization
	void Start () {

	}
	
	void OnEnable() {
		tk2dTextMesh bestScoreLabel = GameObject.Find ("NowScResultLabel").GetComponent<tk2dTextMesh>();
		bestScoreLabel.text = GameManager.GetInstance().getBestScore() + "";

		// While not logged in, the list stays empty and no rows are built until the next enable.
		if (friendList == null) 
		{
			friendList = new ArrayList();
			// Captures this opening's list so the callback can tell whether the panel was closed
			// or reopened meanwhile.
			ArrayList requestList = friendList;

			if(FacebookManager.Instance.LoggedIn)
			{
				FacebookManager.Instance.RequestScores(
					(List<Facebook.LeaderboardEntry> leaderboard) =>
					{
						// An answer that comes after the panel closed belongs to no open board.
						if(friendList != requestList) return;
						// Only Id, Name and Score are carried into the new entry objects.
						lBoard = new List<Facebook.LeaderboardEntry>();
						for(int i=0;i<leaderboard.Count;i++)
						{
							Facebook.LeaderboardEntry src = leaderboard[i];
							Facebook.LeaderboardEntry entry = new Facebook.LeaderboardEntry();
							entry.Id = src.Id;
							entry.Name = src.Name;
							entry.Score = src.Score;
							lBoard.Add(entry);
						}

						foreach ( var entry in lBoard)
						{
							GameObject prefab = Resources.Load("Prefab/UserScore/FriendObject") as GameObject;
							// The rows are identical when created, so building them before sorting
							// is fine; each row gets its data by index afterwards.
							GameObject friendObj = (GameObject)Instantiate(prefab, new Vector3( 0, 0 , 0), transform.rotation) ;
							friendList.Add(friendObj);
						}

						// Sorting must come first, because the rank label is the index plus 1.
						sortBoardList();
						initScrollView();

					},
					(string reason) =>
					{
						Debug.Log ("## requestScore fail : " + reason + " ##");
					}
				);
			}
		}
	}
	
	void OnDisable() {
		if(friendList != null) {
			var n = friendList.Count;
			for (int i = n - 1; i >= 0; i--) {
				GameObject friendGameObj = (GameObject)friendList[i];
				Destroy(friendGameObj);
			}
		}
		friendList = null;
		lBoard = null;
	}

	
	// Update is called once per frame
	void Update () {
	}

	void sortBoardList() {
		IEnumerable<Facebook.LeaderboardEntry> query 
		= lBoard.OrderByDescending(d => d.Score);
		
		// OrderByDescending is stable, so equal scores keep the order the request returned them
		// in.
		lBoard = query.ToList();
	}

	void initScrollView() {
		// Rows go at y -2.0, -2.9, -3.8, ... For 3 rows, ContentLength is 4.7-0.9=3.8, which is
		// the last row's offset. With no rows it is 1.1.
		float saveYPos = 2.0f;
		float intervalYPos = 0.9f;

		for (int i = 0; i < lBoard.Count; i++) {
			GameObject obj = (GameObject)friendList[i];
			// Parenting comes before localPosition so the position is relative to the scrolling
			// content.
			obj.transform.parent = scrollArea.contentContainer.transform;
			obj.transform.localPosition = new Vector3(3, -saveYPos, 0f);
			obj.SetActive(true);

			setFriendData(obj, i);

			saveYPos += intervalYPos;
		}

		scrollArea.ContentLength = saveYPos - intervalYPos;
	}

	void setFriendData(GameObject obj, int index) {
		Facebook.LeaderboardEntry entry = lBoard[index];

		foreach( Transform child in obj.transform )
		{
			if(child.gameObject.name == "Name") {
				tk2dTextMesh nameLabel = child.gameObject.GetComponent<tk2dTextMesh>();
				nameLabel.text = entry.Name;
			} else if(child.gameObject.name == "Number") {
				tk2dTextMesh numberLabel = child.gameObject.GetComponent<tk2dTextMesh>();
				// Ties still get distinct ranks, because the rank comes from the list position.
				numberLabel.text = (index + 1) + ".";
			} else if(child.gameObject.name == "Fr_Score") {
				tk2dTextMesh scoreLabel = child.gameObject.GetComponent<tk2dTextMesh>();
				scoreLabel.text = entry.Score + "";
			} else if(child.gameObject.name == "Picture") {
				requestFriendPicture(entry.Id, child.gameObject);
			}
		}
	}

	public void closeUI() {
		Debug.Log ("## closeUI ##");

		if (resultManager == null) {
			resultManager = resultUIObj.GetComponent<ResultManager>();
		}

		resultManager.enable_btns ();
		
		resultUIObj.SetActive(true);
		// Deactivating this object runs OnDisable, which destroys the rows.
		this.gameObject.SetActive(false);
	}
	
	public void onClick_PostWall() {
		Debug.Log ("## onClick_PostWall ##");

		FacebookManager.Instance.PostToWall (GameManager.GetInstance().getBestScore());
	}

	public void onClick_Gabage() {

	}
	
	public void onClick_Invite() {
		FacebookManager.Instance.SendInvitations("Let's play together! Download free!","Select friends to invite.");
	}

	void requestFriendPicture(string id, GameObject obj) {
		FacebookManager.Instance.RequestPicture(id, 64, 64, false, (Texture2D texture) => 
          {
		      Debug.Log("## image load success");
		      // The row is gone when the panel closed before the picture came.
		      if(obj == null) return;

              SpriteRenderer friendPic = obj.GetComponent<SpriteRenderer>();
              // The sprite covers the whole texture, with its pivot at the centre.
              friendPic.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
              
          }, (string reason) => 
          {
              Debug.Log("## image load fail : " + reason);
          });
	}
}
