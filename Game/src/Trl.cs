using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translations from Resources/Translations/&lt;language&gt; ("key=value" lines, "\n" for a line
/// break). A missing key is returned as it is.
/// </summary>
public class Trl
{
	public static string language = "en";
	static Dictionary<string, string> texts;

	static void Load()
	{
		texts = new Dictionary<string, string>();
		TextAsset ta = Resources.Load("Translations/" + language) as TextAsset;
		if(ta == null)
			return;
		foreach(string line in ta.text.Split('\n')) {
			int n = line.IndexOf('=');
			if(n > 0)
				texts[line.Substring(0, n).Trim()] = line.Substring(n + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	public static bool Has(string key)
	{
		if(texts == null)
			Load();
		return texts.ContainsKey(key);
	}

	public static string Get(string key)
	{
		return Has(key) ? texts[key] : key;
	}

	public static string GetFormat(string key, params object[] args)
	{
		return string.Format(Get(key), args);
	}
}
