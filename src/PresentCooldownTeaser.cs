using TMPro;

/// <summary>
/// Cooldown card shown while no present is ready: it shows the wait until the next one.
/// </summary>
public class PresentCooldownTeaser : Teaser
{
	public TextMeshProUGUI timerText;

	void OnEnable()
	{
		Refresh();
	}

	void Update()
	{
		Refresh();
	}

	public void Refresh()
	{
		timerText.text = PresentManager.RemainingWaitNextPresent();
	}
}
