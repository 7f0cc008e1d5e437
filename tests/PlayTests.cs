/*
 * Covers ordinary play: when items spawn and how that speeds up, the points for each item type,
 * items landing and fading, the hazard Ddong3 ending the game and the best score it keeps, the
 * bonus line, and Restart behind the button lock. The tests steer the game with the host commands
 * hit, land, touch and wait, and read the score, items, state, screens and hero fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest {
	[Fact]
	public void itemsFallFromTheTopEverFaster() {
		play();
		List<int> spawned = new List<int>();
		for (int frame = 2; frame <= 1000; frame++) {
			// A frame goes into the list when the item count rises above the number of spawns
			// recorded so far.
			if (count(run("wait 1")) > spawned.Count) spawned.Add(frame);
			if (frame == 31) {
				// The newest Rigidbody's parent is at the spawn point: y 3.99, x within ±2.3.
				Vector3 top = UnityEngine.Object.FindObjectsOfType<Rigidbody>().Last().transform.parent.position;
				Assert.Equal(3.99f, top.y, 3);
				Assert.InRange(top.x, -2.3f, 2.3f);
			}
		}
		// Spawns come every 30 frames from frame 31 to 481 (16 of them), then every 25 frames from
		// 506 to 981 (20 of them).
		var every30 = Enumerable.Range(0, 16).Select(i => 31 + 30 * i);
		var every25 = Enumerable.Range(0, 20).Select(i => 506 + 25 * i);
		Assert.Equal(every30.Concat(every25), spawned);

		// Intervals 20, 15, 10, 5, 4, 3, 2 and 1 frames, 500 frames each.
		int[] perWindow = { 26, 33, 51, 100, 125, 167, 250, 500 };
		// Each window counts the items added over 500 frames, compared against the values in
		// perWindow.
		foreach (int expected in perWindow) {
			int before = count(run("wait 0"));
			Assert.Equal(expected, count(run("wait 500")) - before);
		}
	}

	[Fact]
	public void caughtItemsScoreWithPopupAndSound() {
		play();
		waitFor("Ddong1");
		printed();
		// Ddong1 is worth 100 with scoreClip1, and its S_100 popup lasts exactly 40 frames.
		var screen = run("hit Ddong1");
		Assert.Equal("100", screen["score"]);
		Assert.Contains("sound scoreClip1", printed());
		Assert.DoesNotContain("Ddong1:", screen["items"]);
		Assert.NotNull(GameObject.Find("S_100(Clone)"));
		run("wait 39");
		Assert.NotNull(GameObject.Find("S_100(Clone)"));
		run("wait 1");
		Assert.Null(GameObject.Find("S_100(Clone)"));

		waitFor("Ddong2");
		// Ddong2 adds 70; Ddong4 adds 1000 with scoreClip2 and raises golden to 1/3.
		Assert.Equal("170", run("hit Ddong2")["score"]);
		Assert.Contains("sound scoreClip1", printed());

		waitFor("Ddong4");
		screen = run("hit Ddong4");
		Assert.Equal("1170", screen["score"]);
		Assert.Equal("1/3", screen["golden"]);
		Assert.Contains("sound scoreClip2", printed());
	}

	[Fact]
	public void landedItemFadesAndScoresNothing() {
		play();
		waitFor("Ddong1");
		// The item is held before landing so that Unity's bool check can show it destroyed.
		GameObject item = UnityEngine.Object.FindObjectsOfType<Ddong>()[0].gameObject;
		Assert.Equal("0", run("land Ddong1")["score"]);
		run("wait 49");
		Assert.True(item);
		// A landed item scores 0, fades to alpha 0 over 49 frames and is gone on the 50th.
		Assert.Equal(0f, item.GetComponent<tk2dSprite>().color.a, 3);
		Assert.Equal("0", run("wait 1")["score"]);
		Assert.False(item);
	}

	[Fact]
	public void dodgedHazardGivesTenSilently() {
		play();
		waitFor("Ddong3");
		printed();
		Collider hazard = UnityEngine.Object.FindObjectsOfType<Ddong3>()[0].GetComponent<Collider>();
		// A Ddong3 that lands gives 10, with no sound and no popup.
		Assert.Equal("10", run("land Ddong3")["score"]);
		Assert.DoesNotContain("sound", printed());
		Assert.Null(GameObject.Find("S_10(Clone)"));

		// The hero then walks into it while it fades on the ground.
		Collider hero = obj("Hero").GetComponent<Collider>();
		// Sends OnTriggerEnter both ways inside a frame, as a contact would; the state stays START
		// afterwards, so a landed hazard no longer kills.
		Engine.frame(() => {
			hazard.gameObject.SendMessage("OnTriggerEnter", hero);
			hero.gameObject.SendMessage("OnTriggerEnter", hazard);
		});
		var screen = run("wait 71");
		Assert.DoesNotContain("sound", printed());
		Assert.Equal("START", screen["state"]);
		Assert.Equal("PlayScene", screen["screens"]);
	}

	[Fact]
	public void hitEndsTheGameAndKeepsTheHigherBestScore() {
		play();
		waitFor("Ddong3");
		// Landing one Ddong3 first makes this game's score 10.
		run("land Ddong3");
		waitFor("Ddong3");
		printed();
		var screen = run("hit Ddong3");
		Assert.Contains("sound deadClip", printed());
		Assert.Equal("RESULT", screen["state"]);
		int items = count(screen);
		// After the hit the items stay frozen and the music stops; ResultUI appears 70 frames
		// later with the hero at scale 0, and the result shows 10 one frame after that.
		screen = run("wait 69");
		Assert.Equal(items, count(screen));
		Assert.False(obj("PlayScene").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("PlayScene", screen["screens"]);
		Assert.NotEqual(1f, obj("Hero").transform.localScale.x);
		Assert.Equal("PlayScene,ResultUI", run("wait 1")["screens"]);
		Assert.Equal(0f, obj("Hero").transform.localScale.x);
		Assert.Equal("10", run("wait 1")["result"]);

		// Rebuilding keeps the best score of 10, and a later game of 0 leaves it at 10.
		Host.build();
		Assert.Equal(10, GameManager.GetInstance().getBestScore());
		play();
		waitFor("Ddong3");
		run("hit Ddong3");
		run("wait 71");
		Host.build();
		Assert.Equal(10, GameManager.GetInstance().getBestScore());
	}

	[Fact]
	public void bonusLineGives30Every40Frames() {
		play();
		run("touch 240 21");
		string score = "0";
		for (int i = 0; i < 60 && score == "0"; i++) score = run("wait 1")["score"];
		// The bonus line gives 30 with its label, then 30 more exactly 40 frames later.
		Assert.Equal("30", score);
		Assert.NotNull(GameObject.Find("BonusAppearLabel(Clone)"));
		Assert.Equal("30", run("wait 39")["score"]);
		Assert.Equal("60", run("wait 1")["score"]);
	}

	[Fact]
	public void restartStartsAfreshUnlessTheButtonsAreLocked() {
		gameOver();
		// disable_btns keeps Restart inert; after enable_btns it resets the score, golden, hero
		// position and scale, and the first item falls after 30 frames.
		run("press ResultUI disable_btns");
		Assert.Equal("RESULT", run("press ResultUI onClick_Restart")["state"]);

		run("press ResultUI enable_btns");
		printed();
		var screen = run("press ResultUI onClick_Restart");
		Assert.Contains("sound btnClip", printed());
		Assert.Equal("START", screen["state"]);
		Assert.Equal("PlayScene", screen["screens"]);
		Assert.Equal("0", screen["score"]);
		Assert.Equal("0/3", screen["golden"]);
		Assert.Equal("0.00,0.00", screen["hero"]);
		Assert.Equal(1f, obj("Hero").transform.localScale.x);
		int items = count(screen);
		Assert.Equal(items, count(run("wait 29")));
		Assert.Equal(items + 1, count(run("wait 1")));
	}
}
