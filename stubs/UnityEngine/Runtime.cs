// Stand-in for the Unity engine (UnityEngine): Time, Input, KeyCode, Debug, Application and ScreenCapture.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		public static float time { get { return (float)Engine.time; } }

		public static float timeScale
		{
			get { return Engine.timeScale; }
			set {
				if (value < 0f) { Debug.LogError("Time.timeScale is out of range. The value cannot be negative."); return; }
				Engine.timeScale = value;
			}
		}
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		// True during the frame after Host.PressKey(key).
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		internal static void Press(KeyCode key) { pending.Add(key); }

		internal static void BeginFrame()
		{
			released = pending;
			pending = new HashSet<KeyCode>();
		}

		internal static void EndFrame() { released.Clear(); }

		internal static void Reset()
		{
			pending.Clear();
			released.Clear();
			multiTouchEnabled = true;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// This comes from the GAME_DEBUG_BUILD environment variable, whereas in Unity it follows
		/// the Development Build option and is always true in the editor.
		/// </summary>
		public static bool isDebugBuild { get { return Host.DebugBuild; } }

		public static void Log(object message) { Host.Print("[log] ", message); }
		public static void LogWarning(object message) { Host.Print("[warning] ", message); }
		public static void LogError(object message) { Host.Print("[error] ", message); }
	}

	public static class Application
	{
		static string dataPath;

		/// <summary>
		/// The URL is only printed here, while Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("[url] ", url); }

		[Obsolete("Use SceneManager.GetActiveScene().name")]
		public static string loadedLevelName { get { return Engine.activeScene; } }

		// A folder under the system temp folder.
		public static string persistentDataPath
		{
			get {
				if (dataPath == null) {
					dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}
	}

	// Nothing is drawn here: the screenshot is only announced.
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { Host.Print("[screenshot] ", filename); }
	}
}
