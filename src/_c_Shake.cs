using UnityEngine;

/// <summary>
/// Shakes the camera it sits on around its rest position: a simple shake for a hit, a tiny one
/// for a distant blast, and a long one in real time for the slow motion of a game over.
/// </summary>
public class _c_Shake : MonoBehaviour {

	public float shakeAmount;
	public float shakeTime;
	public bool shaking = false;

	private bool realTime;
	private Vector3 restPosition;

	private static _c_Shake _instance;
	public static _c_Shake Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(_c_Shake)) as _c_Shake;
			}
			return _instance;
		}
	}

	public void StartSimpleShake() {
		Shake(0.5f, 0.3f, false);
	}

	public void StartTinyShake() {
		Shake(0.15f, 0.2f, false);
	}

	public void StartSlowMoShake() {
		Shake(0.4f, 1.5f, true);
	}

	void Shake(float amount, float time, bool unscaled) {
		if(!shaking) restPosition = transform.localPosition;
		shaking = true;
		shakeAmount = amount;
		shakeTime = time;
		realTime = unscaled;
	}

	public void KillShake() {
		if(shaking) transform.localPosition = restPosition;
		shaking = false;
	}

	void LateUpdate() {
		if(!shaking) return;
		shakeTime -= realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if(shakeTime <= 0) {
			KillShake();
			return;
		}
		transform.localPosition = restPosition + Random.insideUnitSphere * shakeAmount;
	}
}
