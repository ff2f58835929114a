// Stand-in for Code Stage Anti-Cheat's ObscuredPrefs: values go to PlayerPrefs as they are, not obscured.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
		public static void Save() { PlayerPrefs.Save(); }

		public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
		public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }

		/// <summary>
		/// Keys are stored unchanged too, so each one is the same entry as that key in PlayerPrefs,
		/// while Anti-Cheat obscures key names as well.
		/// </summary>
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	}
}
