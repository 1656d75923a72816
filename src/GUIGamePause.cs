using UnityEngine;

/// <summary>
/// The in-game pause: stops time and shows the pause menu with the mission tab.
/// </summary>
public class GUIGamePause : MonoBehaviour
{
	public GameObject pauseMenu;
	public bool isPaused;

	private static GUIGamePause _instance;
	public static GUIGamePause Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUIGamePause)) as GUIGamePause;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Resuming restores the time scale that Control set last.
	/// </summary>
	public void PauseGame(bool pause)
	{
		if(pause == isPaused)
		{
			return;
		}
		if(pause)
		{
			isPaused = true;
			Persistence.Instance.SetTimeScales(0f);
			pauseMenu.SetActive(true);
			GUIGame.Instance.inGamePause = true;
			GUIMission_XP_Menu.Instance.EnterPause();
		}
		else
		{
			ClearPause();
			Control.Instance.UnpauseGame();
		}
	}

	/// <summary>
	/// Drops the pause state and menu without touching the time scale; callers set it themselves.
	/// </summary>
	public void ClearPause()
	{
		bool wasPaused = isPaused;
		isPaused = false;
		pauseMenu.SetActive(false);
		if(GUIGame.Instance != null)
		{
			GUIGame.Instance.inGamePause = false;
		}
		if(wasPaused)
		{
			GUIMission_XP_Menu.Instance.ExitPause();
		}
	}
}
