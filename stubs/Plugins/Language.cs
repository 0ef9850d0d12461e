// Stand-in for the localisation plug-in (Language): English only. The texts are read once from
// the data file Resources/Language/en.txt, one KEY=Text a line, lines starting with # are
// comments. A key without a text comes back between #!# marks, as the plug-in does.

using System.Collections.Generic;

public static class Language
{
	private const string DataPath = "Language/en";

	private static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = ReadTexts();
		}

		string text;
		if (key != null && texts.TryGetValue(key, out text))
		{
			return text;
		}

		return "#!#" + key + "#!#";
	}

	private static Dictionary<string, string> ReadTexts()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(DataPath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		if (asset == null)
		{
			UnityEngine.Debug.LogError("Language: no data file " + DataPath);
			return result;
		}

		string[] lines = asset.text.Split('\n');
		foreach (string rawLine in lines)
		{
			string line = rawLine.Trim().TrimStart('\uFEFF');
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}

			int equals = line.IndexOf('=');
			if (equals <= 0)
			{
				UnityEngine.Debug.LogWarning("Language: line without KEY=Text: " + line);
				continue;
			}

			string key = line.Substring(0, equals).Trim();
			result[key] = line.Substring(equals + 1).Trim();
		}

		return result;
	}
}
