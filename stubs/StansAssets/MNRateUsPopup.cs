// Stand-in for Stan's Assets Mobile Native Pop Ups MNRateUsPopup: Show() keeps the popup as LastShown; the host or a test presses a button with PressRate/PressRemind/PressDecline.
using System;

public class MNRateUsPopup
{
	public static MNRateUsPopup LastShown;

	public string title, message, yes, later, no, appleId, androidAppUrl;
	Action onRate, onRemind, onDecline;

	public MNRateUsPopup(string title, string message, string yes, string later, string no)
	{
		this.title = title;
		this.message = message;
		this.yes = yes;
		this.later = later;
		this.no = no;
	}

	public void SetAppleId(string id) { appleId = id; }
	public void SetAndroidAppUrl(string url) { androidAppUrl = url; }
	public void AddRateUsListener(Action a) { onRate += a; }
	public void AddRemindListener(Action a) { onRemind += a; }
	public void AddDeclineListener(Action a) { onDecline += a; }

	public void Show() { LastShown = this; }

	public void PressRate() { Press(onRate); }
	public void PressRemind() { Press(onRemind); }
	public void PressDecline() { Press(onDecline); }

	void Press(Action a)
	{
		LastShown = null;
		if (a != null) a();
	}
}
