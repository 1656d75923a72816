using UnityEngine;

/// <summary>
/// The two coins of the jumping tutorial (the children of this object). A player that comes
/// within hitRadius of a coin collects it.
/// </summary>
public class TutorialCoinController : MonoBehaviour
{
	public int coinsHit = 0;
	public float hitRadius = 1.5f;

	void Update()
	{
		foreach (Transform coin in transform) {
			if (!coin.gameObject.activeSelf)
				continue;
			foreach (PlayerIdentifier player in CreatePlayers.Instance.playersList) {
				if (player != null && Vector3.Distance(player.transform.position, coin.position) < hitRadius) {
					coin.gameObject.SetActive(false);
					coinsHit++;
					SoundManager.Instance.BeatPlay("coin");
					break;
				}
			}
		}
	}
}
