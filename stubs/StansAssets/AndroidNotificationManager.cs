// Stand-in for Stan's Assets Android Native AndroidNotificationManager: scheduled local notifications are kept in a list that can be read back.
using System;
using System.Collections.Generic;

public class AndroidNotificationManager
{
	// Id of the notification this start came from, -1 for a plain start: from GAME_LAUNCH_NOTIFICATION, or set by a test.
	public static int LaunchNotificationId = int.TryParse(Environment.GetEnvironmentVariable("GAME_LAUNCH_NOTIFICATION"), out int id) ? id : -1;

	public List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
	public event Action<int> OnNotificationIdLoaded;

	// Answers those that asked, once: the id belongs to one start, so a later start (or reload) reads -1.
	public void LocadAppLaunchNotificationId()
	{
		Action<int> listeners = OnNotificationIdLoaded;
		int id = LaunchNotificationId;
		OnNotificationIdLoaded = null;
		LaunchNotificationId = -1;
		if (listeners != null) listeners(id);
	}

	// A notification with the same id replaces the scheduled one.
	public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		scheduled.RemoveAll(n => n.Id == builder.Id);
		scheduled.Add(builder);
	}
}
