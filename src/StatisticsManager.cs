using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Lifetime statistics of the player, kept in one record that is saved as JSON under one
/// PlayerPrefs key and read back when the game starts. The static counters are fed during play.
/// </summary>
public class StatisticsManager : MonoBehaviour {

	private static StatisticsManager _instance;
	public static StatisticsManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(StatisticsManager)) as StatisticsManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Entries of the per-prop (PoolHelper.Prop) and per-class (class id) counters.
	/// </summary>
	public const int SLOTS = 64;
	public const string statsKey = "stats.gameStats";

	[Serializable]
	public class Stats {
		public int highestWaveScore;
		public int highestWaveScoreGlitchfield;
		// Waves per player of the last run: all players' waves divided by the players.
		public int lastRunMiddled;
		public int totalWavesScored;
		public int totalGamesStarted;
		public int timesPlayed;
		public int totalSessions;
		public int totalCharactersForCoins;
		public int totalCoins;
		public int totalTicketInGame;
		public int continuesUsed;
		public int powerUpsUsed;
		public float totalTimePlayedSeconds;
		public int[] propsHit = new int[SLOTS];
		public int[] peopleHit = new int[SLOTS];
		public int[] peopleDeath = new int[SLOTS];
		public int[] classActions = new int[SLOTS];
	}

	public static Stats statsObject = new Stats();
	public static int perRunCoinsCollected;
	public static int totalGamesStartedThisSession;

	void Awake() {
		totalGamesStartedThisSession = 0;
		perRunCoinsCollected = 0;
		string saved = PlayerPrefs.GetString(statsKey, string.Empty);
		statsObject = saved == string.Empty ? new Stats() : JsonUtility.FromJson<Stats>(saved);
		Array.Resize(ref statsObject.propsHit, Math.Max(SLOTS, statsObject.propsHit == null ? 0 : statsObject.propsHit.Length));
		Array.Resize(ref statsObject.peopleHit, Math.Max(SLOTS, statsObject.peopleHit == null ? 0 : statsObject.peopleHit.Length));
		Array.Resize(ref statsObject.peopleDeath, Math.Max(SLOTS, statsObject.peopleDeath == null ? 0 : statsObject.peopleDeath.Length));
		Array.Resize(ref statsObject.classActions, Math.Max(SLOTS, statsObject.classActions == null ? 0 : statsObject.classActions.Length));
	}

	public static void WriteGameStats() {
		PlayerPrefs.SetString(statsKey, JsonUtility.ToJson(statsObject));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The game scene is ready: one more session.
	/// </summary>
	public void GameReady() {
		statsObject.totalSessions++;
		WriteGameStats();
	}

	public void StartGame() {
		statsObject.totalGamesStarted++;
		totalGamesStartedThisSession++;
		perRunCoinsCollected = 0;
		WriteGameStats();
	}

	/// <summary>
	/// End of a run (not of tutorial runs). Control sets the high scores right after this, so the
	/// stats are saved at the end of the frame.
	/// </summary>
	public void GameResult(int wavesBeaten, int realWavesJumped, int players, int totalWavesAllPlayers) {
		statsObject.timesPlayed++;
		statsObject.lastRunMiddled = totalWavesAllPlayers / Math.Max(1, players);
		statsObject.totalTimePlayedSeconds += Control.inGameTime;
		StartCoroutine(WriteAtEndOfFrame());
	}

	IEnumerator WriteAtEndOfFrame() {
		yield return new WaitForEndOfFrame();
		WriteGameStats();
	}

	public static void NextWave() {
		statsObject.totalWavesScored++;
	}

	public static void UseContinue() {
		statsObject.continuesUsed++;
	}

	public static void CollectCoins(int amount, int playerNumber) {
		perRunCoinsCollected += amount;
		statsObject.totalCoins += amount;
	}

	public static void CollectTicket(int amount, int playerNumber) {
		statsObject.totalTicketInGame += amount;
	}

	public static void PropsHit(PoolHelper.Prop prop) {
		statsObject.propsHit[(int)prop]++;
	}

	public static void PeopleHit(int[] avt) {
		statsObject.peopleHit[avt[0]]++;
	}

	public static void PeopleDeath(int[] avt) {
		statsObject.peopleDeath[avt[0]]++;
	}

	void OnApplicationQuit() {
		WriteGameStats();
	}
}
