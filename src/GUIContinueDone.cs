/*
 * Runs the timed continue prompt. StartContinue resets the mask, replays tweens and picks either
 * the ticket button or the video button. Update advances continueTimer, where -1 means stopped,
 * and drives the mask's Y scale. When the time runs out, ContinueTimeOut hands off to
 * Control.SkipContinue. Watching a rewarded video stops the countdown, and either ad outcome ends
 * in Control.DoContinue.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GUIContinueDone : MonoBehaviour 
{
	public Button videoAdButton;
	public Button continueTickets;
	bool watchVideo = false;
	public RectTransform mask;
	private Vector3 locScale;
	float continueTimer = -1;

	public static GUIContinueDone Instance 
	{
		get 
		{
			if( _instance == null )
			{
				_instance = (GUIContinueDone)FindObjectOfType( typeof(GUIContinueDone) );
			}
			return _instance;
		}
	}
	private static GUIContinueDone _instance;
	float scaleY;

	public void StartContinue()
	{
		SoundManager.Instance.BeatPlay ("continue");
		watchVideo = false;
		adsReady = true;
		locScale = new Vector3 (1, 1, 1);
		mask.localScale = locScale;
		continueTimer = 0;
		BroadcastMessage ("DORewind", "continue", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage ("DORestart", false, SendMessageOptions.DontRequireReceiver);
		// Apple TV and premium players never see the video button. They get the ticket button
		// instead.
		if (SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.appleTV || Persistence.PREMIUM) {
			videoAdButton.gameObject.SetActive (false);
			continueTickets.gameObject.SetActive (true);
		} else 
		{
			adsReady = SupersonicAds.Instance.IsRewardedVideoAvailable;
			videoAdButton.interactable = adsReady;
			videoAdButton.gameObject.SetActive (true);
			continueTickets.gameObject.SetActive (false);
		}
	}
	bool adsReady = true;
	void Update()
	{
		if (continueTimer >= 0) 
		{
			// Time.deltaTime already shrinks with timeScale, so the limit is scaled the same way.
			// This keeps the real wait near 3.35 s: at timeScale 0.5 the limit is 1.675 while the
			// timer grows half as fast.
			maxWait = 3.35f*Time.timeScale;
			// The first frame only bumps the timer off exactly 0. Elapsed time starts counting
			// from the next frame.
			if (continueTimer == 0) {
				continueTimer += 0.0001f;
			}
			else {
				continueTimer += Time.deltaTime;
			}
			if (continueTimer > maxWait) 
			{
				continueTimer = -1;
				// continueTimer is set to -1 first, so Update stops calling this even if the
				// timeout returns early.
				ContinueTimeOut();
			} else 
			{

				// MathHelp.Remap maps elapsed time between 0 and maxWait onto a scale between 0
				// and 1 for the mask's Y axis.
				scaleY = MathHelp.Remap (continueTimer, 0, maxWait, 0, 1);
				locScale = new Vector3 (1, scaleY, 1);
				mask.localScale = locScale;
			}
		}
	}

	public void WatchAdVideo()
	{
		// Stopping the timer here keeps the prompt from timing out while the ad is playing.
		continueTimer = -1;
		SoundManager.Instance.TempMute (true);
		watchVideo = true;
		videoAdButton.interactable = false;
		SupersonicAds.Instance.ShowRewardedVideo (RewardedVideoSuccess, RewardedVideoFailed);
	}

	float maxWait = 3f;
	void RewardedVideoSuccess()
	{
		OptionsManager.videosWatched++;
		continueTimer = -1;
		SoundManager.Instance.TempMute (false);
		SupersonicAds.Instance.LastVideoAdWatchTime = Epoch.DateTimeNow ();
		AnalyticsManager.Instance.ContinueVideoAd ();
		Control.Instance.DoContinue ();
	}

	void RewardedVideoFailed()
	{
		Debug.Log ("RewardedVideoFailed");
		// A failed or closed video is handled just like success, so the player still continues.
		RewardedVideoSuccess ();
	}

	public void EndContinue()
	{
		gameObject.SetActive (false);
		BroadcastMessage ("DORewind", "endContinue", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage ("DORestart", false, SendMessageOptions.DontRequireReceiver);
	}

	public void ContinueTimeOut()
	{
		// While a video is in progress, the timeout does nothing, so it cannot skip the continue
		// the ad will grant.
		if (watchVideo) {
			return;
		}
		continueTimer = -1;
		Control.Instance.SkipContinue ();
	}

}
