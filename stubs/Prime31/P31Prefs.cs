// Stand-in for Prime31 P31Prefs: the native key-value store, kept in PlayerPrefs under the same keys.
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static int getInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static bool getBool(string key) { return PlayerPrefs.GetInt(key, 0) != 0; }
		public static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static float getFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
		public static void setFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	}
}
