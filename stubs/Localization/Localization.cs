// Stand-in for NGUI's Localization: reads the key table that ships with the game's data
// (Resources/Localization.csv: first line "KEY,<language>,...", then a key and its texts a line, CSV with
// quotes where a text has a comma). Get returns the text of the current language, or the key when there
// is none; setting language switches the column and broadcasts "OnLocalize" to every root object as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> texts;
	static List<string> languages;
	static string currentLanguage = "english";

	public static string language
	{
		get { return currentLanguage; }
		set
		{
			if (currentLanguage == value)
				return;
			currentLanguage = value;

			foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			{
				if (go.transform.parent == null)
					go.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public static string Get(string key)
	{
		if (texts == null)
			Load();

		string[] row;
		int column = languages.IndexOf(currentLanguage);
		if (key != null && column >= 0 && texts.TryGetValue(key, out row) && column < row.Length)
			return row[column];
		return key;
	}

	static void Load()
	{
		texts = new Dictionary<string, string[]>();
		languages = new List<string>();

		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
		{
			Debug.LogError("Localization: Resources/Localization not found");
			return;
		}

		string[] lines = asset.text.TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Length == 0)
				continue;
			List<string> fields = SplitCsvLine(lines[i]);
			if (languages.Count == 0)
			{
				languages.AddRange(fields.GetRange(1, fields.Count - 1));
				continue;
			}
			texts[fields[0]] = fields.GetRange(1, fields.Count - 1).ToArray();
		}
	}

	// Splits one CSV line: a field in quotes may hold commas, and "" inside it is one quote.
	static List<string> SplitCsvLine(string line)
	{
		List<string> fields = new List<string>();
		System.Text.StringBuilder field = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
					quoted = false;
				else
					field.Append(c);
			}
			else if (c == '"')
				quoted = true;
			else if (c == ',')
			{
				fields.Add(field.ToString());
				field.Length = 0;
			}
			else
				field.Append(c);
		}
		fields.Add(field.ToString());
		return fields;
	}
}
