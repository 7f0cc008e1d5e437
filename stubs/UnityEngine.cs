// Stand-in for the Unity engine (UnityEngine, Unity 4): the values, services and components that src/ and host/ call.
// Nothing is drawn, heard or simulated beyond what the game reads back; the scene objects and frames are in UnityEngine.Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int seed {
			set { generator = new System.Random(value); }
		}

		// For ints the maximum is excluded.
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Screen {
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode { None, Escape }

	// host/ sets what the player does: the key pressed in this frame and the finger held down.
	public static class Input {
		public static KeyCode keyDown;
		public static bool touching;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) {
			return key == keyDown;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && touching;
		}
	}

	public static class Application {
		public static bool hasQuit;

		public static void Quit() {
			hasQuit = true;
		}
	}

	// Kept in a small file in the working folder: written by Save, read when the engine starts.
	public static class PlayerPrefs {
		const string fileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void load() {
			values.Clear();
			if (!File.Exists(fileName)) return;
			foreach (string line in File.ReadAllLines(fileName)) {
				int at = line.LastIndexOf('=');
				values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
			}
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(fileName, lines);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			Object prefab;
			Engine.prefabs.TryGetValue(path, out prefab);
			return prefab;
		}
	}

	public class AudioClip : Object {
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite();
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Camera : Component {
		// Pixels to world units around the screen's centre, 100 pixels a unit.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, position.z);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public class Collision {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Debug.Log("sound " + clip.name);
		}
	}

	// The Android activity and its billing can't be had: the activity prints the purchase it is asked for and answers
	// unpaid, so nothing is bought.
	public class AndroidJavaObject : IDisposable {
		protected string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] args) {
			Debug.Log(className + " asked for " + methodName + ": unpaid, nothing bought");
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
