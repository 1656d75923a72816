using UnityEngine;

/// <summary>
/// One-time coin reward for liking the game on Facebook or following it on Twitter. A reward,
/// once given, is kept in the prefs, so its teaser is never offered again.
/// </summary>
public static class SocialRewardManager
{
	const string facebookRewardPrefsKey = "social.facebookRewarded";
	const string twitterRewardPrefsKey = "social.twitterRewarded";

	public const int rewardCoins = 50;

	public static bool facebookReward { get { return PlayerPrefsX.GetBool(facebookRewardPrefsKey, false); } }

	public static bool twitterReward { get { return PlayerPrefsX.GetBool(twitterRewardPrefsKey, false); } }

	public static void FacebookClick()
	{
		Reward(facebookRewardPrefsKey);
	}

	public static void TwitterClick()
	{
		Reward(twitterRewardPrefsKey);
	}

	/// <summary>
	/// Pays the coins once and returns to the teasers, which removes the social card.
	/// </summary>
	static void Reward(string prefsKey)
	{
		if (PlayerPrefsX.GetBool(prefsKey, false))
		{
			return;
		}
		PlayerPrefsX.SetBool(prefsKey, true);
		CoinBank.Instance.AddCoins(rewardCoins);
		TeaserContainer.Instance.ReturnedToTeasers();
	}
}
