// Stand-in for the Unity engine (UnityEngine): Host, the host-facing control of the stand-in (not Unity API).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameStep = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static List<string> Sounds = new List<string>();
		// Best score reported per leaderboard id (Social.ReportScore).
		public static Dictionary<string, long> Scores = new Dictionary<string, long>();

		public static string PrefsFile;
		public static string WwwFolder;
		public static bool DebugBuild;

		static Host() { ReadSettings(); }

		static void ReadSettings()
		{
			PrefsFile = Setting("GAME_PREFS_FILE");
			WwwFolder = Setting("GAME_WWW_DIR");
			DebugBuild = Environment.GetEnvironmentVariable("GAME_DEBUG_BUILD") == "1";
		}

		static string Setting(string name)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? null : v;
		}

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		public static void RegisterPrefab(string path, Object asset)
		{
			if (asset is GameObject go) Asset(go);
			Resources.registered[path] = asset;
		}

		// The object and its hierarchy become a prefab: outside the scene, no lifecycle, kept across loads.
		public static GameObject Asset(GameObject go)
		{
			go.m_AssetRoot = true;
			Engine.RefreshTree(go);
			return go;
		}

		// Loads the scene and runs frames until its Awake/OnEnable/Start have run.
		public static void LoadScene(string name)
		{
			SceneManager.LoadScene(name);
			if (Engine.pendingScene == null) return;
			for (int i = 0; i < 100 && Engine.pendingScene != null; i++) Step();
			Step();
		}

		public static void Step() { Engine.Step(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		public static IEnumerable<GameObject> SceneObjects
		{
			get {
				List<GameObject> list = new List<GameObject>();
				foreach (GameObject go in Engine.objects) if (!go.m_Destroyed && !go.IsAsset) list.Add(go);
				return list;
			}
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void Reset()
		{
			Engine.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Input.Reset();
			Random.Reseed(0);
			Sounds.Clear();
			Scores.Clear();
			ReadSettings();
		}

		// One line per message.
		internal static void Print(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Out.WriteLine(prefix + text.Replace("\r", "").Replace("\n", "\\n"));
		}
	}
}
