/*
 * Schedules and cancels the two local Android notifications for a present: one when the next
 * present becomes ready and a reminder a fixed time after that. Texts come from translation ids,
 * and the delay comes from PresentManager.remainingDelay, so the call has to come after the
 * present's unwrap time and count have been stored.
 */
using UnityEngine;
using SA.Common.Pattern;

public class NotificationManager {
	#region Translation Ids

	const string presentReadyNotificationTitleTranslationId = "present_readyNotification_title";
	const string presentReadyNotificationContentTranslationId = "present_readyNotification_content";
	const string presentReminderNotificationTitleTranslationId = "present_reminderNotification_title";
	const string presentReminderNotificationContentTranslationId = "present_reminderNotification_content";

	const string presentReadyNotificationMessageIOSTranslationId = "present_readyNotification_message_iOS";
	const string presentReminderNotificationMessageIOSTranslationId = "present_reminderNotification_message_iOS";

	#endregion

	static public bool firstTime = false;

	#region Constants

	//the notification should not be earlyer than this
	const float minPresentDelay = 50f;
	/// <summary>
	/// Seconds added to the ready delay for the reminder; with 600 s remaining the reminder is set
	/// for 43600 s.
	/// </summary>
	const float presentReminderAdditionalDelay = 43000f;

	#endregion

	#region Android Texts

	static public void SchedulePresentNotifications() {
		SchedulePresentNotifications(false);
	}

	static public void SchedulePresentNotifications(bool forced) {
	
		if (OptionsManager.presentNotificationsEnabled) {

			string notification1title = TranslationManager.GetRandomUITranslation(presentReadyNotificationTitleTranslationId);
			string notification1Message = TranslationManager.GetRandomUITranslation(presentReadyNotificationContentTranslationId);
			string notification2title = TranslationManager.GetRandomUITranslation(presentReminderNotificationTitleTranslationId);
			string notification2Message = TranslationManager.GetRandomUITranslation(presentReminderNotificationContentTranslationId);

			float delay = PresentManager.remainingDelay;
			// Without forced, anything under 50 s left is not scheduled; forced schedules even
			// when remainingDelay is 0, so the ready notice may be built with a 0 s delay.
			if (delay >= minPresentDelay || forced) {

				Debug.Log("schedule in " + delay);


				// Existing notifications are cancelled first so a new schedule replaces earlier
				// ones rather than adding to them.
				CancelPresentNotifications();

				AndroidNotificationBuilder.NotificationColor backgroundColor = new AndroidNotificationBuilder.NotificationColor(
					new Color (255f/255f, 174f/255f, 0/255f, 1f));
				
				
				int time = Mathf.CeilToInt(delay);
				// Id 0 is the ready notice and id 1 the reminder; the delay is cast to int, so
				// 599.8 s becomes 599.
				AndroidNotificationBuilder builder = new AndroidNotificationBuilder (0, notification1title, notification1Message, (int)delay);
				builder.SetIconName ("small_icon");
				builder.SetLargeIcon ("large_icon");
				builder.SetColor(backgroundColor);
				Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);


				builder = new AndroidNotificationBuilder(1, notification2title, notification2Message, (int)(delay + presentReminderAdditionalDelay));
				
				builder.SetIconName ("small_icon");
				builder.SetLargeIcon ("large_icon");
				builder.SetColor(backgroundColor);
				Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);
			}
		}
	}

	static public void CancelPresentNotifications() {
		Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications ();
	}

	#endregion

}
