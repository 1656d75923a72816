/*
 * Holds static round state that any code can read: per-player and per-team score arrays, flags for
 * resetting scores and for automatic restarts, the current score mode and the last round's end
 * status. Instance finds the component lazily in the scene and caches it. Awake puts the mode back
 * to highscoreRun, clears both restart flags and sets WAVESBEATENLASTRUN to -1.
 */
using UnityEngine;


using PathologicalGames;

public class GameRoundsManager : MonoBehaviour {

	private static GameRoundsManager _instance;
	
	/// <summary>
	/// Eight player slots and two team slots; indexes outside those ranges throw.
	/// </summary>
	public static int[] PLAYERSCORE=new int[8];
	public static int[] TEAMSCORE=new int[2];


	public static bool RESETSCORES=false;
	public static bool INSTANTRESTART=false;
	public static bool RESTARTOVERRIDE=false;


	public static GameRoundsManager Instance {
		
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GameRoundsManager)) as GameRoundsManager;
			}
			return(_instance);
		}
	}
	
	public enum ScoreType {
		highscoreRun,wavesCupTeam,coinCupTeam,peopleSnatchTeam,wavesCupSingle,cupSingle,basketball,wavesCupTeamFaith,wavesCupTeamSpeedUp
	};

	public enum StatusType {
		none,roundOver,gameOver,canceled
	};

	public static int WAVESBEATENLASTRUN;
	
	public static ScoreType scoreMode=ScoreType.highscoreRun;

	public static StatusType roundEndStatus;
	
	void Awake() {
		
		WAVESBEATENLASTRUN=-1;
		
		GameRoundsManager.scoreMode=ScoreType.highscoreRun;
		INSTANTRESTART=false;
		RESTARTOVERRIDE=false;
	}

	public void CancelAutoRestart() {

		// Only INSTANTRESTART is cleared; RESTARTOVERRIDE keeps its value.
		INSTANTRESTART=false;

	}
}
