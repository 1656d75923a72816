using UnityEngine;

/// <summary>
/// The glitch effects on the game camera, which some weathers switch on; a weather change kills
/// them all.
/// </summary>
public class CameraGlitchHandler : MonoBehaviour {

	public Behaviour[] glitchEffects = new Behaviour[0];

	private static CameraGlitchHandler _instance;
	public static CameraGlitchHandler Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(CameraGlitchHandler)) as CameraGlitchHandler;
			}
			return _instance;
		}
	}

	public void KillGlitch() {
		foreach(Behaviour b in glitchEffects) b.enabled = false;
	}
}
