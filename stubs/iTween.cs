// Stand-in for the iTween library: MoveTo and ScaleTo wait "delay" seconds, then move or scale the target in a straight
// line to "position" or "scale" over "time" seconds, frame by frame, then send "oncomplete". The ease type is not used.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutSine, easeInOutSine }

	Hashtable args;
	bool scaling;
	Vector3 from;
	int frame;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		launch(target, args, true);
	}

	static void launch(GameObject target, Hashtable args, bool scaling) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scaling = scaling;
	}

	void Update() {
		int delay = frames("delay");
		int time = frames("time");
		frame++;
		if (frame <= delay) return;
		if (frame == delay + 1) from = scaling ? transform.localScale : transform.position;
		Vector3 to = (Vector3)args[scaling ? "scale" : "position"];
		float done = time == 0 ? 1 : Math.Min(1f, (frame - delay) / (float)time);
		if (scaling) {
			transform.localScale = from + (to - from) * done;
		} else {
			transform.position = from + (to - from) * done;
		}
		if (done < 1) return;
		Destroy(this);
		GameObject target = args["oncompletetarget"] as GameObject;
		if (args["oncomplete"] != null) (target ?? gameObject).SendMessage((string)args["oncomplete"]);
	}

	int frames(string key) {
		return args.ContainsKey(key) ? (int)Math.Round(Convert.ToSingle(args[key]) / Engine.frameTime) : 0;
	}
}
