using System;
using UnityEngine;

/// <summary>
/// One character class: its looks and rules from Resources/CharacterClasses.json, and what the
/// player owns of it. The per-character arrays always hold four slots.
/// </summary>
[Serializable]
public class CharacterClassDataSet {

	public enum CharacterClassType { regular, skills, enviro, music }

	public int classId;
	public string className = "";
	public CharacterClassType type = CharacterClassType.regular;
	public Color cardColor = Color.white;
	public Color classColor = Color.white;
	public int NumOfCharacterInClass = 4;
	public string[] characterNames = new string[4];
	public string[] cardCharList = new string[4];
	public bool useNamesForClassname;

	// Superpower or perk text; "@value" stands for perkFactor.
	public string cardInfo = "";
	public int perkFactor;

	// Copies owned of each character, 0 = not owned.
	public int[] currentAvailability = new int[4];

	// Locked until a condition (an unlock module) lifts it; lockCondition is the text shown.
	public bool classCurrentlyLockedByCondition;
	public string lockCondition = "";
	public bool darkUntilUnlocked;

	// A character with a target above 0 needs its value to reach the target.
	public int[] individualConditionTargets = new int[4];
	public int[] currentIndividualConditionValues = new int[4];
	public bool forceIndividualInfo;

	// Not drawn in the card lottery.
	public bool notInRandom;
	public bool winnableViaCoinsPurchase = true;
	public bool canBeIAPurchased = true;
	public bool IAPPossibleIfLocked;
	public bool needsRedeeming;
	public int xpUnlockLevel;
	public bool claimedSetCompleteRewards;
	public bool skillMissionEnabled;
	public bool alwaysUseClassComment;
	// Index into MaterialProvider.specialWallDecals, -1 = the regular decals.
	public int specialCollectionWallDecals = -1;
}
