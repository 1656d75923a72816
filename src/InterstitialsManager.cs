using UnityEngine;

/// <summary>
/// Decides when an interstitial is asked for: at the game start, after a run and after a coin
/// card reveal, never during a run, for premium players or once ads were removed by a purchase.
/// SupersonicAds decides whether one is shown.
/// </summary>
public class InterstitialsManager : MonoBehaviour
{
	private static InterstitialsManager _instance;
	public static InterstitialsManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(InterstitialsManager)) as InterstitialsManager;
			}
			return _instance;
		}
	}

	public bool IsInRun;
	/// <summary>
	/// Set while an after-run interstitial is on screen; GameOverCallback clears it when it closes.
	/// </summary>
	public bool waitingForRunEndAd;

	public void GameReady()
	{
		RequestInterstitial(SupersonicAds.AdsPlacement.LAUNCH);
	}

	public void RunEndRequest()
	{
		waitingForRunEndAd = RequestInterstitial(SupersonicAds.AdsPlacement.AFTER_RUN);
	}

	public void CoinCardRevealRequest()
	{
		RequestInterstitial(SupersonicAds.AdsPlacement.AFTER_CARD_FOR_COINS);
	}

	public void GameOverCallback()
	{
		waitingForRunEndAd = false;
	}

	bool RequestInterstitial(SupersonicAds.AdsPlacement placement)
	{
		bool shown = !IsInRun && !Persistence.PREMIUM && !IAPRemoveAds.adsRemoved && SupersonicAds.Instance.ShowInterstitial(placement);
		Debug.Log("Interstitial " + placement + (shown ? ": shown" : ": none shown"));
		return shown;
	}
}
