using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the mission slots, one per row under layoutHolder. Slots past maxUnlockedMissions hold
/// Mission_Locked; the others are filled first with the fixed missions in order, then drawn from
/// the pool. Once missionsPerDay missions are done in a day, a freed slot shows Mission_Timer
/// until the next day. Saved per slot under "missions.slotN.".
/// </summary>
public class MissionManager : MonoBehaviour
{
	public GameObject layoutHolder;
	public List<MissionBase> missionList;
	public int maxUnlockedMissions;
	public int missionSlots = 4;
	public int missionsPerDay = 6;

	public List<string> fixedMissions = new List<string> {
		"Mission_FIXED1_JumpWaves", "Mission_FIXED2_JumpWaves", "Mission_FIXED3_CatchCoins",
		"Mission_FIXED3_NewCharacter", "Mission_FIXED4_SurviveWaveMultijumpers" };

	public List<string> missionPool = new List<string> {
		"Mission_JumpWaves", "Mission_JumpWaves_oneRun", "Mission_CatchRegularProps",
		"Mission_CatchRegularProps_oneRun", "Mission_CatchSpecialProps", "Mission_CatchSpecialProps_oneRun",
		"Mission_CatchPassengers_SpecialClass", "Mission_SkillActions", "Mission_SkillActions_oneRun",
		"Mission_UnlockUniqueCharacters" };

	private List<MissionBase.MissionPanel> panels;
	private bool initialised = false;

	private const string fixedIndexKey = "missions.fixedIndex";
	private const string dayKey = "missions.day";
	private const string completedTodayKey = "missions.completedToday";
	private const string snowKey = "missions.snowCompleted";

	private static MissionManager _instance;
	public static MissionManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Missions completed while the weather was snowy, over all time.
	/// </summary>
	public int SnowMissionsCompleted {
		get { return PlayerPrefs.GetInt(snowKey, 0); }
	}

	void Update()
	{
		if (!initialised)
			return;
		for (int i = 0; i < missionList.Count; i++) {
			missionList[i].Update();
		}
	}

	/// <summary>
	/// Runs at the first use, from Control's Awake on: missions such as the one-run wave count read
	/// the run's Control when they are set up.
	/// </summary>
	void Init()
	{
		if (initialised)
			return;
		initialised = true;

		panels = new List<MissionBase.MissionPanel>();
		for (int i = 0; i < missionSlots; i++) {
			panels.Add(layoutHolder.transform.GetChild(i).GetComponent<MissionBase.MissionPanel>());
		}

		RefreshUnlockedMissions();
		CheckDay();

		missionList = new List<MissionBase>();
		for (int i = 0; i < missionSlots; i++) {
			missionList.Add(null);
			string type = PlayerPrefs.GetString(SlotKey(i), string.Empty);
			if (i >= maxUnlockedMissions || type == string.Empty || type == "Mission_Locked" || (type == "Mission_Timer" && !DayLimitReached()))
				NewMission(i);
			else
				SetMission(i, type, type == "Mission_Timer");
		}
		SaveMissions();
	}

	string SlotKey(int slot)
	{
		return "missions.slot" + slot + ".type";
	}

	void RefreshUnlockedMissions()
	{
		maxUnlockedMissions = 0;
		for (int i = 1; i <= missionSlots; i++) {
			if (XPLevelManager.Instance.FeatureUnlocked("missions" + i))
				maxUnlockedMissions = i;
		}
	}

	/// <summary>
	/// A new calendar day resets the count of missions done today.
	/// </summary>
	void CheckDay()
	{
		DateTime now = Epoch.DateTimeNow();
		int today = now.Year * 10000 + now.Month * 100 + now.Day;
		if (PlayerPrefs.GetInt(dayKey, 0) != today) {
			PlayerPrefs.SetInt(dayKey, today);
			PlayerPrefs.SetInt(completedTodayKey, 0);
		}
	}

	bool DayLimitReached()
	{
		return PlayerPrefs.GetInt(completedTodayKey, 0) >= missionsPerDay;
	}

	/// <summary>
	/// Puts a fresh mission into the slot: the next fixed mission, else a draw from the pool.
	/// </summary>
	void NewMission(int slot)
	{
		CheckDay();
		string type;
		int fixedIndex = PlayerPrefs.GetInt(fixedIndexKey, 0);
		if (slot >= maxUnlockedMissions) {
			type = "Mission_Locked";
		} else if (DayLimitReached()) {
			type = "Mission_Timer";
		} else if (fixedIndex < fixedMissions.Count) {
			type = fixedMissions[fixedIndex];
			PlayerPrefs.SetInt(fixedIndexKey, fixedIndex + 1);
		} else {
			type = DrawFromPool(slot);
		}
		SetMission(slot, type, true);
	}

	/// <summary>
	/// The pool holds each mission class whose conditions hold and that no other slot shows,
	/// saturationFactor times, so a higher factor is drawn more often. An empty pool leaves the
	/// slot waiting for the next day.
	/// </summary>
	string DrawFromPool(int slot)
	{
		List<string> pool = new List<string>();
		foreach (string type in missionPool) {
			bool inUse = false;
			for (int i = 0; i < missionList.Count; i++) {
				if (i != slot && missionList[i] != null && missionList[i].GetType().Name == type)
					inUse = true;
			}
			if (inUse)
				continue;
			MissionBase m = Activator.CreateInstance(Type.GetType(type)) as MissionBase;
			m.MissionPoolSettings();
			if (!m.Conditions())
				continue;
			for (int n = 0; n < m.saturationFactor; n++) {
				pool.Add(type);
			}
		}
		if (pool.Count == 0)
			return "Mission_Timer";
		return pool[UnityEngine.Random.Range(0, pool.Count)];
	}

	void SetMission(int slot, string type, bool fresh)
	{
		MissionBase m = Activator.CreateInstance(Type.GetType(type)) as MissionBase;
		m.saveSlotID = slot;
		m.lockedOrder = slot;
		m.panel = panels[slot];
		missionList[slot] = m;
		PlayerPrefs.SetString(SlotKey(slot), type);

		m.MissionPoolSettings();
		m.MissionSettings();
		m.StartMission();
		if (fresh) {
			m.SetUpMission();
			m.MissionSave();
		} else {
			m.LoadMission();
		}
	}

	/// <summary>
	/// Called when a run scene starts: one-run missions count from here.
	/// </summary>
	public void RoundRefresh()
	{
		Init();
		foreach (MissionBase m in missionList) {
			m.RoundRefresh();
		}
	}

	/// <summary>
	/// Opens slots whose level is reached and ends timers once a new day began.
	/// </summary>
	public void GameReady()
	{
		Init();
		RefreshUnlockedMissions();
		CheckDay();
		for (int i = 0; i < missionList.Count; i++) {
			if (i < maxUnlockedMissions && missionList[i] is Mission_Locked)
				NewMission(i);
			else if (missionList[i] is Mission_Timer && !DayLimitReached())
				NewMission(i);
		}
		SaveMissions();
	}

	/// <summary>
	/// Completed missions whose XP was paid make room for new ones.
	/// </summary>
	public void ClearRewardedMissions()
	{
		Init();
		for (int i = 0; i < missionList.Count; i++) {
			if (missionList[i].isComplete && missionList[i].rewarded)
				NewMission(i);
		}
		SaveMissions();
	}

	public void SaveMissions()
	{
		Init();
		for (int i = 0; i < missionList.Count; i++) {
			PlayerPrefs.SetString(SlotKey(i), missionList[i].GetType().Name);
			missionList[i].MissionSave();
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Orders the rows: completed first, then by the share still to go, timer and locked last.
	/// </summary>
	public void SortMissions()
	{
		Init();
		List<MissionBase> sorted = missionList.OrderBy(m => m.CompletionStatus()).ToList();
		for (int i = 0; i < sorted.Count; i++) {
			sorted[i].panel.transform.SetSiblingIndex(i);
		}
	}

	public bool CheckForCompletedMissions()
	{
		Init();
		foreach (MissionBase m in missionList) {
			if (m.isComplete)
				return true;
		}
		return false;
	}

	public void SkipMission(int slot)
	{
		Init();
		NewMission(slot);
		SaveMissions();
		SortMissions();
	}

	public void ShowMissions()
	{
		Init();
		foreach (MissionBase.MissionPanel p in panels) {
			p.gameObject.SetActive(true);
		}
		SortMissions();
	}

	public void MissionCompleted()
	{
		CheckDay();
		PlayerPrefs.SetInt(completedTodayKey, PlayerPrefs.GetInt(completedTodayKey, 0) + 1);
		if (EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.snowy)
			PlayerPrefs.SetInt(snowKey, SnowMissionsCompleted + 1);
	}

	/// <summary>
	/// Checks the missions once more, pays the XP of every completed mission not paid yet and
	/// returns the sum.
	/// </summary>
	public int RewardMissions()
	{
		Init();
		int xp = 0;
		for (int i = 0; i < missionList.Count; i++) {
			missionList[i].Update();
			MissionBase m = missionList[i];
			if (m.isComplete && !m.rewarded) {
				m.rewarded = true;
				xp += m.missionXP;
			}
		}
		SaveMissions();
		return xp;
	}
}
