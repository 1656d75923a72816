// Stand-in for Stan's Assets Ultimate Mobile UM_NotificationController: cancelling removes every scheduled local notification.
using SA.Common.Pattern;

public class UM_NotificationController
{
	public void CancelAllLocalNotifications()
	{
		Singleton<AndroidNotificationManager>.Instance.scheduled.Clear();
	}
}
