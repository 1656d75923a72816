/*
 * Loads the class definitions from a JSON resource into the static characterClasses list, restores
 * ownership from a PlayerPrefs JSON string, and keeps the derived owned lists and totals. Awake
 * must run LoadClasses, then LoadOwned, then CountClassAvatars, because LoadOwned writes into the
 * sets LoadClasses creates and the count reads what LoadOwned restored. Each class's
 * currentAvailability array is shared by reference with AvailableAvatars and the save object, so
 * increments made elsewhere show up there at once, but totals and lists only change after
 * CountClassAvatars. Mutators follow each change with SaveOwned.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The character classes (Resources/CharacterClasses.json, list position = class id) and the
/// characters the player owns, saved under one PlayerPrefs key. A new player owns characters 0
/// and 1 of class 0: the onboarding of a first start is played by two of them.
/// </summary>
public class CharacterClassData : MonoBehaviour {

	private static CharacterClassData _instance;
	public static CharacterClassData Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CharacterClassData)) as CharacterClassData;
			}
			return _instance;
		}
	}

	public const string ownedKey = "characters.owned";

	/// <summary>
	/// Static and read directly by other components; the index always equals classId.
	/// </summary>
	public static List<CharacterClassDataSet> characterClasses = new List<CharacterClassDataSet>();

	// [class][character] copies owned; the same arrays as each class's currentAvailability.
	public int[][] AvailableAvatars = new int[0][];
	// Every owned {class, character}, and those owned more than once.
	public List<int[]> AllUserAvatars = new List<int[]>();
	public List<ObscuredInt[]> AvailableDuplicates = new List<ObscuredInt[]>();
	// All copies, distinct characters, and characters there are.
	public int totalCharacters;
	public int totalUniqueCharacters;
	public int totalPossibleCharacters;
	// Owning any card of this class doubles coins.
	public int coinDoublerClass;

	[Serializable]
	public class OwnedClass {
		public int[] owned;
		public int[] values;
		public bool locked;
		public bool claimed;
	}

	[Serializable]
	public class OwnedSave {
		public OwnedClass[] classes;
	}

	void Awake() {
		LoadClasses();
		LoadOwned();
		CountClassAvatars();
	}

	void LoadClasses() {
		// Replaced rather than appended to, so a second Awake cannot duplicate classes or shift
		// ids.
		characterClasses = new List<CharacterClassDataSet>();
		using JsonDocument doc = JsonDocument.Parse(Resources.Load<TextAsset>("CharacterClasses").text);
		JsonElement root = doc.RootElement;
		coinDoublerClass = root.GetProperty("coinDoublerClass").GetInt32();
		foreach(JsonElement e in root.GetProperty("classes").EnumerateArray())
		{
			CharacterClassDataSet set = new CharacterClassDataSet();
			// Taken before Add, so the first class gets id 0.
			set.classId = characterClasses.Count;
			set.className = Text(e, "name", "");
			// Enum.Parse is case-sensitive and throws for any name that is not a
			// CharacterClassType value; a missing "type" means regular.
			set.type = (CharacterClassDataSet.CharacterClassType)Enum.Parse(typeof(CharacterClassDataSet.CharacterClassType), Text(e, "type", "regular"));
			// Hex digits without '#'; for example "FF8000" gives (1, 128/255 ≈ 0.502, 0, 1).
			set.cardColor = Hex(Text(e, "color", "FFFFFF"));
			set.classColor = set.cardColor;
			JsonElement list;
			// Without "chars" the count is 4 and list keeps an Undefined ValueKind, so the loop
			// names the slots "#1" to "#4". With three names, slots 0–2 get them and slot 3
			// becomes "#4".
			set.NumOfCharacterInClass = e.TryGetProperty("chars", out list) ? list.GetArrayLength() : 4;
			for(int c = 0; c < 4; c++)
			{
				set.cardCharList[c] = c < set.NumOfCharacterInClass && list.ValueKind == JsonValueKind.Array ? list[c].GetString() : "#" + (c + 1);
				set.characterNames[c] = set.cardCharList[c];
				// When present, "targets" is indexed for all four slots, so it needs four entries.
				if(e.TryGetProperty("targets", out JsonElement t)) set.individualConditionTargets[c] = t[c].GetInt32();
			}
			set.useNamesForClassname = Flag(e, "useNames", false);
			set.cardInfo = Text(e, "info", "");
			set.perkFactor = e.TryGetProperty("perk", out JsonElement p) ? p.GetInt32() : 0;
			set.classCurrentlyLockedByCondition = Flag(e, "locked", false);
			set.darkUntilUnlocked = Flag(e, "dark", false);
			set.notInRandom = Flag(e, "notInRandom", false);
			// Coin and store purchase are allowed unless the JSON turns them off.
			set.winnableViaCoinsPurchase = Flag(e, "coins", true);
			set.canBeIAPurchased = Flag(e, "iap", true);
			set.IAPPossibleIfLocked = Flag(e, "iapIfLocked", false);
			set.skillMissionEnabled = set.type == CharacterClassDataSet.CharacterClassType.skills;
			// The mere presence of "redeemLevel" marks the class as needing a redeem.
			if(e.TryGetProperty("redeemLevel", out JsonElement r))
			{
				set.needsRedeeming = true;
				set.xpUnlockLevel = r.GetInt32();
			}
			characterClasses.Add(set);
		}
	}

	static string Text(JsonElement e, string key, string fallback) {
		return e.TryGetProperty(key, out JsonElement v) ? v.GetString() : fallback;
	}

	static bool Flag(JsonElement e, string key, bool fallback) {
		return e.TryGetProperty(key, out JsonElement v) ? v.GetBoolean() : fallback;
	}

	static Color Hex(string rgb) {
		// Convert.ToInt32 with base 16 throws a FormatException on non-hex text.
		int v = Convert.ToInt32(rgb, 16);
		return new Color(((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f, 1f);
	}

	void LoadOwned() {
		string saved = PlayerPrefs.GetString(ownedKey, string.Empty);
		// A missing or empty key means a new player.
		if(saved == string.Empty)
		{
			// This starting grant is only written to PlayerPrefs at the next SaveOwned.
			characterClasses[0].currentAvailability[0] = 1;
			characterClasses[0].currentAvailability[1] = 1;
			return;
		}
		OwnedClass[] owned = JsonUtility.FromJson<OwnedSave>(saved).classes;
		// A save with fewer classes leaves the newer ones at their JSON defaults, and extra saved
		// entries are ignored.
		for(int i = 0; i < owned.Length && i < characterClasses.Count; i++)
		{
			// Copies four values, so each saved array must hold at least four.
			Array.Copy(owned[i].owned, characterClasses[i].currentAvailability, 4);
			Array.Copy(owned[i].values, characterClasses[i].currentIndividualConditionValues, 4);
			// The saved lock state overrides the "locked" flag read from the JSON.
			characterClasses[i].classCurrentlyLockedByCondition = owned[i].locked;
			characterClasses[i].claimedSetCompleteRewards = owned[i].claimed;
		}
	}

	public void SaveOwned() {
		OwnedSave save = new OwnedSave();
		save.classes = new OwnedClass[characterClasses.Count];
		for(int i = 0; i < characterClasses.Count; i++)
		{
			save.classes[i] = new OwnedClass();
			// The live arrays are referenced, not copied; ToJson serialises them right away.
			save.classes[i].owned = characterClasses[i].currentAvailability;
			save.classes[i].values = characterClasses[i].currentIndividualConditionValues;
			save.classes[i].locked = characterClasses[i].classCurrentlyLockedByCondition;
			save.classes[i].claimed = characterClasses[i].claimedSetCompleteRewards;
		}
		PlayerPrefs.SetString(ownedKey, JsonUtility.ToJson(save));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Rebuilds the owned lists and totals from the classes' availability.
	/// </summary>
	public void CountClassAvatars() {
		// Rebuilt from scratch on each call, so entries for characters no longer owned disappear.
		AvailableAvatars = new int[characterClasses.Count][];
		AllUserAvatars = new List<int[]>();
		AvailableDuplicates = new List<ObscuredInt[]>();
		totalCharacters = 0;
		totalPossibleCharacters = 0;
		for(int c = 0; c < characterClasses.Count; c++)
		{
			CharacterClassDataSet set = characterClasses[c];
			AvailableAvatars[c] = set.currentAvailability;
			totalPossibleCharacters += set.NumOfCharacterInClass;
			for(int ch = 0; ch < set.NumOfCharacterInClass; ch++)
			{
				int copies = set.currentAvailability[ch];
				// Only the first NumOfCharacterInClass slots count. Copies {2, 1, 0, 0} add 3 to
				// totalCharacters, two entries to AllUserAvatars and one to AvailableDuplicates.
				if(copies <= 0) continue;
				totalCharacters += copies;
				AllUserAvatars.Add(new int[] { c, ch });
				if(copies > 1) AvailableDuplicates.Add(new ObscuredInt[] { c, ch });
			}
		}
		totalUniqueCharacters = AllUserAvatars.Count;
	}

	/// <summary>
	/// Distinct characters owned in the class (0 to 4).
	/// </summary>
	public int ReturnClassCount(int classId) {
		int count = 0;
		CharacterClassDataSet set = characterClasses[classId];
		for(int ch = 0; ch < set.NumOfCharacterInClass; ch++)
		{
			if(set.currentAvailability[ch] > 0) count++;
		}
		return count;
	}

	public bool FullClassUnlocked(int classId) {
		// This returns true only when every character slot of the class is owned at least once.
		return ReturnClassCount(classId) >= characterClasses[classId].NumOfCharacterInClass;
	}

	public bool CheckIndividualTargetCondition(int[] avt) {
		return CheckIndividualTargetCondition(avt, characterClasses[avt[0]]);
	}

	/// <summary>
	/// True when the character has no individual target or its value has reached it.
	/// </summary>
	public bool CheckIndividualTargetCondition(int[] avt, CharacterClassDataSet set) {
		// A target of 0 or below means none. With target 5 and value 3 the result is false.
		int target = set.individualConditionTargets[avt[1]];
		return target <= 0 || set.currentIndividualConditionValues[avt[1]] >= target;
	}

	/// <summary>
	/// True when no character of the class waits on an individual target, so the whole set can be
	/// bought.
	/// </summary>
	public bool CheckClassCompleteIndividualSettings(int classId) {
		for(int ch = 0; ch < characterClasses[classId].NumOfCharacterInClass; ch++)
		{
			if(!CheckIndividualTargetCondition(new int[] { classId, ch })) return false;
		}
		return true;
	}

	public void ConditionUnlockClass(int classId) {
		// Lifts only the lock; no card is granted and the owned lists are not recounted.
		characterClasses[classId].classCurrentlyLockedByCondition = false;
		SaveOwned();
	}

	public void OverrideColor(int classIndex, Color color) {
		characterClasses[classIndex].cardColor = color;
	}

	public void OverrideClassColor(int classIndex, Color color) {
		characterClasses[classIndex].classColor = color;
	}

	/// <summary>
	/// Cheat: one more copy of the character.
	/// </summary>
	public void DebugUnlock(int[] avt) {
		// Unlike CharacterBank.UnlockCharacter, this neither lifts the condition lock nor marks
		// the class as new this session.
		characterClasses[avt[0]].currentAvailability[avt[1]]++;
		CountClassAvatars();
		SaveOwned();
	}

	/// <summary>
	/// Cheat: the character is no longer owned.
	/// </summary>
	public void RemoveCharacter(ObscuredInt[] avt) {
		// Sets the count to 0 however many copies were owned.
		characterClasses[avt[0]].currentAvailability[avt[1]] = 0;
		CountClassAvatars();
		SaveOwned();
	}

	void OnApplicationQuit() {
		SaveOwned();
	}
}
