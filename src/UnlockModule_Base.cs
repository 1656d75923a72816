using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A condition that unlocks characters of one class. UnlockModuleManager creates the modules and
/// calls their hooks on game start, wave done, game end and XP redeem. A plain module of this
/// class handles a class that is redeemed at its XP level.
/// </summary>
public class UnlockModule_Base
{
	public int classNum;
	public int currentCharacter;
	public int[] unlockCharacter = new int[2];
	public ObscuredInt[] unlockCharacterObscured = new ObscuredInt[2];
	// The class's own arrays, so progress shows on its cards.
	public int[] currentValues;
	public int[] individualTargets;

	public UnlockModule_Base()
	{
	}

	public void Init(int classId)
	{
		classNum = classId;
		currentValues = CharacterClassData.characterClasses[classId].currentIndividualConditionValues;
		individualTargets = CharacterClassData.characterClasses[classId].individualConditionTargets;
	}

	public virtual void PostInit()
	{
	}

	public virtual void GameStarted()
	{
	}

	public virtual void WaveDone()
	{
	}

	public virtual void GameEnded()
	{
	}

	/// <summary>
	/// Redeeming the class's XP level gives one random character of it and shows it.
	/// </summary>
	public virtual void Redeem(int xpLevel)
	{
		CharacterClassDataSet set = CharacterClassData.characterClasses[classNum];
		if (!set.needsRedeeming || set.xpUnlockLevel != xpLevel || XPLevelManager.XPLevel < xpLevel)
			return;

		SetCharacter(Random.Range(0, set.NumOfCharacterInClass));
		unlockCharacterObscured = new ObscuredInt[] { classNum, currentCharacter };
		CharacterBank.Instance.UnlockCharacter(unlockCharacterObscured);
		CharacterBank.ACHIEVEMENTUNLOCK = unlockCharacterObscured;
		UnlockModuleManager.Instance.RemoveUnlockModule(this);
		ScenesManager.Instance.ToAwardReveal();
	}

	public void SetCharacter(int character)
	{
		currentCharacter = character;
		unlockCharacter[0] = classNum;
		unlockCharacter[1] = character;
	}

	public bool CharacterUnlocked()
	{
		return CharacterClassData.characterClasses[classNum].currentAvailability[currentCharacter] > 0;
	}

	public void SyncConditions(int value)
	{
		currentValues[currentCharacter] = value;
	}

	/// <summary>
	/// Gives the current character, keeps the achievement earned (prefs "achievements.ID") and
	/// shows the unlock.
	/// </summary>
	public void UnlockAndAchievement(string achievementID)
	{
		unlockCharacterObscured = new ObscuredInt[] { classNum, currentCharacter };
		CharacterBank.ACHIEVEMENTUNLOCK = unlockCharacterObscured;
		CharacterBank.Instance.UnlockCharacter(unlockCharacterObscured);
		PlayerPrefs.SetInt("achievements." + achievementID, 1);
		if (!Persistence.JUMPPADS)
			GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.characterUnlocked, 1f, true);
	}
}
