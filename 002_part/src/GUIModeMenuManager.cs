using UnityEngine;
using System;
using TMPro;

/// <summary>
/// The game mode menu: opens over the start screen, steps through the modes and shows the current
/// mode's headline and description.
/// </summary>
public class GUIModeMenuManager : MonoBehaviour
{
	public GameObject menu;
	public TextMeshProUGUI headline;
	public TextMeshProUGUI description;

	private static GUIModeMenuManager _instance;
	public static GUIModeMenuManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUIModeMenuManager)) as GUIModeMenuManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Called by GameMode.RefreshModeSettings after it has translated the texts.
	/// </summary>
	public void ChangeMode()
	{
		headline.text = Control.Instance.gameMode.modeHeadline;
		description.text = Control.Instance.gameMode.modeDescription;
	}

	public void ShowMenu(bool show)
	{
		Control.Instance.SetModeSelection(show);
		ScreenOrientationManager.Instance.ModeSelect(show);
		menu.SetActive(show);
	}

	/// <summary>
	/// Steps by step (+1 or -1) to the next score type that has a GameMode class and makes it the
	/// game's mode, with fresh scores.
	/// </summary>
	public void NextMode(int step)
	{
		int n = Enum.GetValues(typeof(GameRoundsManager.ScoreType)).Length;
		int i = (int)GameRoundsManager.scoreMode;
		do
		{
			i = ((i + step) % n + n) % n;
		}
		while(Type.GetType("GameMode_" + ((GameRoundsManager.ScoreType)i).ToString()) == null);

		GameRoundsManager.scoreMode = (GameRoundsManager.ScoreType)i;
		GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.none;
		Control.Instance.SetGameMode();
	}
}
