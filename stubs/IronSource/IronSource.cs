// Stand-in for the IronSource ads SDK (IronSource.Agent): no ad is ever available; a load request answers load-failed.
public class IronSource
{
	public static IronSource Agent = new IronSource();

	public string appKey;
	bool loading;

	// A start of the SDK: the listeners of an earlier start (a destroyed caller) are dropped.
	public void init(string key)
	{
		appKey = key;
		IronSourceEvents.onRewardedVideoAdClosedEvent = null;
		IronSourceEvents.onRewardedVideoAdRewardedEvent = null;
		IronSourceEvents.onInterstitialAdLoadFailedEvent = null;
		IronSourceEvents.onInterstitialAdClosedEvent = null;
		IronSourceEvents.onInterstitialAdOpenedEvent = null;
	}
	public bool isRewardedVideoAvailable() { return false; }
	public bool isInterstitialReady() { return false; }
	public void showRewardedVideo() { }
	public void showInterstitial(string placementName) { }
	public void onApplicationPause(bool isPaused) { }
	public void validateIntegration() { }

	// The game's load-failed handler asks to load again; that nested request stays pending instead of failing again.
	public void loadInterstitial()
	{
		if (loading) return;
		loading = true;
		if (IronSourceEvents.onInterstitialAdLoadFailedEvent != null) IronSourceEvents.onInterstitialAdLoadFailedEvent(new IronSourceError("No ads to show"));
		loading = false;
	}
}
