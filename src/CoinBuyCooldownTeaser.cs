using TMPro;

/// <summary>
/// Cooldown card shown while the coins don't reach a card: it shows the coins still missing.
/// </summary>
public class CoinBuyCooldownTeaser : Teaser
{
	public TextMeshProUGUI coinsText;

	void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		coinsText.text = CoinBank.Instance.remainingCoins + "<sprite=0>";
	}
}
