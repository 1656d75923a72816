using UnityEngine;

/// <summary>
/// Turns touches (and the mouse) into per-player input: each one is cast from the game camera onto
/// the ground the players stand on and goes to the nearest player. isTouching and worldRayHitPos
/// hold this frame's state per player slot (a zero hit position means no touch), tapped a touch
/// that began this frame.
/// </summary>
public class TouchRaycastManager : MonoBehaviour {

	public static bool[] isTouching = new bool[8];
	public static bool[] tapped = new bool[8];
	public static Vector3[] worldRayHitPos = new Vector3[8];

	private Camera rayCamera;

	void Start() {
		rayCamera = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
	}

	void Update() {
		for(int i = 0; i < 8; i++) {
			isTouching[i] = false;
			tapped[i] = false;
			worldRayHitPos[i] = Vector3.zero;
		}
		foreach(Touch t in Input.touches)
			if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) Register(t.position, t.phase == TouchPhase.Began);
		if(Input.GetMouseButton(0)) Register(Input.mousePosition, Input.GetMouseButtonDown(0));
	}

	void Register(Vector3 screenPosition, bool began) {
		Ray ray = rayCamera.ScreenPointToRay(screenPosition);
		float groundY = CreatePlayers.Instance.transform.position.y;
		// A ray that doesn't point down never reaches the ground.
		if(ray.direction.y >= 0) return;
		Vector3 hit = ray.GetPoint((groundY - ray.origin.y) / ray.direction.y);

		int player = -1;
		float best = float.MaxValue;
		foreach(PlayerIdentifier p in CreatePlayers.Instance.playersList) {
			if(p == null) continue;
			float d = Mathf.Abs(p.transform.position.z - hit.z);
			if(d < best) {
				best = d;
				player = p.myPlayerNum;
			}
		}
		if(player == -1) return;
		isTouching[player] = true;
		tapped[player] |= began;
		worldRayHitPos[player] = hit;
	}
}
