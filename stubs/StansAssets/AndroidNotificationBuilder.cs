// Stand-in for Stan's Assets Android Native AndroidNotificationBuilder: holds one local notification's values.
using UnityEngine;

public class AndroidNotificationBuilder
{
	public class NotificationColor
	{
		public Color color;
		public NotificationColor(Color c) { color = c; }
	}

	public int Id;
	public string Title;
	public string Message;
	public int Time;
	public string IconName;
	public string LargeIcon;
	public NotificationColor Color;

	public AndroidNotificationBuilder(int id, string title, string message, int seconds)
	{
		Id = id;
		Title = title;
		Message = message;
		Time = seconds;
	}

	public void SetIconName(string name) { IconName = name; }
	public void SetLargeIcon(string name) { LargeIcon = name; }
	public void SetColor(NotificationColor color) { Color = color; }
}
