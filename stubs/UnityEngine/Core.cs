// Stand-in for the Unity engine's value types and services: maths, time, input, PlayerPrefs, logging,
// Application, scene loading and immediate-mode GUI, all kept in memory on the host's simulated clock.
using System;
using System.Collections.Generic;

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

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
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

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
	}

	public struct LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		static int nextUserLayer = 8;

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Built-in layers keep Unity's numbers; any other name takes the next user layer from 8.</summary>
		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			lock (layers) {
				foreach (string n in layerNames) {
					// In Unity a name that is no layer adds no bit; here it is given a new layer.
					if (!layers.ContainsKey(n)) layers[n] = nextUserLayer++;
					mask |= 1 << layers[n];
				}
			}
			return mask;
		}
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float dt) {
			deltaTime = dt;
			time += dt;
			// Real time in Unity; here it moves only with the simulated frames.
			realtimeSinceStartup += dt;
		}

		internal static void Reset() {
			deltaTime = time = realtimeSinceStartup = 0;
		}
	}

	/// <summary>Unity's key numbers: ASCII for characters.</summary>
	public enum KeyCode {
		None = 0,
		Escape = 27,
		L = 108,
		KeypadEnter = 271,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public enum DeviceOrientation {
		Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown
	}

	public class Gyroscope {
		public bool enabled;
		public Vector3 rotationRate { get; internal set; }
	}

	/// <summary>Keys and buttons are down for one frame; the sensors hold until the host changes them.</summary>
	public static class Input {
		internal static readonly List<KeyCode> down = new List<KeyCode>();
		internal static bool submit;

		public static int touchCount { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Same as GetKeyDown here; in Unity GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }

		/// <summary>A one-character name is that character's key.</summary>
		public static bool GetKeyDown(string name) {
			return name.Length == 1 && down.Contains((KeyCode)char.ToLowerInvariant(name[0]));
		}

		public static bool GetButtonDown(string buttonName) { return buttonName == "Submit" && submit; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && submit; }

		internal static KeyCode LastKey() { return down[down.Count - 1]; }

		internal static void Clear() {
			down.Clear();
			submit = false;
		}

		internal static void Reset() {
			Clear();
			touchCount = 0;
			acceleration = new Vector3();
			deviceOrientation = DeviceOrientation.Unknown;
			gyro = new Gyroscope();
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) {
			string line = message == null ? "Null" : message.ToString();
			lock (Host.log) Host.log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed sizes here; Unity reports the device screen.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>At the end of the frame every behaviour gets OnApplicationQuit, then the host stops.</summary>
		public static void Quit() {
			Host.quitting = true;
		}

		/// <summary>No store or browser here: the URL is printed and kept as the last one opened.</summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
			Host.lastUrl = url;
		}

		public static void LoadLevel(string name) {
			Host.pendingScene = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			return new AsyncOperation(name);
		}
	}

	/// <summary>
	/// A scene load in progress: progress climbs a step a frame to 0.9 and waits there while
	/// activation is held; once allowed, the scene opens at the end of that frame.
	/// </summary>
	public class AsyncOperation {
		readonly string scene;
		int steps;
		public bool allowSceneActivation = true;

		internal AsyncOperation(string scene) {
			this.scene = scene;
			Host.loads.Add(this);
		}

		public bool isDone { get; private set; }
		public float progress { get { return isDone ? 1f : steps >= 9 ? 0.9f : steps / 10f; } }

		internal void Step() {
			if (steps < 9) {
				steps++;
			} else if (allowSceneActivation) {
				isDone = true;
				Application.LoadLevel(scene);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) {
			// Position and style are ignored and nothing is drawn; the text is only recorded for
			// show, unlike Unity, which draws the label.
			Host.labels.Add(text);
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum EventType {
		KeyDown, Repaint
	}

	/// <summary>During OnGUI: the frame's key press, if any.</summary>
	public class Event {
		public static Event current { get; internal set; }
		public EventType type { get; private set; }
		public KeyCode keyCode { get; private set; }
		public bool isKey { get { return type == EventType.KeyDown; } }

		internal Event(EventType type, KeyCode keyCode) {
			this.type = type;
			this.keyCode = keyCode;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			return Application.LoadLevelAsync(sceneName);
		}
	}
}
