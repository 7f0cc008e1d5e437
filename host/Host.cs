// The engine's part that Unity plays: builds the game's scene in code as the editor's scene holds it, loads it, runs
// it frame by frame and turns typed commands into the player's input. It reaches the game's scripts only through the
// engine's messages and the buttons a player presses, and prints what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds the scene, reads one command per line from standard input and prints the status line
/// after each one.
/// </summary>
public static class Host {
	// The scene's objects by name, hidden ones too.
	public static Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();
	/// <summary>
	/// The screens the status line can list, in the order it lists them; each name must be a key of
	/// scene.
	/// </summary>
	static readonly string[] screens = { "MainScene", "PlayScene", "ResultUI", "ShopUI", "FBScoreUI" };
	/// <summary>
	/// The colliders that "hit" and "land" hand to a falling item as the thing it touched.
	/// </summary>
	static Collider heroCollider, groundCollider;

	public static void Main() {
		build();
		Console.WriteLine(status());
		string line;
		// Quitting is checked before each read, so no command is read once the game has quit. The
		// end of input also stops the loop.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(run(line));
		}
		if (Application.hasQuit) Console.WriteLine("the game quit");
	}

	// A new start: the prefabs, then the scene, loaded, and its first frame.
	public static void build() {
		// Reset comes first, so the prefabs and the scene go to a fresh engine.
		Engine.reset();
		buildPrefabs();
		// obj() also records the prefabs' objects by name. Clearing after buildPrefabs leaves only
		// the scene's own objects for commands and the status line.
		scene.Clear();

		GameObject main = obj("MainScene", null);
		// Each clip() call makes a new clip, and sounds are told apart only by name.
		main.AddComponent<MainScene>().btnClip = clip("btnClip");
		main.AddComponent<testCC>();
		main.AddComponent<InitScene>();
		main.AddComponent<ADMobManager>();

		GameObject play = obj("PlayScene", null);
		PlayScene playScene = play.AddComponent<PlayScene>();
		play.AddComponent<AudioSource>();
		GameObject cameraObj = obj("Main Camera", play);
		cameraObj.AddComponent<Camera>();
		GameObject hero = obj("Hero", play);
		HeroManager heroManager = hero.AddComponent<HeroManager>();
		hero.AddComponent<tk2dSprite>();
		hero.AddComponent<Rigidbody>();
		heroCollider = hero.AddComponent<Collider>();
		hero.tag = "HERO";
		hero.transform.position = new Vector3(0, 0, -2);
		GameObject bonusLabel = obj("BonusLabel", play);
		bonusLabel.transform.position = new Vector3(0, 1, -2);
		GameObject ddongs = obj("DdongManager", play);
		ddongs.AddComponent<DdongManager>().playSceneObject = play;
		AddScoreManager addScoreManager = obj("AddScoreManager", play).AddComponent<AddScoreManager>();
		GameObject ground = obj("Ground", play);
		groundCollider = ground.AddComponent<Collider>();
		ground.tag = "WALL1";
		ground.transform.position = new Vector3(0, -4, -2);
		GameObject ui = obj("UI", play);
		UIManager uiManager = ui.AddComponent<UIManager>();
		GameObject result = obj("ResultUI", play);
		ResultManager resultManager = result.AddComponent<ResultManager>();
		label("ResultScore", result);
		GameObject shop = obj("ShopUI", play);
		ShopUIManager shopManager = shop.AddComponent<ShopUIManager>();
		GameObject board = obj("FBScoreUI", play);
		FBScoreUIManager boardManager = board.AddComponent<FBScoreUIManager>();
		label("NowScResultLabel", board);
		boardManager.scrollArea = board.AddComponent<tk2dUIScrollableArea>();
		boardManager.scrollArea.contentContainer = obj("Content", board);

		// References are set once every object exists, since some point both ways, as ResultUI and
		// ShopUI do.
		playScene.ddongManagerObj = ddongs;
		playScene.mainCameraObj = cameraObj;
		playScene.heroObj = hero;
		playScene.m_camera = cameraObj.AddComponent<tk2dCamera>();
		playScene.bgmClip = clip("bgmClip");
		heroManager.bonusLabelObj = bonusLabel;
		heroManager.deadClip = clip("deadClip");
		addScoreManager.scoreClip1 = clip("scoreClip1");
		addScoreManager.scoreClip2 = clip("scoreClip2");
		uiManager.ScoreNumObj = label("ScoreNum", ui);
		uiManager.goldenNumObj = label("GoldenNum", ui);
		uiManager.feverClip = clip("feverClip");
		resultManager.shopUIObj = shop;
		resultManager.fbScoreUIObj = board;
		resultManager.btnClip = clip("btnClip");
		shopManager.resultUIObj = result;
		shopManager.btnClip = clip("btnClip");
		boardManager.resultUIObj = result;
		// These two start hidden, which is the state "open" needs before it will show them.
		shop.SetActive(false);
		board.SetActive(false);

		// One frame after loading, so the first status already shows the menu.
		Engine.loadScene();
		Engine.frame();
	}

	static void buildPrefabs() {
		Type[] scripts = { typeof(Ddong), typeof(Ddong2), typeof(Ddong3), typeof(Ddong4) };
		for (int n = 1; n <= 4; n++) {
			// The root and its child share a name. Falling items are found and counted by the
			// root's name.
			GameObject root = obj("Ddong" + n, null);
			GameObject item = obj("Ddong" + n, root);
			item.AddComponent(scripts[n - 1]);
			item.AddComponent<tk2dSprite>();
			// Items are made falling at 3 units a frame downward.
			item.AddComponent<Rigidbody>().velocity = new Vector3(0, -3, 0);
			item.AddComponent<Collider>();
			if (n == 3) item.tag = "DDONG3";
			// The items register under Prefab/Ddong/Ddong1 to Ddong4.
			Engine.addPrefab("Prefab/Ddong/Ddong" + n, root);
		}
		foreach (string name in new[] { "S_70", "S_100", "S_1000", "BonusAppearLabel" }) {
			Engine.addPrefab("Prefab/AddScore/" + name, label(name, null));
		}
		Engine.addPrefab("Prefab/Message/FeverTimeLabel", obj("FeverTimeLabel", null));
		GameObject friend = obj("FriendObject", null);
		label("Number", friend);
		label("Name", friend);
		label("Fr_Score", friend);
		obj("Picture", friend).AddComponent<SpriteRenderer>();
		Engine.addPrefab("Prefab/UserScore/FriendObject", friend);
	}

	static GameObject obj(string name, GameObject parent) {
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null) go.transform.parent = parent.transform;
		// A name used twice keeps only the later object.
		scene[name] = go;
		return go;
	}

	static GameObject label(string name, GameObject parent) {
		GameObject go = obj(name, parent);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	static AudioClip clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// One command, then what the screen shows; a command that is unknown or names nothing there changes nothing.
	public static string run(string line) {
		// Extra spaces are ignored. An empty line gives command "", which is unknown.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int n, x;
		string command = words.Length > 0 ? words[0] : "";
		// "wait 0" or a negative count runs no frame and only reports.
		if (command == "wait" && words.Length == 2 && int.TryParse(words[1], out n)) {
			frames(n);
		} else if (command == "touch" && words.Length == 3 && int.TryParse(words[1], out x) && int.TryParse(words[2], out n)) {
			// The touch is held for n frames at x, halfway up the screen, and released after. With
			// n of 0 it is never seen.
			Input.touching = true;
			Input.mousePosition = new Vector3(x, Screen.height / 2, 0);
			frames(n);
			Input.touching = false;
		} else if (command == "back" && words.Length == 1) {
			// The key is down for exactly one frame.
			Input.keyDown = KeyCode.Escape;
			Engine.frame();
			Input.keyDown = KeyCode.None;
		} else if (command == "press" && words.Length == 3) {
			// GameObject.Find returns only active objects, so a hidden screen's buttons can't be
			// pressed.
			GameObject button = GameObject.Find(words[1]);
			if (button == null) return "no visible " + words[1];
			if (!Engine.send(button, words[2], null)) return words[1] + " has no " + words[2];
			Engine.frame();
		} else if (command == "open" && words.Length == 2) {
			GameObject hidden;
			// Only a known object that is hidden itself, under a parent that is showing, can be
			// opened.
			if (!scene.TryGetValue(words[1], out hidden) || hidden.activeSelf || !hidden.transform.parent.gameObject.activeInHierarchy) {
				return "no hidden screen " + words[1];
			}
			hidden.SetActive(true);
			Engine.frame();
		} else if ((command == "hit" || command == "land") && words.Length == 2) {
			Collider item = falling(words[1]);
			if (item == null) return "no falling " + words[1];
			// The messages go out inside one frame. A hit tells both the item and the hero. A
			// landing tells only the item, since the ground has no script.
			Engine.frame(() => {
				item.gameObject.SendMessage("OnTriggerEnter", command == "hit" ? heroCollider : groundCollider);
				if (command == "hit") heroCollider.gameObject.SendMessage("OnTriggerEnter", item);
			});
		} else {
			return "unknown command: " + line;
		}
		return status();
	}

	static void frames(int n) {
		for (int i = 0; i < n; i++) Engine.frame();
	}

	// The falling items' moving parts, oldest first.
	static List<Rigidbody> fallingItems() {
		List<Rigidbody> items = new List<Rigidbody>();
		foreach (Rigidbody body in UnityEngine.Object.FindObjectsOfType<Rigidbody>()) {
			Transform root = body.transform.parent;
			// Stopped (kinematic) bodies and bodies not under a "Ddong" root are left out.
			if (!body.isKinematic && root != null && root.gameObject.name.StartsWith("Ddong")) items.Add(body);
		}
		return items;
	}

	// The collider of the oldest falling item named so, or null.
	static Collider falling(string name) {
		foreach (Rigidbody body in fallingItems()) {
			// Matches the root's name but returns the child's collider.
			if (body.transform.parent.gameObject.name == name) return body.GetComponent<Collider>();
		}
		return null;
	}

	public static string status() {
		GameManager game = GameManager.GetInstance();
		// Indexed by the game state, 1 to 4; 0 prints nothing.
		string[] states = { "", "START", "PAUSE", "RESULT", "MAIN" };
		string state = states[game.getGameState()];
		if (game.getSubGameState() == GameManager.SUBSTATE_FEVERTIME) state += " fever " + game.getFeverTimeStep();
		List<string> shown = new List<string>();
		foreach (string name in screens) {
			if (scene[name].activeInHierarchy) shown.Add(name);
		}
		Vector3 hero = scene["Hero"].transform.position;
		// For example "frame 1 | state MAIN | screens MainScene | ... | hero 0.00,0.00 | items
		// none". The invariant culture keeps "." as the decimal point on any locale.
		string text = "frame " + Engine.frameCount + " | state " + state + " | screens " + string.Join(",", shown)
			+ " | score " + textOf(scene["ScoreNum"]) + " | golden " + textOf(scene["GoldenNum"])
			+ " | hero " + hero.x.ToString("0.00", CultureInfo.InvariantCulture) + "," + hero.y.ToString("0.00", CultureInfo.InvariantCulture)
			+ " | items " + items();
		if (scene["ResultUI"].activeInHierarchy) text += " | result " + textOf(scene["ResultScore"]);
		if (scene["FBScoreUI"].activeInHierarchy) text += " | board " + rows();
		return text;
	}

	static string textOf(GameObject go) {
		return go.GetComponent<tk2dTextMesh>().text;
	}

	// The falling items counted by name, in the order they first fell.
	static string items() {
		List<string> names = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (Rigidbody body in fallingItems()) {
			string name = body.transform.parent.gameObject.name;
			if (!counts.ContainsKey(name)) names.Add(name);
			// GetValueOrDefault gives 0 for a name's first item.
			counts[name] = counts.GetValueOrDefault(name) + 1;
		}
		if (names.Count == 0) return "none";
		List<string> parts = new List<string>();
		foreach (string name in names) parts.Add(name + ":" + counts[name]);
		return string.Join(" ", parts);
	}

	// The board's rows: rank, name, score, and "picture" once the picture has come.
	static string rows() {
		List<string> lines = new List<string>();
		foreach (Transform row in scene["Content"].transform) {
			string line = "";
			foreach (Transform part in row) {
				SpriteRenderer picture = part.GetComponent<SpriteRenderer>();
				// Labels add their text and a picture adds " picture" once it has a sprite, giving
				// for example "1. Ann 500 picture".
				line += picture != null ? (picture.sprite != null ? " picture" : "") : " " + textOf(part.gameObject);
			}
			// Trim drops the leading space that every part adds.
			lines.Add(line.Trim());
		}
		return lines.Count == 0 ? "empty" : string.Join("; ", lines);
	}
}
