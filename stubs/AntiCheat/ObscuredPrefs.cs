// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (in CodeStage.AntiCheat.ObscuredTypes, where the game finds it): kept in PlayerPrefs, not encrypted.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	}
}

// CoinBank imports this namespace and uses nothing from it.
namespace CodeStage.AntiCheat.Storage { }
