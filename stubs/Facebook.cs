// Stand-in for the Facebook wrapper (FacebookManager, FB, Facebook.LeaderboardEntry), a sign-in and social service:
// it keeps one user's state in memory and answers at once; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook {
	public class LeaderboardEntry {
		public string Id;
		public string Name;
		public int Score;
	}
}

public static class FB {
	public static string UserId { get { return FacebookManager.Instance.UserID; } }
}

public class FacebookManager {
	public static FacebookManager Instance = new FacebookManager();

	// Tests set these: the user cancels the login; the stored scores, the user's and friends'; score answers wait in
	// slowAnswers until the test runs them, as over a slow network.
	public bool cancelLogin;
	public List<Facebook.LeaderboardEntry> scores = new List<Facebook.LeaderboardEntry>();
	public List<Action> slowAnswers;

	const string userId = "1001";
	const string userName = "Player";
	List<string> permissions = new List<string>();

	public bool InitCalled { get; private set; }
	public bool LoggedIn { get; private set; }
	public string UserID { get { return LoggedIn ? userId : ""; } }

	public void Initialize(Action onInitComplete) {
		InitCalled = true;
		onInitComplete();
	}

	public void Login(string scope, Action onSuccess, Action<string> onFailure) {
		if (cancelLogin) {
			onFailure("the user cancelled the login");
			return;
		}
		LoggedIn = true;
		permissions = new List<string>(scope.Split(','));
		onSuccess();
	}

	public void Logout() {
		LoggedIn = false;
	}

	public void GetPermissions(Action<List<string>> onSuccess, Action<string> onFailure) {
		onSuccess(permissions);
	}

	public void PostScore(int score, Action onSuccess, Action<string> onFailure) {
		if (!LoggedIn) {
			onFailure("not logged in");
			return;
		}
		scores.RemoveAll(e => e.Id == userId);
		scores.Add(new Facebook.LeaderboardEntry { Id = userId, Name = userName, Score = score });
		onSuccess();
	}

	public void RequestScores(Action<List<Facebook.LeaderboardEntry>> onSuccess, Action<string> onFailure) {
		Action answer = () => onSuccess(new List<Facebook.LeaderboardEntry>(scores));
		if (slowAnswers != null) slowAnswers.Add(answer);
		else answer();
	}

	public void RequestPicture(string id, int width, int height, bool square, Action<Texture2D> onSuccess, Action<string> onFailure) {
		onSuccess(new Texture2D(width, height));
	}

	public void PostToWall(int score) {
		Debug.Log("Facebook: posts to the wall: best score " + score);
	}

	public void SendInvitations(string message, string title) {
		Debug.Log("Facebook: sends the invitation \"" + message + "\" (" + title + ")");
	}
}
