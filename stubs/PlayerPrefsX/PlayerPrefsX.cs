// Stand-in for PlayerPrefsX (the ArrayPrefs2 script): bools and longs kept in UnityEngine.PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static long GetLong(string key, long defaultValue) { return long.Parse(PlayerPrefs.GetString(key, defaultValue.ToString())); }
	public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString()); }
}
