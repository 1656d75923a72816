using TMPro;

/// <summary>
/// Cooldown card shown while the tickets don't reach a coinchinko drop: it shows the tickets still
/// missing.
/// </summary>
public class TicketsNeededCooldownTeaser : Teaser
{
	public TextMeshProUGUI ticketsText;

	void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		int missing = GameSettings.COINSBANK_COINCHINKOTICKETSREQUIRED - CoinBank.COINCHINKOTICKETS;
		if (missing < 0)
		{
			missing = 0;
		}
		ticketsText.text = missing + "<sprite=3>";
	}
}
