/*
 * Tracks free presents: how many were received and when the last was unwrapped, and from these how
 * long until the next is ready. The count uses ObscuredPrefs and the time is stored as ticks in
 * PlayerPrefsX. ReceivePresent opens the gift mode, updates both values and then reschedules
 * notifications, which read the new remainingDelay.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PresentManager {
	const string presentsReceivedPrefsKey = "present.countReceived";
	const string lastPresentUnwrapTimePrefsKey = "present.lastUnwrapTime";

	static private float[] presentDelayTimes = {240.0f, 500.0f, 1000.0f, 1800.0f, 3600f, 10800f, 21600f};

	static private float notificationTeaserWindowsMaxDelay = 600f;
	static private float notificationTeaserWindowsProbability = 0.75f;

	static string hoursTranslationId = "modalWindow_present_remainingTime_hours";
	static string minutesTranslationId = "modalWindow_present_remainingTime_minutes";

	static string waitTimeString;

	static public int presentsReceived {
		get {
			return ObscuredPrefs.GetInt(presentsReceivedPrefsKey, 0);
		}
		private set {
			ObscuredPrefs.SetInt(presentsReceivedPrefsKey, value);
		}
	}

	/// <summary>
	/// Wait in seconds after the last unwrap: 0 before any present, then the table entry for the
	/// count, e.g. 3 received gives 1000; from 7 on it stays 21600.
	/// </summary>
	static private float currentPresentDelay {
		get {
			int received = presentsReceived;
			if (received < 1) {
				return 0.0f;
			} else if (received > presentDelayTimes.Length) {
				return presentDelayTimes[presentDelayTimes.Length - 1];
			} else {
				return presentDelayTimes[received - 1];
			}
		}
	}

	static public bool isPresentReady {
		// With no stored time the ticks default to 0, so the first present is ready at once.
		get {
			return lastPresentUnwrapTime.AddSeconds(currentPresentDelay) <= Epoch.DateTimeNow();
		}
	}

	static public float remainingDelay {
		get {
			float remainingTimeSec = (float)(lastPresentUnwrapTime.AddSeconds (currentPresentDelay) - Epoch.DateTimeNow ()).TotalSeconds;
			if (remainingTimeSec < 0) {
				remainingTimeSec = 0;
			}

			return remainingTimeSec;
		}
	}

	static System.DateTime lastPresentUnwrapTime {
		get {
			return new System.DateTime(PlayerPrefsX.GetLong(lastPresentUnwrapTimePrefsKey, 0));
		}

		set {
			PlayerPrefsX.SetLong(lastPresentUnwrapTimePrefsKey, value.Ticks);
		}
	}

	static public bool ShowNotificationsTeaserWindow() {
		if (OptionsManager.presentNotificationsEnabled) { 
			return false;
		}

		// The teaser shows when notifications are off and either the overlay count is 0 with more
		// than one present, or exactly 5 or 10 presents were received.
		if ((OptionsManager.notificationOverlayShown == 0 && presentsReceived > 1)
			|| presentsReceived == 5 || presentsReceived == 10)
		{
			return true;
		}

		return false;

	}

	static public string RemainingWaitNextPresent() {
		// Rounded up, so 0.2 s left shows as 1 s; e.g. 3725 s gives 1 h 02 min 05 s with the hours
		// template.
		int remainingSecondsInt = Mathf.CeilToInt(remainingDelay );
		
		int seconds = remainingSecondsInt % 60;
		int minutes = (remainingSecondsInt / 60) % 60;
		int hours = (remainingSecondsInt / 60 / 60);
		
		string timeFormatTranslationID = (hours > 0) ? hoursTranslationId : minutesTranslationId;
		waitTimeString = TranslationManager.GetUITranslation(timeFormatTranslationID, 
		                                                     new Dictionary<string, string>(){
			{"hours", hours.ToString()},
			{"minutes", minutes.ToString().PadLeft(2, '0')},
			{"seconds", seconds.ToString().PadLeft(2, '0')}
		});

		return waitTimeString;
	}

	static public void ReceivePresent() {
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.gift;
		ScenesManager.Instance.ToPachinko();
		presentsReceived++;

		lastPresentUnwrapTime = Epoch.DateTimeNow();
		
		if (OptionsManager.presentNotificationsEnabled) {
			NotificationManager.SchedulePresentNotifications();
		}
	}
}
