// Stand-in for Unity 3's runtime services (UnityEngine is not available here): Input (driven by Engine.Press/Hold/
// Release), Time, Application (scene loading), PlayerPrefs (ints in PlayerPrefs.txt), Debug, Screen and KeyCode.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// Unity's numeric values.
	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key.ToString()); }
		public static bool GetButtonDown(string buttonName) { return Engine.keysDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Engine.keysUp.Contains(buttonName); }
	}

	public static class Time
	{
		static float scale = 1f;

		// Kept across scene loads, as in Unity.
		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		// Every frame lasts 1/30 s of real time.
		public static float deltaTime { get { return (1f / 30f) * scale; } }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevelIndex; } }

		// Inside a frame the load happens at the frame's end; outside a frame at once.
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
	}

	// Ints in the text file "PlayerPrefs.txt" (lines "key=value") in the working directory, written on every change
	// and read again whenever the file has changed.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(System.StringComparer.Ordinal);
		static string loadedPath;
		static System.DateTime loadedStamp;
		static bool loadedExists;

		static string FilePath { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); } }

		static void Refresh()
		{
			string path = FilePath;
			bool exists = File.Exists(path);
			System.DateTime stamp = exists ? File.GetLastWriteTimeUtc(path) : System.DateTime.MinValue;
			if (path == loadedPath && exists == loadedExists && stamp == loadedStamp) return;
			values.Clear();
			if (exists)
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					int v;
					if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
						values[line.Substring(0, eq)] = v;
				}
			}
			loadedPath = path;
			loadedExists = exists;
			loadedStamp = stamp;
		}

		static void Save()
		{
			string path = FilePath;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
			loadedPath = path;
			loadedExists = true;
			loadedStamp = File.GetLastWriteTimeUtc(path);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			Refresh();
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Refresh();
			values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}
}
