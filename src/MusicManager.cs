using UnityEngine;

/// <summary>
/// The game music: it plays while music is on in the options, its pitch follows the waves
/// (Control.MusicPitching), and each owned music class adds a song to the base song. There is no
/// audio output here; playing, pitch and currentSong are what would sound.
/// </summary>
public class MusicManager : MonoBehaviour {

	public bool playing = false;
	public float pitch = 1f;
	public int songCount = 1;
	public int currentSong = 0;

	private static MusicManager _instance;
	public static MusicManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(MusicManager)) as MusicManager;
			}
			return _instance;
		}
	}

	public void GameReady() {
		pitch = 1f;
		songCount = CountSongs();
		playing = OptionsManager.musicEnabled;
	}

	public void SetPitch(float newPitch) {
		pitch = newPitch;
	}

	public void ToggleMusic() {
		OptionsManager.musicEnabled = !OptionsManager.musicEnabled;
		playing = OptionsManager.musicEnabled;
	}

	/// <summary>
	/// After a card reveal: a new music class switches to its new song.
	/// </summary>
	public void NewSongAddedCheck() {
		int songs = CountSongs();
		if(songs > songCount) currentSong = songs - 1;
		songCount = songs;
	}

	int CountSongs() {
		int songs = 1;
		foreach(CharacterClassDataSet set in CharacterClassData.characterClasses)
			if(set.type == CharacterClassDataSet.CharacterClassType.music && CharacterClassData.Instance.ReturnClassCount(set.classId) > 0) songs++;
		return songs;
	}
}
