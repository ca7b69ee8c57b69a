// Stand-in for I2 Localization (I2.Loc.LocalizationManager): terms read from Resources/I2Languages.csv
// (header "Key,<language>,<language>...", one row per term, quoted fields with "" escapes). The language last
// set is kept across restarts in PlayerPrefs (key "I2 Language") and started in; with none kept, the first column.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> languages;
		static Dictionary<string, string[]> terms;
		const string KEY_LANGUAGE = "I2 Language";

		// Default: the first language column. Unknown languages are ignored, as I2 does.
		public static string CurrentLanguage {
			get {
				Load();
				if (languages == null || languages.Count == 0) return null;
				string kept = PlayerPrefs.GetString(KEY_LANGUAGE, null);
				return languages.Contains(kept) ? kept : languages[0];
			}
			set { Load(); if (languages != null && languages.Contains(value)) PlayerPrefs.SetString(KEY_LANGUAGE, value); }
		}

		// The term's text in the current language; null when the term is unknown.
		public static string GetTermTranslation(string Term)
		{
			Load();
			string[] row;
			if (terms == null || Term == null || !terms.TryGetValue(Term, out row)) return null;
			int column = languages.IndexOf(CurrentLanguage) + 1;
			return column < row.Length ? row[column] : "";
		}

		static void Load()
		{
			if (terms != null) return;
			TextAsset asset = Resources.Load<TextAsset>("I2Languages");
			if (asset == null) return;
			List<List<string>> rows = ParseCsv(asset.text);
			if (rows.Count == 0) return;
			languages = rows[0].GetRange(1, rows[0].Count - 1);
			terms = new Dictionary<string, string[]>();
			for (int i = 1; i < rows.Count; i++) {
				if (rows[i].Count == 1 && rows[i][0] == "") continue;
				terms[rows[i][0]] = rows[i].ToArray();
			}
		}

		static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c != '"') field.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else quoted = false;
				} else if (c == '"') {
					quoted = true;
				} else if (c == ',') {
					row.Add(field.ToString());
					field.Clear();
				} else if (c == '\n' || c == '\r') {
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					row.Add(field.ToString());
					field.Clear();
					rows.Add(row);
					row = new List<string>();
				} else {
					field.Append(c);
				}
			}
			if (field.Length > 0 || row.Count > 0) {
				row.Add(field.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
