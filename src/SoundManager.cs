using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sound effects by name, each after an optional delay (the step sequencer passes
/// the time to the next beat) and at a pitch. Nothing sounds while sound is off in the options or
/// while an ad mutes it; there is no audio output here, so a sound played is recorded in
/// lastPlayed, lastPitch and soundsPlayed.
/// </summary>
public class SoundManager : MonoBehaviour {

	class Pending {
		public string sfx;
		public float time;
		public float pitch;
	}

	public bool tempMuted = false;
	public string lastPlayed = string.Empty;
	public float lastPitch = 1f;
	public int soundsPlayed = 0;

	private List<Pending> pending = new List<Pending>();

	private static SoundManager _instance;
	public static SoundManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}
			return _instance;
		}
	}

	public void BeatPlay(string sfx, float delay = 0f, float pitch = 1f) {
		if(delay <= 0) Play(sfx, pitch);
		else pending.Add(new Pending { sfx = sfx, time = Time.unscaledTime + delay, pitch = pitch });
	}

	void Update() {
		foreach(Pending p in pending.FindAll(p => p.time <= Time.unscaledTime)) {
			pending.Remove(p);
			Play(p.sfx, p.pitch);
		}
	}

	void Play(string sfx, float pitch) {
		if(!OptionsManager.soundEnabled || tempMuted) return;
		lastPlayed = sfx;
		lastPitch = pitch;
		soundsPlayed++;
	}

	public void ToggleGlobalSound() {
		OptionsManager.soundEnabled = !OptionsManager.soundEnabled;
	}

	public void TempMute(bool mute) {
		tempMuted = mute;
	}
}
