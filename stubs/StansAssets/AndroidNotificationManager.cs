// Stand-in for Stan's Assets Android Native AndroidNotificationManager: scheduled local notifications are kept in a list that can be read back.
using System;
using System.Collections.Generic;

public class AndroidNotificationManager
{
	// Id of the notification the app was started from, -1 for a plain start; a host or test sets it.
	public static int LaunchNotificationId = -1;

	public List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
	public event Action<int> OnNotificationIdLoaded;

	public void LocadAppLaunchNotificationId()
	{
		if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(LaunchNotificationId);
	}

	// A notification with the same id replaces the scheduled one.
	public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		scheduled.RemoveAll(n => n.Id == builder.Id);
		scheduled.Add(builder);
	}
}
