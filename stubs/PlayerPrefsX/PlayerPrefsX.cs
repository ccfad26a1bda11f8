// Stand-in for PlayerPrefsX: bools, longs and int and string arrays kept in PlayerPrefs (arrays as JSON text).
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name, 0) == 1; }

	/// <summary>
	/// A long is kept here as text, whereas PlayerPrefsX splits it into two int keys.
	/// </summary>
	public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString()); }
	public static long GetLong(string key, long defaultValue)
	{
		long l;
		return long.TryParse(PlayerPrefs.GetString(key, ""), out l) ? l : defaultValue;
	}

	public static void SetIntArray(string key, int[] intArray) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray)); }
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) { return Get(key, defaultValue, defaultSize); }

	public static void SetStringArray(string key, string[] stringArray) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray)); }
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) { return Get(key, defaultValue, defaultSize); }

	static T[] Get<T>(string key, T defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return JsonSerializer.Deserialize<T[]>(PlayerPrefs.GetString(key));
		return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
	}
}
