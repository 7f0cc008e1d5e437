using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through host/ in a working folder of its own, with the console captured.
public abstract class GameTest : IDisposable {
	readonly TextWriter stdout = Console.Out;
	readonly string home = Directory.GetCurrentDirectory();
	readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
	readonly StringWriter console = new StringWriter();

	protected GameTest() {
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(console);
		UnityEngine.Random.seed = 1;
		FacebookManager.Instance = new FacebookManager();
		Host.build();
	}

	public void Dispose() {
		Console.SetOut(stdout);
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}

	// The screen after the command, field by field: "score" gives "100".
	protected static Dictionary<string, string> run(string command) {
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string part in Host.run(command).Split(" | ")) {
			int space = part.IndexOf(' ');
			fields[part.Substring(0, space)] = part.Substring(space + 1);
		}
		return fields;
	}

	// What was printed since the last call.
	protected string printed() {
		string text = console.ToString();
		console.GetStringBuilder().Clear();
		return text;
	}

	protected static GameObject obj(string name) {
		return Host.scene[name];
	}

	// Frames until an item named so is falling.
	protected static void waitFor(string name) {
		for (int i = 0; i < 3000; i++) {
			if (run("wait 1")["items"].Contains(name + ":")) return;
		}
		throw new Exception("no " + name + " fell");
	}

	protected static void play() {
		run("press MainScene onClick_Play");
	}

	// A game of 100 points that ends on the result screen.
	protected static void gameOver() {
		play();
		waitFor("Ddong1");
		run("hit Ddong1");
		waitFor("Ddong3");
		run("hit Ddong3");
		run("wait 71");
	}

	// The falling items counted by name.
	protected static Dictionary<string, int> fallen(Dictionary<string, string> screen) {
		if (screen["items"] == "none") return new Dictionary<string, int>();
		return screen["items"].Split(' ').ToDictionary(item => item.Split(':')[0], item => int.Parse(item.Split(':')[1]));
	}

	protected static int count(Dictionary<string, string> screen) {
		return fallen(screen).Values.Sum();
	}
}
