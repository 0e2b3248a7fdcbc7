/*
 * The host's part of the game: what Unity would do around the scripts. It registers a builder for each scene with the
 * stand-in engine, loads the scene named on the command line (IntroScene when none is), and runs the frame loop as the
 * commands typed on standard input say, one a line, until the input ends or "quit".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {

	static bool registered;

	public static void Main(string[] args) {
		Console.WriteLine("commands: wait SECONDS, press KEY, hold KEY, release KEY, hover NAME, click NAME, show [NAME], quit");
		Start(args.Length > 0 ? args[0] : "IntroScene");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			foreach (string output in Run(line)) {
				Console.WriteLine(output);
			}
		}
	}

	// Loads a scene as the game's first one and runs its first frame; each load prints "scene: NAME".
	public static void Start(string scene) {
		if (!registered) {
			registered = true;
			Scenes.Register();
			Engine.SceneLoaded += name => Console.WriteLine("scene: " + name);
		}
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// Runs one typed command and returns what it prints.
	public static List<string> Run(string line) {
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words.Length > 0 ? words[0] : "") {
			case "": break;
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "press": Press(arg); break;
			case "hold": Hold(arg); break;
			case "release": Release(arg); break;
			case "hover": return Hover(arg) ? new List<string>() : new List<string> { "no active object named " + arg };
			case "click": return Click(arg) ? new List<string>() : new List<string> { "no active object named " + arg };
			case "show": return arg.Length > 0 ? Show(arg) : Show();
			default: return new List<string> { "unknown command: " + line };
		}
		return new List<string>();
	}

	public static void Wait(float seconds) {
		for (int i = Mathf.RoundToInt(seconds * 30); i > 0; i--) {
			Engine.Frame();
		}
	}

	// The key goes down for one frame and up on the next.
	public static void Press(string key) {
		Engine.Press(key);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Hold(string key) {
		Engine.Hold(key);
		Engine.Frame();
	}

	public static void Release(string key) {
		Engine.Release(key);
		Engine.Frame();
	}

	public static bool Hover(string name) {
		GameObject go = Active(name);
		Engine.Hover(go);
		Engine.Frame();
		return go != null;
	}

	public static bool Click(string name) {
		GameObject go = Active(name);
		if (go == null) {
			return false;
		}
		Engine.Click(go);
		Engine.Frame();
		return true;
	}

	public static List<string> Show() {
		var lines = new List<string> { "scene: " + Engine.loadedLevelName, "score: " + TotalScore.score };
		foreach (GameObject go in Engine.Objects.Where(o => o.active)) {
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null) {
				lines.Add(go.name + ": " + mesh.text.Replace("\n", " / "));
			}
		}
		return lines;
	}

	public static List<string> Show(string name) {
		var lines = new List<string>();
		foreach (GameObject go in Engine.Objects.Where(o => o.name == name)) {
			Transform t = go.transform;
			lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1}, position ({2:0.##}, {3:0.##}, {4:0.##}), rotation {5:0.#}, scale ({6:0.##}, {7:0.##}, {8:0.##})",
				name, go.active ? "active" : "inactive", t.position.x, t.position.y, t.position.z, t.eulerAngles.z,
				t.localScale.x, t.localScale.y, t.localScale.z));
		}
		if (lines.Count == 0) {
			lines.Add("no object named " + name);
		}
		return lines;
	}

	// The active object of that name, else the first of that name, else null.
	public static GameObject Find(string name) {
		return Active(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	static GameObject Active(string name) {
		return Engine.Objects.FirstOrDefault(o => o.name == name && o.active);
	}
}
