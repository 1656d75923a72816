/*
 * For non-premium players, asks the Android notification manager which notification launched the
 * app and queues a returning-player tip; OnNotificationIdLoaded handles the answer.
 */
using UnityEngine;
using SA.Common.Examples;
using SA.Common.Pattern;
using SA.Common.Models;
using Net.SimpleJSON;

public class NotificationLaunchListener : MonoBehaviour {
	void Start () {

		if (Persistence.PREMIUM) {
			return;
		}

		Singleton<AndroidNotificationManager>.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		Singleton<AndroidNotificationManager>.Instance.LocadAppLaunchNotificationId();

		if (Control.TOUCHDEVICE && !TutorialManager.Instance.GetCommentsLock()) {
			OptionsManager.presentTipShown++;
			StartScreenTipManager.priorityQueue.Add(TranslationManager.GetRandomUITranslation("notification_returning_comment"));
		}
	
	}

	private void OnNotificationIdLoaded(int notificationid) {
		// -1 means no notification id; otherwise the counter rises and the tip is queued only
		// while it stays below 3, so from the third count on nothing more is added.
		if(notificationid == -1) {
			return;
		}

		OptionsManager.presentTipShown++;
		AnalyticsManager.Instance.NotificationSessionStart();
		if (OptionsManager.presentTipShown < 3) {
			StartScreenTipManager.priorityQueue.Add(TranslationManager.GetRandomUITranslation("notification_returning_comment"));
		}
		
	}

}
