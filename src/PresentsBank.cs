using UnityEngine;

/// <summary>
/// The reward for a completed card set: once every character of a class is owned, one
/// set-complete coinchinko drop can be claimed for it, once.
/// </summary>
public class PresentsBank : MonoBehaviour {

	private static PresentsBank _instance;
	public static PresentsBank Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(PresentsBank)) as PresentsBank;
			}
			return _instance;
		}
	}

	public bool FullClassUnlocked(int classId) {
		return CharacterClassData.Instance.FullClassUnlocked(classId);
	}

	public bool ClassCompleteRewardAvailable(int classId) {
		return FullClassUnlocked(classId) && !CharacterClassData.characterClasses[classId].claimedSetCompleteRewards;
	}

	/// <summary>
	/// Claims the reward of the class of the last card unlocked (the reveal screens).
	/// </summary>
	public void ClaimPresent() {
		ClaimPresent(CharacterClassData.characterClasses[CharacterBank.Instance.lastCard[0]]);
	}

	public void ClaimPresent(CharacterClassDataSet set) {
		if(!ClassCompleteRewardAvailable(set.classId)) return;
		set.claimedSetCompleteRewards = true;
		CharacterClassData.Instance.SaveOwned();
		// The reward is a free coinchinko drop: one drop given, then played.
		CoinBank.Instance.RewardXPUpCoinchinkoDrop();
	}
}
