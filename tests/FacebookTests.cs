/*
 * Checks sharing from the result screen to Facebook: login, posting the best score, the friends'
 * board, the wall post and invitation, and closing back to the result screen. Each test first
 * plays the 100-point game from gameOver, then presses buttons through run and reads the
 * "screens", "board" and "state" fields and the captured console. Fields set here on
 * FacebookManager.Instance, such as scores, cancelLogin and slowAnswers, last only for this test,
 * because the base constructor replaces the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest {
	[Fact]
	public void shareLogsInPostsTheBestScoreAndShowsTheBoard() {
		gameOver();
		// Clears the console so the check below sees only what the share press printed.
		printed();
		var screen = run("press ResultUI onClick_Facebook");
		Assert.Contains("GetPermissions Success : publish_actions", printed());
		// Id "1001" with 100 is the player's own entry, taken from the score of the game just
		// played.
		Assert.True(FacebookManager.Instance.scores.Exists(e => e.Id == "1001" && e.Score == 100));
		Assert.Equal("PlayScene,FBScoreUI", screen["screens"]);
		Assert.Equal("1. Player 100 picture", screen["board"]);
		// After a successful share the Restart button stays without effect, so the state remains
		// RESULT.
		run("open ResultUI");
		Assert.Equal("RESULT", run("press ResultUI onClick_Restart")["state"]);
	}

	[Fact]
	public void cancelledLoginUnlocksTheResultButtons() {
		gameOver();
		// A cancelled login returns to the result screen and leaves Restart working, unlike a
		// completed share.
		FacebookManager.Instance.cancelLogin = true;
		var screen = run("press ResultUI onClick_Facebook");
		Assert.Equal("PlayScene,ResultUI", screen["screens"]);
		Assert.Equal("START", run("press ResultUI onClick_Restart")["state"]);
	}

	[Fact]
	public void boardRanksTheFriendsAndRebuildsOnEachOpening() {
		// Scores of 500 and 50 around the player's 100 show the board ranks highest first.
		FacebookManager.Instance.scores.Add(new LeaderboardEntry { Id = "7", Name = "Ann", Score = 500 });
		FacebookManager.Instance.scores.Add(new LeaderboardEntry { Id = "8", Name = "Bob", Score = 50 });
		gameOver();
		var screen = run("press ResultUI onClick_Facebook");
		Assert.Equal("1. Ann 500 picture; 2. Player 100 picture; 3. Bob 50 picture", screen["board"]);
		Assert.Equal("100", textOf("NowScResultLabel"));
		printed();
		run("press FBScoreUI onClick_PostWall");
		Assert.Contains("best score 100", printed());
		run("press FBScoreUI onClick_Invite");
		Assert.Contains("sends the invitation", printed());

		// Closing empties Content; the second opening below shows the same three rows, so the
		// board is rebuilt rather than appended to.
		screen = run("press FBScoreUI closeUI");
		Assert.Equal("PlayScene,ResultUI", screen["screens"]);
		Assert.Empty(obj("Content").transform);
		Assert.Equal("1. Ann 500 picture; 2. Player 100 picture; 3. Bob 50 picture", run("press ResultUI onClick_Facebook")["board"]);
	}

	[Fact]
	public void scoresAnsweredAfterThePanelClosedAreDropped() {
		gameOver();
		// With slowAnswers set, score answers are held back as callbacks, one per opening: index 0
		// belongs to the first, 1 to the second, 2 to the third.
		FacebookManager.Instance.slowAnswers = new List<Action>();
		run("press ResultUI onClick_Facebook");
		run("press FBScoreUI closeUI");
		FacebookManager.Instance.slowAnswers[0]();
		run("press ResultUI onClick_Facebook");
		run("press FBScoreUI closeUI");
		run("press ResultUI onClick_Facebook");
		FacebookManager.Instance.slowAnswers[1]();
		FacebookManager.Instance.slowAnswers[2]();
		// Answers 0 and 1 come from closed panels, so only one row and one FriendObject clone may
		// remain.
		Assert.Equal("1. Player 100 picture", run("wait 1")["board"]);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "FriendObject(Clone)"));
	}

	static string textOf(string name) {
		return obj(name).GetComponent<tk2dTextMesh>().text;
	}
}
