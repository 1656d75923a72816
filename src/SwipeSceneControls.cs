using UnityEngine;

/// <summary>
/// The swipe scene's players: as its weather comes up, every player gets its swipe control (whose Init turns the
/// weather to the swipe scene again, and so reaches here once more for the players still without one). As the
/// weather goes and its object is switched off, the players lose their swipe controls.
/// </summary>
public class SwipeSceneControls : MonoBehaviour
{
	public void StartWeatherFX()
	{
		foreach (PlayerIdentifier p in CreatePlayers.Instance.playersList)
			if (p != null && p.GetComponent<PlayerSwipeController>() == null) p.gameObject.AddComponent<PlayerSwipeController>().Init(p);
	}

	void OnDisable()
	{
		// Init's turn to the swipe scene switches this object off and on again: the controls stay then.
		if (EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.swipeScene)
			return;
		foreach (PlayerSwipeController s in FindObjectsOfType<PlayerSwipeController>())
			s.OnDespawned();
	}
}
