using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Drives the example's scenes through its command lines, as a user's session does.</summary>
static class App {
	static readonly string data = Path.Combine(AppContext.BaseDirectory, "data");

	/// <summary>A fresh storage root holding copies of the test data under the given names ("name.mp4=clip.mp4").</summary>
	public static string Storage(params string[] files) {
		string root = Path.Combine(Path.GetTempPath(), "elrevan-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		foreach (string f in files) {
			string[] pair = f.Split('=');
			string target = Path.Combine(root, pair[0]);
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(Path.Combine(data, pair[1]), target);
		}
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", root);
		return root;
	}

	public static string[] Videos(int count) {
		string[] files = new string[count];
		for (int i = 0; i < count; i++) files[i] = "Movies/clip_" + i.ToString("00") + ".mp4=clip.mp4";
		return files;
	}

	public static void Open(string scene, params string[] lines) {
		Session.Open(scene);
		Run(lines);
	}

	public static string Run(params string[] lines) {
		string output = "";
		foreach (string line in lines) output += Session.Run(line);
		return output;
	}

	public static GameObject Find(string name) {
		return Host.Find(name);
	}

	public static bool Shown(string name) {
		GameObject go = Host.Find(name);
		return go && go.activeInHierarchy;
	}

	public static string Text(string name, int child = -1) {
		GameObject go = Host.Find(name);
		return (child < 0 ? go : go.transform.GetChild(child).gameObject).GetComponent<Text>().text;
	}

	public static string Texture(string name) {
		Texture tex = Host.Find(name).GetComponent<RawImage>().texture;
		return tex.name.Length > 0 ? tex.name : tex.width + "x" + tex.height;
	}
}
