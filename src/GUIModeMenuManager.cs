using UnityEngine;
using System;
using TMPro;

/// <summary>
/// The game mode menu: steps through the modes and shows the current mode's headline and
/// description.
/// </summary>
public class GUIModeMenuManager : MonoBehaviour
{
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

	/// <summary>
	/// Steps by step (+1 or -1) to the next unlocked score type (at most one round; highscoreRun is
	/// never locked) and makes it the game's mode, with fresh scores.
	/// </summary>
	public void NextMode(int step)
	{
		int n = Enum.GetValues(typeof(GameRoundsManager.ScoreType)).Length;
		for (int i = 0; i < n; i++)
		{
			GameRoundsManager.scoreMode = (GameRoundsManager.ScoreType)((((int)GameRoundsManager.scoreMode + step) % n + n) % n);
			GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.none;
			Control.Instance.SetGameMode();
			if (Control.Instance.gameMode.CheckLockCondition() == string.Empty)
				break;
		}
	}
}
