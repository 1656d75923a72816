// Stand-in for the IronSource ads SDK IronSourceEvents: the SDK's static callbacks.
using System;

public static class IronSourceEvents
{
	public static Action onRewardedVideoAdClosedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static Action onInterstitialAdClosedEvent;
	public static Action onInterstitialAdOpenedEvent;
}
