using UnityEngine;

/// <summary>
/// Keeps the player count (1, 2, 4 or 8) per game mode and each slot's last character, both saved
/// in PlayerPrefs, and keeps the count within the characters the user owns.
/// </summary>
public class PlayersManager : MonoBehaviour {

	public static bool respawnNeeded = false;
	public static int LASTELECTEDPLAYERNUMBER = 0;
	public static bool useNewPlayerOnStart = false;

	private static PlayersManager _instance;
	public static PlayersManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(PlayersManager)) as PlayersManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The count last used in the current mode, else the last selected one, else one player.
	/// </summary>
	public void InitialPlayerSettings() {
		Control.PLAYERS = PlayerPrefs.GetInt("players." + GameRoundsManager.scoreMode, LASTELECTEDPLAYERNUMBER > 0 ? LASTELECTEDPLAYERNUMBER : 1);
		LimitPlayers();
	}

	/// <summary>
	/// Doubles the count; past 8, or past the owned characters, it starts again at the mode's
	/// minimum.
	/// </summary>
	public void ControlTogglePlayers() {
		int next = Control.PLAYERS * 2;
		if(next > 8 || next > OwnedCharacters())
			next = Control.Instance.gameMode != null ? Control.Instance.gameMode.minPlayers : 1;
		Control.PLAYERS = next;
		LimitPlayers();
	}

	int OwnedCharacters() {
		return CharacterClassData.Instance.AllUserAvatars.Count;
	}

	/// <summary>
	/// Every player needs a character of their own, so the count is halved until it fits.
	/// </summary>
	public void LimitPlayers() {
		if(Control.PLAYERS < 1) Control.PLAYERS = 1;
		while(Control.PLAYERS > 1 && (Control.PLAYERS > OwnedCharacters() || Control.PLAYERS > 8 || (Control.PLAYERS & (Control.PLAYERS - 1)) != 0))
			Control.PLAYERS /= 2;
	}

	/// <summary>
	/// Remembers the count for this mode, so switching back to it restores it.
	/// </summary>
	public void SetPlayersMode(GameRoundsManager.ScoreType mode) {
		PlayerPrefs.SetInt("players." + mode, Control.PLAYERS);
	}

	/// <summary>
	/// A run keeps the lineup it started with for the next session.
	/// </summary>
	public void StartGame() {
		LASTELECTEDPLAYERNUMBER = Control.PLAYERS;
		SetPlayersMode(GameRoundsManager.scoreMode);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// {-1,-1} marks a slot without a last character, so the crew gives it a random one.
	/// </summary>
	public int[] GetMyLastCharacter(int slot) {
		return new int[] { PlayerPrefs.GetInt("player" + slot + ".class", -1), PlayerPrefs.GetInt("player" + slot + ".character", -1) };
	}

	public void SetLastCharacter(int[] chara, int slot) {
		PlayerPrefs.SetInt("player" + slot + ".class", chara[0]);
		PlayerPrefs.SetInt("player" + slot + ".character", chara[1]);
	}

	public void DeleteLastCharacters() {
		for(int i = 0; i < 8; i++) SetLastCharacter(new int[] { -1, -1 }, i);
	}

	/// <summary>
	/// True when a playing slot's last character is no longer owned, or two slots share one.
	/// </summary>
	public bool CheckForReshuffle() {
		for(int i = 0; i < Control.PLAYERS; i++) {
			int[] c = GetMyLastCharacter(i);
			if(CharacterClassData.Instance.AllUserAvatars.FindIndex(a => a[0] == c[0] && a[1] == c[1]) == -1) return true;
			for(int j = 0; j < i; j++) {
				int[] o = GetMyLastCharacter(j);
				if(o[0] == c[0] && o[1] == c[1]) return true;
			}
		}
		return false;
	}
}
