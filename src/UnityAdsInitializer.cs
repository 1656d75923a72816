using UnityEngine;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using System;

public class UnityAdsInitializer : MonoBehaviour
{
	[Tooltip("The zone id of the ad to show. (Probably the integration id.)")]
	public static string videoAdZone = "rewardedVideo";
	[SerializeField]
	private string androidGameId = "gameid";
	[SerializeField]
	private string iosGameId = "gameid";
	public bool testMode  = false;
	private const string lastVideoAdWatchTicksPrefsKey = "videoAds.lastWatchTime";

	private void Start ()
	{
		string gameId = null;
#if UNITY_ANDROID
		gameId = androidGameId;
#elif UNITY_IOS
        gameId = iosGameId;
#endif

#if UNITY_ADS
		Advertisement.Initialize (gameId, testMode);
#endif
	}

	public static DateTime lastVideoAdWatchTime 
	{
		get
		{
			return new DateTime(PlayerPrefsX.GetLong(lastVideoAdWatchTicksPrefsKey, 0));
		}
		set
		{
			PlayerPrefsX.SetLong(lastVideoAdWatchTicksPrefsKey, value.Ticks);
		}
	}

	public static bool canWatchVideoAd 
	{
		get
		{
			return false;
		}
	}
}
