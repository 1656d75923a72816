using UnityEngine;

/// <summary>
/// The camera that frames the last player standing when a run or round ends, moving in real time
/// so the game over slow motion doesn't slow it. GameReady puts it back where it started.
/// </summary>
public class InGameShotCam : MonoBehaviour {

	private Transform focus;
	public Vector3 offset = new Vector3(8f, 3f, 0f);
	public float followSpeed = 4f;

	private Vector3 startPosition;
	private Quaternion startRotation;

	private static InGameShotCam _instance;
	public static InGameShotCam Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(InGameShotCam)) as InGameShotCam;
			}
			return _instance;
		}
	}

	void Awake() {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void GameReady() {
		focus = null;
		transform.position = startPosition;
		transform.rotation = startRotation;
	}

	public void GameOver(GameObject player) {
		focus = player.transform;
	}

	void LateUpdate() {
		if(focus == null) return;
		transform.position = Vector3.Lerp(transform.position, focus.position + offset, followSpeed * Time.unscaledDeltaTime);
		transform.LookAt(focus);
	}
}
