using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Start
{
	public static partial class GameScenes
	{
		/// <summary>
		/// Services: the launch-notification listener on its own object, the seasonal gift's manager on
		/// its own object (it removes itself once the gift is offered or was redeemed), the start screen's tip bubble.
		/// </summary>
		static partial void BuildServiceContent()
		{
			// After the scene start, so its Start follows Control's Awake (in Unity every Awake runs before any Start)
			// and reads the comments lock that a first start's onboarding sets there.
			Add("NotificationLaunchListener", null, typeof(NotificationLaunchListener));
			Add("SeasonalRewardManager", null, typeof(SeasonalRewardManager));
			// The start screen's tip bubble, hidden until StartScreenTipManager shows a queued tip (the launch notification's) in it.
			StartScreenTipManager tips = GScreen(ScenesManager.GScenes.gameGui).GetComponentInChildren<StartScreenTipManager>(true);
			Child(tips, "bubble").SetActive(false);
			Child(tips, "tipText", typeof(TMPro.TextMeshProUGUI));
		}

		/// <summary>The start screen's tip, the local notifications scheduled, what purchases unlocked, how to redeem an offered seasonal gift.</summary>
		static IEnumerable<string> ServiceState()
		{
			List<AndroidNotificationBuilder> scheduled = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.scheduled;
			if (scheduled.Count > 0) yield return "notifications: " + string.Join(", ", scheduled.Select(n => "\"" + n.Title + "\" in " + n.Time + " s"));
			if (IAPRemoveAds.adsRemoved) yield return "purchases: ads removed" + (Persistence.PREMIUM ? ", premium" : "");
			StartScreenTipManager tips = Object.FindObjectOfType<StartScreenTipManager>();
			if (tips != null && tips.bubble.activeSelf) yield return "tip: " + tips.tipText.text;
			GuiOverlayWindowManager ow = GuiOverlayWindowManager.Instance;
			if (ow.panelActive && ow.currentPanel == GuiOverlayWindowManager.Panel.seasonalGiveAway)
				yield return "seasonal gift offered: press GUIOverlayWindowSeasonalGiveAway CharacterRewardClick";
		}
	}
}
