using UnityEngine;

/// <summary>
/// Drifts the clouds (its children) along x at baseSpeed in direction (+1 or -1); CallCloudScale
/// sizes them. A weather change resets them to their start positions and normal scale.
/// </summary>
public class CloudAnimator : MonoBehaviour {

	public float baseSpeed = 0.5f;
	public float direction = -1f;
	public float scale = 1f;

	private Transform[] clouds;
	private Vector3[] startPositions;
	private Vector3[] startScales;

	private static CloudAnimator _instance;
	public static CloudAnimator Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(CloudAnimator)) as CloudAnimator;
			}
			return _instance;
		}
	}

	void Awake() {
		clouds = new Transform[transform.childCount];
		startPositions = new Vector3[clouds.Length];
		startScales = new Vector3[clouds.Length];
		for(int i = 0; i < clouds.Length; i++) {
			clouds[i] = transform.GetChild(i);
			startPositions[i] = clouds[i].localPosition;
			startScales[i] = clouds[i].localScale;
		}
	}

	void Update() {
		foreach(Transform c in clouds) c.localPosition += new Vector3(baseSpeed * direction * Time.deltaTime, 0, 0);
	}

	public void CallCloudReset() {
		for(int i = 0; i < clouds.Length; i++) clouds[i].localPosition = startPositions[i];
	}

	public void CallCloudScale(float newScale) {
		scale = newScale;
		for(int i = 0; i < clouds.Length; i++) clouds[i].localScale = startScales[i] * scale;
	}
}
