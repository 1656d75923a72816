using UnityEngine;

/// <summary>
/// The basketball hoop (the hoop object plus a trigger on this object). It is shown while
/// the basketball mode runs; every live player body that drops through it scores one point for its
/// player.
/// </summary>
public class HoopGame : MonoBehaviour {

	public GameObject hoop;

	private static HoopGame _instance;
	public static HoopGame Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(HoopGame)) as HoopGame;
			}
			return _instance;
		}
	}

	public void ShowHoop() {
		hoop.SetActive(true);
	}

	public void HideHoop() {
		hoop.SetActive(false);
	}

	void OnTriggerEnter(Collider col) {
		PlayerIdentifier player = col.GetComponent<PlayerIdentifier>();
		if(player == null || player.myPlayerController.dead || col.attachedRigidbody.velocity.y >= 0 || !hoop.activeSelf || Control.Instance.mode != Control.State.gameplay) return;
		GameRoundsManager.PLAYERSCORE[player.myPlayerNum]++;
		ScoreDisplayManager.Instance.BroadcastMessage("SetScores", SendMessageOptions.DontRequireReceiver);
	}
}
