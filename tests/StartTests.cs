/*
 * Covers the game around play: the main menu and banner at start, the Play button with its music,
 * touch steering that works only during play, and the back key, which first returns to the menu
 * and then quits.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void startShowsTheMainMenuAndTheBanner() {
		var screen = run("wait 0");
		Assert.Equal("MAIN", screen["state"]);
		Assert.Equal("MainScene", screen["screens"]);
		Assert.Contains("shown at the Bottom", printed());
	}

	[Fact]
	public void playShowsTheGameWithMusic() {
		printed();
		var screen = run("press MainScene onClick_Play");
		Assert.Contains("sound btnClip", printed());
		Assert.Equal("START", screen["state"]);
		Assert.Equal("PlayScene", screen["screens"]);
		Assert.Equal("0", screen["score"]);
		Assert.Equal("0/3", screen["golden"]);
		Assert.True(obj("PlayScene").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void touchSteersTheHeroOnlyInPlay() {
		Rigidbody hero = obj("Hero").rigidbody;
		play();
		// Touching at x 400 sets a sideways velocity of +3, at 100 a velocity of -3, at 236 a
		// velocity of 0, while the upward 3 stays.
		run("touch 400 1");
		Assert.Equal(new Vector3(3, 3, 0), hero.velocity);
		run("touch 100 1");
		Assert.Equal(new Vector3(-3, 3, 0), hero.velocity);
		run("touch 236 1");
		Assert.Equal(new Vector3(0, 3, 0), hero.velocity);
		Assert.NotEqual("0.00,0.00", run("touch 244 1")["hero"]);

		run("touch 400 1");
		waitFor("Ddong3");
		run("hit Ddong3");
		// After the hero is hit, a touch leaves the last velocity of +3, so steering stops outside
		// play.
		run("touch 100 5");
		Assert.Equal(new Vector3(3, 3, 0), hero.velocity);
	}

	[Fact]
	public void backGoesToTheMenuThenQuits() {
		play();
		// The first back stops the music and returns to MAIN without quitting; the second one
		// quits.
		var screen = run("back");
		Assert.Equal("MAIN", screen["state"]);
		Assert.Equal("MainScene", screen["screens"]);
		Assert.False(obj("PlayScene").GetComponent<AudioSource>().isPlaying);
		Assert.False(Application.hasQuit);
		run("back");
		Assert.True(Application.hasQuit);
	}
}
