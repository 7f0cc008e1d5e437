/*
 * Follows one fever time frame by frame from the third golden Ddong4 catch: its three stages, the
 * sliding label, the hero's size, golden-only falling items, immunity to the hazard and the return
 * to normal spawning.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FeverTests : GameTest {
	/// <summary>
	/// Turns an absolute frame into a relative wait: at frame 500, waitTo(530) runs "wait 30".
	/// </summary>
	static Dictionary<string, string> waitTo(int frame) {
		return run("wait " + (frame - int.Parse(run("wait 0")["frame"])));
	}

	[Fact]
	public void thirdGoldenItemStartsFeverTime() {
		Transform hero = obj("Hero").transform;
		play();
		for (int i = 0; i < 2; i++) {
			waitFor("Ddong4");
			run("hit Ddong4");
		}
		waitFor("Ddong4");
		printed();
		var screen = run("hit Ddong4");
		// Every later frame is counted from the third catch, which starts stage 1 and resets
		// golden to 0/3.
		int start = int.Parse(screen["frame"]);
		Assert.Contains("sound feverClip", printed());
		Assert.Equal("START fever 1", screen["state"]);
		Assert.Equal("0/3", screen["golden"]);
		GameObject label = GameObject.Find("FeverTimeLabel(Clone)");
		// The label starts left of the screen and reaches x 0 by frame 30.
		Assert.InRange(label.transform.position.x, -5.4f, -2.4f);
		waitTo(start + 30);
		Assert.Equal(0f, label.transform.position.x, 3);
		waitTo(start + 60);
		Assert.Equal(2f, hero.localScale.x, 3);
		Assert.Equal("START fever 1", waitTo(start + 89)["state"]);
		// Stage 1 lasts 90 frames and its label is destroyed when stage 2 begins.
		screen = waitTo(start + 90);
		Assert.Equal("START fever 2", screen["state"]);
		Assert.False(label);

		// In stage 2 the one item added by frame 111 is a Ddong4, and another follows by frame
		// 131.
		var before = fallen(screen);
		var after = fallen(waitTo(start + 111));
		Assert.Equal(count(screen) + 1, after.Values.Sum());
		Assert.Equal(before.GetValueOrDefault("Ddong4") + 1, after["Ddong4"]);
		Assert.Equal(count(screen) + 2, count(waitTo(start + 131)));

		string score = run("wait 0")["score"];
		// During fever a caught or landed Ddong3 neither ends the game nor scores, while a Ddong4
		// still adds 1000 without counting toward golden.
		screen = run("hit Ddong3");
		Assert.Equal("START fever 2", screen["state"]);
		Assert.Equal(score, screen["score"]);
		Assert.Equal(score, run("land Ddong3")["score"]);
		screen = run("hit Ddong4");
		Assert.Equal((int.Parse(score) + 1000).ToString(), screen["score"]);
		Assert.Equal("0/3", screen["golden"]);

		Assert.Equal("START fever 2", waitTo(start + 590)["state"]);
		// Stage 2 lasts 500 frames, and stage 3 lasts 100 frames, shrinking the hero back to scale
		// 1.
		Assert.Equal("START fever 3", waitTo(start + 591)["state"]);
		waitTo(start + 651);
		Assert.Equal(1f, hero.localScale.x, 3);
		Assert.Equal("START fever 3", waitTo(start + 690)["state"]);
		screen = waitTo(start + 691);
		Assert.Equal("START", screen["state"]);
		// Normal spawning resumes: the next item comes 26 frames after the end of fever, the one
		// after it 25 frames later.
		int items = count(screen);
		Assert.Equal(items, count(waitTo(start + 716)));
		Assert.Equal(items + 1, count(waitTo(start + 717)));
		Assert.Equal(items + 2, count(waitTo(start + 742)));
	}
}
