// The host's part of the program: it opens a scene, then reads one command a line from standard input
// until quit or the end of input, and turns each into the player's input for one frame.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		// With no argument the session starts in Splash; otherwise the first argument names a
		// registered scene, such as Test.
		Session.Open(args.Length > 0 ? args[0] : "Splash");
		string line;
		// Host.stopped is tested before each read, so once it is set no further line is read;
		// Run's replies carry their own newline, hence Write.
		while (!Host.stopped && (line = Console.ReadLine()) != null) {
			Console.Write(Session.Run(line));
		}
	}
}

public static class Session {
	const float Frame = 1f / 60f;
	/// <summary>
	/// Bindings kept in the order they were made; only Open clears them, so lookups pass over
	/// entries whose objects are gone.
	/// </summary>
	static readonly List<KeyValuePair<GameObject, Action>> clicks = new List<KeyValuePair<GameObject, Action>>();
	static readonly List<KeyValuePair<GameObject, Action<bool>>> gazes = new List<KeyValuePair<GameObject, Action<bool>>>();

	/// <summary>A fresh program: the engine reset, the scenes registered and the named one opened.</summary>
	public static void Open(string scene) {
		// Engine and lists are emptied first, so nothing from a previous scene can answer a
		// command; scenes are registered before the load so the named builder exists.
		Host.Reset();
		clicks.Clear();
		gazes.Clear();
		Scenes.Register();
		Host.LoadScene(scene);
	}

	/// <summary>The UI events that a scene binds to an object: its click, and gaze entering or leaving it.</summary>
	internal static void Bind(GameObject target, Action click, Action<bool> gaze) {
		// A null action is not stored, so an object can take a click without gaze or the reverse.
		if (click != null) clicks.Add(new KeyValuePair<GameObject, Action>(target, click));
		if (gaze != null) gazes.Add(new KeyValuePair<GameObject, Action<bool>>(target, gaze));
	}

	/// <summary>Runs one command line; every command but show runs one frame after it acts.</summary>
	public static string Run(string line) {
		// Runs of spaces collapse: "  key   a " gives the words key and a.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// A missing word, a bad number or enum name, or an unbound object lands in the catch
		// below, and then no frame runs.
		try {
			switch (w[0]) {
			case "show":
				return Show();
			case "wait":
				float fps = w.Length > 2 ? float.Parse(w[2]) : 60f;
				// "wait 2" runs round(2 × 60) = 120 frames of 1/60 s, "wait 1 30" runs 30 of 1/30
				// s; it returns before the shared frame, so it adds none.
				for (int i = (int)Math.Round(float.Parse(w[1]) * fps); i > 0; i--) Host.Frame(1f / fps);
				return "";
			case "key":
				Input.down.Add(Key(w[1]));
				break;
			case "click":
				// A bare click is the Submit button and mouse button 0 for the coming frame.
				if (w.Length == 1) Input.submit = true;
				else Host.Handle(Bound(clicks, w[1]));
				break;
			case "gaze":
				bool enter = w[2] == "in";
				// Looked up before any static is touched, so an unbound name leaves the gaze state
				// as it was.
				Action<bool> gaze = Bound(gazes, w[1]);
				// "gaze Slider in 0.25" sets the gazed point to x 0.25, y 1.
				if (w.Length > 3) GazeInputModule.raycastPosition = new Vector2(float.Parse(w[3]), 1);
				GazeInputModule.gazeModeStatic = enter ? GazeInputModule.GazeMode.enter : GazeInputModule.GazeMode.exit;
				GazeInputModule.gazeTagStatic = enter ? Host.Find(w[1]).tag : "NoGaze";
				Host.Handle(() => gaze(enter));
				break;
			case "head":
				GameObject head = Host.Find("Head");
				if (!head) throw new KeyNotFoundException("Head");
				// Pitch and yaw from the two numbers, roll 0; a head that does not track rotation
				// stays put, yet the frame still runs.
				if (head.GetComponent<CardboardHead>().trackRotation) head.transform.localEulerAngles = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
				break;
			case "turn":
				// Case-insensitive, so "turn landscapeleft" works; an unknown name throws
				// ArgumentException, caught below.
				Input.deviceOrientation = (DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1], true);
				break;
			case "touch":
				Input.touchCount = int.Parse(w[1]);
				break;
			case "pause":
			case "resume":
				Host.Pause(w[0] == "pause");
				break;
			case "quit":
				// Only sets the quit flag; the frame below still runs.
				Application.Quit();
				break;
			default:
				return "unknown command: " + w[0] + "\n";
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException) {
			return "can't do that: " + line.Trim() + "\n";
		}
		Host.Frame(Frame);
		return "";
	}

	/// <summary>
	/// The first binding whose object still tests true and has that name; with none, Find gives the
	/// default pair, whose null value becomes KeyNotFoundException.
	/// </summary>
	static T Bound<T>(List<KeyValuePair<GameObject, T>> bindings, string name) {
		KeyValuePair<GameObject, T> b = bindings.Find(p => p.Key && p.Key.name == name);
		if (b.Value == null) throw new KeyNotFoundException(name);
		return b.Value;
	}

	static KeyCode Key(string name) {
		switch (name) {
		case "escape": return KeyCode.Escape;
		case "left": return KeyCode.LeftArrow;
		case "right": return KeyCode.RightArrow;
		case "enter": return KeyCode.KeypadEnter;
		}
		// One character maps to its lower-case code, so "L" gives 108, KeyCode.L; anything longer
		// must be a number such as "32", or int.Parse throws.
		return name.Length == 1 ? (KeyCode)char.ToLowerInvariant(name[0]) : (KeyCode)int.Parse(name);
	}

	static string Show() {
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Host.objects) {
			if (go.transform.parent == null) Show(sb, go, "");
		}
		if (Host.labels.Count > 0) sb.Append("labels: " + string.Join(" | ", Host.labels) + "\n");
		if (Host.lastUrl != null) sb.Append("url: " + Host.lastUrl + "\n");
		return sb.ToString();
	}

	static void Show(StringBuilder sb, GameObject go, string indent) {
		// An inactive object hides its whole subtree, since its children are never visited.
		if (!go.activeSelf) return;
		sb.Append(indent + go.name);
		Text text = go.GetComponent<Text>();
		RawImage raw = go.GetComponent<RawImage>();
		Image image = go.GetComponent<Image>();
		Slider slider = go.GetComponent<Slider>();
		Toggle toggle = go.GetComponent<Toggle>();
		Renderer renderer = go.GetComponent<Renderer>();
		if (text != null) sb.Append(" \"" + text.text + "\"");
		if (raw != null) sb.Append(" texture=" + Name(raw.texture));
		if (image != null) sb.Append(" sprite=" + (image.sprite ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("0.##"));
		if (slider != null) sb.Append(" value=" + slider.value.ToString("0.##"));
		if (toggle != null) sb.Append(toggle.isOn ? " on" : " off");
		if (renderer != null) sb.Append(" renderer=" + (renderer.enabled ? "on" : "off") + (renderer.material.mainTexture ? " texture=" + Name(renderer.material.mainTexture) : ""));
		Transform t = go.transform;
		Vector3 zero = new Vector3(), one = new Vector3(1, 1, 1);
		// Only values off the default are printed: position or angles not zero, scale not one,
		// compared exactly.
		if (!t.localPosition.Equals(zero)) sb.Append(" pos=" + t.localPosition);
		if (!t.localEulerAngles.Equals(zero)) sb.Append(" angles=" + t.localEulerAngles);
		if (!t.localScale.Equals(one)) sb.Append(" scale=" + t.localScale);
		sb.Append("\n");
		for (int i = 0; i < t.childCount; i++) Show(sb, t.GetChild(i).gameObject, indent + "  ");
	}

	static string Name(Texture tex) {
		if (!tex) return "none";
		// An unnamed texture shows its size instead, such as 256x128.
		return tex.name.Length > 0 ? tex.name : tex.width + "x" + tex.height;
	}
}
