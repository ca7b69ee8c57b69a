// Stand-in for the Unity engine (UnityEngine): WWW, answered from the folder Host.WwwFolder names (no network).
using System;
using System.IO;

namespace UnityEngine
{
	// The URL is answered with the file named like its last path segment, query left out
	// (".../o/LoginBonus.csv?alt=media" -> LoginBonus.csv). Done at once.
	public class WWW
	{
		readonly string m_Text = "";
		readonly string m_Error;

		public WWW(string url)
		{
			string path = url ?? "";
			int cut = path.IndexOfAny(new[] { '?', '#' });
			if (cut >= 0) path = path.Substring(0, cut);
			path = Uri.UnescapeDataString(path);
			string file = path.Substring(path.LastIndexOf('/') + 1);
			string folder = Host.WwwFolder;
			if (folder == null) m_Error = "Cannot resolve destination host";
			else if (file.Length == 0 || !File.Exists(Path.Combine(folder, file))) m_Error = "404 Not Found";
			else m_Text = File.ReadAllText(Path.Combine(folder, file));
		}

		public string text { get { return m_Text; } }
		public string error { get { return m_Error; } }
		public bool isDone { get { return true; } }

	}
}
