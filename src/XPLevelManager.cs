using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's XP level. A run earns XP per source (xpTypes) plus the XP of its completed
/// missions; levels unlock the features of unlockOrder, where a feature's index is the level
/// that unlocks it.
/// </summary>
public class XPLevelManager : MonoBehaviour
{
	public static ObscuredInt XPLevel = 1;
	public static ObscuredInt XPPoints = 0;

	public List<string> unlockOrder = new List<string> {
		"missions1", "missions2", "wavesCupSingle", "missions3", "powerUps", "cupSingle", "multiplierCart",
		"missions4", "coinCupTeam", "stopCart", "uniqueCards1", "peopleSnatchTeam", "multiMultipliers",
		"basketball", "coinchinkoCharacters", "wavesCupTeamSpeedUp", "bumperBombs", "uniqueCards2",
		"wavesCupTeam", "wavesCupTeamFaith" };

	/// <summary>
	/// The feature each game mode needs; a key missing from unlockOrder is always unlocked.
	/// </summary>
	public Dictionary<GameRoundsManager.ScoreType, string> gameModeXPRequired = new Dictionary<GameRoundsManager.ScoreType, string> {
		{ GameRoundsManager.ScoreType.highscoreRun, "highscoreRun" },
		{ GameRoundsManager.ScoreType.wavesCupTeam, "wavesCupTeam" },
		{ GameRoundsManager.ScoreType.coinCupTeam, "coinCupTeam" },
		{ GameRoundsManager.ScoreType.peopleSnatchTeam, "peopleSnatchTeam" },
		{ GameRoundsManager.ScoreType.wavesCupSingle, "wavesCupSingle" },
		{ GameRoundsManager.ScoreType.cupSingle, "cupSingle" },
		{ GameRoundsManager.ScoreType.basketball, "basketball" },
		{ GameRoundsManager.ScoreType.wavesCupTeamFaith, "wavesCupTeamFaith" },
		{ GameRoundsManager.ScoreType.wavesCupTeamSpeedUp, "wavesCupTeamSpeedUp" } };

	// XP sources of a run: waves beaten, coins, passengers and skill actions
	public List<string> xpTypes = new List<string> { "xp_waves", "xp_coins", "xp_passengers", "xp_skills" };
	public List<int> xpPerPoint = new List<int> { 5, 1, 2, 1 };

	public int baseLevelReq = 100;
	public int levelReqStep = 50;

	private int[] points = new int[4];
	private int peopleAtStart;
	private int skillsAtStart;
	private bool runPaid = false;
	private int runXP;
	private int xpBefore;
	private int levelBefore;

	private const string levelKey = "xp.level";
	private const string pointsKey = "xp.points";

	private static XPLevelManager _instance;
	public static XPLevelManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(XPLevelManager)) as XPLevelManager;
			}
			return _instance;
		}
	}

	void Awake()
	{
		XPLevel = PlayerPrefs.GetInt(levelKey, 1);
		XPPoints = PlayerPrefs.GetInt(pointsKey, 0);
	}

	/// <summary>
	/// XP needed to go from this level to the next.
	/// </summary>
	public int GetLevelReq(int level)
	{
		return baseLevelReq + (level - 1) * levelReqStep;
	}

	public bool FeatureUnlocked(string feature)
	{
		return unlockOrder.IndexOf(feature) <= XPLevel;
	}

	public int GetPointsLength()
	{
		return xpTypes.Count;
	}

	public int GetPoints(int i)
	{
		return points[i];
	}

	public int GetXP(int i)
	{
		return points[i] * xpPerPoint[i];
	}

	public void GameReady()
	{
		CoinBank.Instance.CheckXPPercentage();
	}

	public void StartGame()
	{
		runPaid = false;
		points = new int[xpTypes.Count];
		peopleAtStart = PeopleHit();
		skillsAtStart = SkillActions();
	}

	int PeopleHit()
	{
		int sum = 0;
		foreach (int v in StatisticsManager.statsObject.peopleHit) sum += v;
		return sum;
	}

	int SkillActions()
	{
		int sum = 0;
		foreach (int v in StatisticsManager.statsObject.classActions) sum += v;
		return sum;
	}

	/// <summary>
	/// Counts the run's XP, pays it once and hands the run to the level-up sequence.
	/// </summary>
	public void RunOver()
	{
		if (!runPaid) {
			runPaid = true;
			points[0] = Control.Instance.wavesBeaten;
			points[1] = StatisticsManager.perRunCoinsCollected;
			points[2] = PeopleHit() - peopleAtStart;
			points[3] = SkillActions() - skillsAtStart;

			runXP = MissionManager.Instance.RewardMissions();
			for (int i = 0; i < points.Length; i++) {
				runXP += GetXP(i);
			}
			xpBefore = XPPoints;
			levelBefore = XPLevel;
			AddXP(runXP);
		}
		GUILevelUpSequence.Instance.RunOver(runXP, xpBefore, levelBefore);
	}

	/// <summary>
	/// Pays missions completed outside a run (for example by a character bought on a reveal
	/// screen).
	/// </summary>
	public void OutOfGameLevelUpCheck()
	{
		if (MissionManager.Instance == null)
			return;
		AddXP(MissionManager.Instance.RewardMissions());
	}

	void AddXP(int xp)
	{
		int level = XPLevel;
		int total = XPPoints + xp;
		while (total >= GetLevelReq(level)) {
			total -= GetLevelReq(level);
			level++;
		}
		bool levelUp = level != XPLevel;
		XPLevel = level;
		XPPoints = total;
		PlayerPrefs.SetInt(levelKey, level);
		PlayerPrefs.SetInt(pointsKey, total);
		PlayerPrefs.Save();
		if (levelUp)
			CoinBank.Instance.CheckXPPercentage();
	}
}
