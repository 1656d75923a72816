using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves a run: home reloads the game scene onto its start screen, restart reloads it straight
/// into a new run.
/// </summary>
public class NavigationFunctions : MonoBehaviour
{
	private static NavigationFunctions _instance;
	public static NavigationFunctions Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(NavigationFunctions)) as NavigationFunctions;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The fader covers the screen until ScenesManager.GameReady of the new scene lifts it.
	/// </summary>
	public void ReloadGame()
	{
		TransitionManager.Instance.SetFaderHard();
		SceneManager.LoadScene(Persistence.gameScene);
	}

	/// <summary>
	/// Control.StartSetup starts the run at once after the reload.
	/// </summary>
	public void ResultRestart()
	{
		GameRoundsManager.INSTANTRESTART = true;
		ReloadGame();
	}

	/// <summary>
	/// Shows the gameplay HUD and tells its labels (GUIHighscore, ...) that a run begins.
	/// </summary>
	public void GameStart()
	{
		// Control switches to gameplay only after this, so the HUD is set to it here. Control also
		// sets the score to beat after this call, so the labels hear of the run a moment later.
		GUIGame.Instance.SetGameGuiGroups(Control.State.gameplay);
		Invoke("TellLabels", 0f);
	}

	void TellLabels()
	{
		GUIGame.Instance.gameObject.BroadcastMessage("GameStart", SendMessageOptions.DontRequireReceiver);
	}
}
