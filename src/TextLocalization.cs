using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// The texts of the chosen language, one table per language in Resources/Localization.
public static class TextLocalization
{
	static Dictionary<string, string> texts = new Dictionary<string, string>();
	// Fired when the language changes, so shown texts are translated again.
	public static event Localize OnLocalize;

	public static void Init()
	{
		if (texts.Count == 0)
			SelectLanguage("English");
	}

	public static void SelectLanguage(string language)
	{
		TextAsset table = (TextAsset)Resources.Load("Localization/" + language, typeof(TextAsset));
		if (table == null)
		{
			Debug.Log("TextLocalization: no table for " + language);
			return;
		}
		texts = JsonSerializer.Deserialize<Dictionary<string, string>>(table.text);
		if (OnLocalize != null)
			OnLocalize();
	}

	// Null for a key the table does not hold.
	public static string Get(string key)
	{
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : null;
	}
}
