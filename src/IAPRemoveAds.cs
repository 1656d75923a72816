using UnityEngine;

/// <summary>
/// Any purchase removes the interstitial ads for good; the flag is kept in the prefs.
/// </summary>
public static class IAPRemoveAds
{
	const string adsRemovedPrefsKey = "system.adsRemoved";

	public static bool adsRemoved
	{
		get
		{
			return PlayerPrefsX.GetBool(adsRemovedPrefsKey, false);
		}
	}

	public static void RemoveAds()
	{
		PlayerPrefsX.SetBool(adsRemovedPrefsKey, true);
	}
}
