// Stand-in for the Unity engine (UnityEngine): Resources.Load and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset(string text) { m_Text = text; }

		public string text { get { return m_Text; } }
	}

	// What the host registered under the path; else a text file under the build output's Resources/
	// folder (path without extension); else, for an AudioClip, a blank clip named after the path.
	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (registered.TryGetValue(path, out Object asset) && Object.IsAlive(asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			if (loaded.TryGetValue(path + "|" + systemTypeInstance.Name, out Object cached)) return cached;
			Object result = null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
				string file = FindFile(path);
				if (file != null) {
					result = new TextAsset(File.ReadAllText(file));
					result.name = Path.GetFileNameWithoutExtension(file);
				}
			}
			if (result == null && systemTypeInstance == typeof(AudioClip)) {
				result = new AudioClip();
				result.name = path;
			}
			if (result != null) loaded[path + "|" + systemTypeInstance.Name] = result;
			return result;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == name) return file;
			return null;
		}

		internal static void Reset()
		{
			registered.Clear();
			loaded.Clear();
		}
	}
}
