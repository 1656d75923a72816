using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Hands out characters: single cards, whole card sets, restored set purchases and the lottery
/// picks of the reveal screens. The owned characters live in CharacterClassData.
/// </summary>
public class CharacterBank : MonoBehaviour {

	private static CharacterBank _instance;
	public static CharacterBank Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CharacterBank)) as CharacterBank;
			}
			return _instance;
		}
	}

	public enum bpurchaseSourceLocation { none, gameover }

	/// <summary>
	/// {class, character} of the card the "awarded" reveal shows next.
	/// </summary>
	public static ObscuredInt[] ACHIEVEMENTUNLOCK = new ObscuredInt[2];

	// Where the running card purchase was started.
	public bpurchaseSourceLocation currentPurchaseSourceLocation = bpurchaseSourceLocation.none;
	// Classes whose first card came this session (the "new" ribbon).
	public List<int> newClassesThisSession = new List<int>();
	// {class, character} of the last card unlocked.
	public int[] lastCard = new int[2];
	private int lastBoughtCardset = -1;

	public void UnlockCharacter(ObscuredInt[] avt) {
		UnlockCharacter(avt, false);
	}

	/// <summary>
	/// One more copy of the character. With force the class's condition lock is lifted as well
	/// (bought or awarded cards).
	/// </summary>
	public void UnlockCharacter(ObscuredInt[] avt, bool force) {
		int c = avt[0];
		if(CharacterClassData.Instance.ReturnClassCount(c) == 0) AddToNewClassesThisSession(c);
		if(force) CharacterClassData.characterClasses[c].classCurrentlyLockedByCondition = false;
		CharacterClassData.characterClasses[c].currentAvailability[avt[1]]++;
		lastCard = new int[] { c, avt[1] };
		CharacterClassData.Instance.CountClassAvatars();
		CharacterClassData.Instance.SaveOwned();
		OverlayOptionsManager.CharacterUnlocked();
	}

	/// <summary>
	/// A bought card set: one more copy of every character of the class.
	/// </summary>
	public void UnlockCardSet(int classId) {
		CharacterClassDataSet set = CharacterClassData.characterClasses[classId];
		if(CharacterClassData.Instance.ReturnClassCount(classId) == 0) AddToNewClassesThisSession(classId);
		for(int ch = 0; ch < set.NumOfCharacterInClass; ch++)
		{
			set.currentAvailability[ch]++;
		}
		lastBoughtCardset = classId;
		lastCard = new int[] { classId, set.NumOfCharacterInClass - 1 };
		CharacterClassData.Instance.CountClassAvatars();
		CharacterClassData.Instance.SaveOwned();
	}

	/// <summary>
	/// A set bought before (restored, or reported as already owned): every character of the class
	/// is owned at least once, nothing more.
	/// </summary>
	public void DoublePurchase(int cardpackClass) {
		CharacterClassDataSet set = CharacterClassData.characterClasses[cardpackClass];
		for(int ch = 0; ch < set.NumOfCharacterInClass; ch++)
		{
			if(set.currentAvailability[ch] <= 0) set.currentAvailability[ch] = 1;
		}
		CharacterClassData.Instance.CountClassAvatars();
		CharacterClassData.Instance.SaveOwned();
	}

	public int GetLastBoughtCardset() {
		return lastBoughtCardset;
	}

	public void AddToNewClassesThisSession(int classNum) {
		if(!newClassesThisSession.Contains(classNum)) newClassesThisSession.Add(classNum);
	}

	/// <summary>
	/// Classes in the card lottery: not kept out of it, not locked by a condition, not waiting on
	/// an XP redeem.
	/// </summary>
	List<int[]> LotteryCharacters(bool unownedOnly) {
		List<int[]> found = new List<int[]>();
		foreach(CharacterClassDataSet set in CharacterClassData.characterClasses)
		{
			if(set.notInRandom || set.classCurrentlyLockedByCondition || set.needsRedeeming) continue;
			for(int ch = 0; ch < set.NumOfCharacterInClass; ch++)
			{
				if(!unownedOnly || set.currentAvailability[ch] <= 0) found.Add(new int[] { set.classId, ch });
			}
		}
		return found;
	}

	/// <summary>
	/// Draws a lottery character the player does not own yet (any one once all are owned). The
	/// caller unlocks the one taken.
	/// </summary>
	public int[] SelectNoDupeCharacter() {
		List<int[]> found = LotteryCharacters(true);
		return found.Count > 0 ? found[Random.Range(0, found.Count)] : SelectCoinPurchaseCharacter();
	}

	/// <summary>
	/// Draws any lottery character, owned or not; the caller unlocks the one taken.
	/// </summary>
	public int[] SelectCoinPurchaseCharacter() {
		List<int[]> found = LotteryCharacters(false);
		return found[Random.Range(0, found.Count)];
	}
}
