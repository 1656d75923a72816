/*
 * Shows a mission-skip button that either spends coins for premium players or plays a rewarded
 * video for everyone else. OnEnable calls InitButton to set the button's look and whether it can
 * be pressed. A click runs WatchAdVideo, and both paths end in HandleAdEnded, which logs
 * analytics, counts a watched video, unmutes sound and skips the mission on root.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class GUIButtonSkipMissionVideoAd : MonoBehaviour 
{
	public MissionBase root;
	public Button videoAdButton;

	bool watchVideo=false;
	public TextMeshProUGUI skipCoins;
	public GameObject videoAdIcon;
	bool adsReady=true;
	
	public static GUIButtonSkipMissionVideoAd Instance 
	{
		get 
		{
			if( _instance == null )
			{
				_instance = (GUIButtonSkipMissionVideoAd)FindObjectOfType( typeof(GUIButtonSkipMissionVideoAd) );
			}
			return _instance;
		}
	}
	private static GUIButtonSkipMissionVideoAd _instance;

	void OnEnable()
	{
		InitButton ();
	}

	public void InitButton() 
	{
		watchVideo = false;
		adsReady = true;
		videoAdIcon.SetActive (false);
		skipCoins.gameObject.SetActive (false);

		if (Persistence.PREMIUM) 
		{
			videoAdButton.interactable = true;
			if (CoinBank.COINS < GameSettings.COINSBANK_MISSIONSKIPCOST) 
			{
				videoAdButton.interactable = false;
			}
			skipCoins.text = " <sprite=1><br>" + GameSettings.COINSBANK_MISSIONSKIPCOST;
			skipCoins.gameObject.SetActive (true);
		} 
		else 
		{
			// Without premium, the button can only be pressed when the ad SDK reports a rewarded
			// video is loaded, and adsReady keeps that same answer.
			videoAdButton.interactable = adsReady = SupersonicAds.Instance.IsRewardedVideoAvailable;
			videoAdIcon.SetActive (true);
		}
	}

	public void WatchAdVideo()
	{
		if (Persistence.PREMIUM) {
			// On the premium path, coins are taken and saved before the skip, and then InitButton
			// checks again whether the new balance still covers another skip.
			CoinBank.COINS -= GameSettings.COINSBANK_MISSIONSKIPCOST;
			CoinBank.Instance.WriteCoins ();
			HandleAdEnded ();
			InitButton ();
		} else {
			SoundManager.Instance.TempMute (true);
			watchVideo = true;
			// The same handler is passed for success and for failure, so the mission is skipped
			// whether the video gives its reward or is only closed.
			SupersonicAds.Instance.ShowRewardedVideo (HandleAdEnded, HandleAdEnded);
			AnalyticsManager.Instance.SkipMissionClicked ();
		}
	}

	void HandleAdEnded()
	{
		AnalyticsManager.Instance.SkipMissionResult ();
		OptionsManager.videosWatched++;
		SoundManager.Instance.TempMute (false);
		root.SkipMission();

	}

}
