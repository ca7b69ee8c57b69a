// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, in memory and in the file Host.PrefsFile names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// File format: one "key<TAB>type<TAB>value" line per key (type i or s); \ tab and newlines escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;

		static Dictionary<string, object> Values
		{
			get {
				if (!loaded) {
					loaded = true;
					Load();
				}
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Every change is written to the file at once, whereas Unity writes PlayerPrefs to disk
		/// only on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Write(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		public static void Save() { Write(); }

		internal static void Reset()
		{
			values.Clear();
			loaded = false;
		}

		static void Load()
		{
			string path = Host.PrefsFile;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]), value = Unescape(parts[2]);
				if (parts[1] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
				else if (parts[1] == "s") values[key] = value;
			}
		}

		static void Write()
		{
			string path = Host.PrefsFile;
			if (path == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Value is int n ? n.ToString(CultureInfo.InvariantCulture) : (string)kv.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (dir != null) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
