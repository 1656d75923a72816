/*
 * Runs a two-team waves cup in which player slots in the lower half score for team 0 and the rest
 * for team 1. At each wave end, every slot still marked in game adds one point to its team, and a
 * team with a lead at or above scoreTarget wins the game. When all players die, the wave reached
 * is kept, and the next StartGame begins that many waves in, less three when above four.
 */
using UnityEngine;

public class GameMode_wavesCupTeamSpeedUp : GameMode
{
	/// <summary>
	/// Static, so the wave reached survives into the next instance that StartGame runs on.
	/// </summary>
	public static int deathWaveSpeed;

	public GameMode_wavesCupTeamSpeedUp()
	{
	}

	public override void Awake()
	{
		base.Awake();
		noMissionPanelLandscape = true;
		if (deathWaveSpeed < 0)
		{
			deathWaveSpeed = 0;
		}
	}

	public override void SetScoreModeTarget()
	{
		teamMode = true;
		playersTargets = Control.PLAYERS;
		if (Control.PLAYERS == 8)
		{
			// Eight players are scored as six, so the target equals the six-player one.
			playersTargets = 6;
		}
		// Integer division: 8 players gives WIN*2*3; 5 players gives WIN*2*2.
		scoreTarget = GameSettings.CONTROL_TEAMWAVESWIN * 2 * (playersTargets / 2);
	}

	public override void AllPlayersDead()
	{
		base.AllPlayersDead();
		deathWaveSpeed = Control.wave;
		CheckTeamCupEnd();
	}

	public override void ResetLocalScores()
	{
		Debug.Log("ResetLocalScores");
		deathWaveSpeed = 0;
	}

	public override void StartGame()
	{
		if (GameRoundsManager.RESETSCORES)
		{
			deathWaveSpeed = 0;
		}
		// Example: dying at wave 7 makes the next game add 4 waves; wave 4 or lower is added
		// unchanged.
		if (deathWaveSpeed > 4)
		{
			deathWaveSpeed -= 3;
		}
		Control.Instance.AddWaves(deathWaveSpeed);
		ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
		ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_waves"));
		ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed"));
	}

	public override void EndWaveCheck()
	{
		// Cleared each check, so CheckTeamCupEnd sees only teams with a survivor in the last wave;
		// a tie leaves roundWinner and winner unchanged.
		bestTeamWaves[0] = 0;
		bestTeamWaves[1] = 0;
		for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
		{
			if (Control.Instance.playersInGame[i] == 1)
			{
				// With 6 players, slots 0 to 2 are left and 3 onward right.
				if (i < Control.PLAYERS / 2)
				{
					GameRoundsManager.TEAMSCORE[0]++;
					bestTeamWaves[0] = 1;
				}
				else
				{
					GameRoundsManager.TEAMSCORE[1]++;
					bestTeamWaves[1] = 1;
				}
			}
		}
		CheckTeamCupScores();
	}

	private void CheckTeamCupEnd()
	{
		GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;
		if (bestTeamWaves[0] > bestTeamWaves[1])
		{
			Control.Instance.roundWinner = 0;
			winner = TranslationManager.GetRandomUITranslation("generic_left");
		}
		else if (bestTeamWaves[1] > bestTeamWaves[0])
		{
			Control.Instance.roundWinner = 1;
			winner = TranslationManager.GetRandomUITranslation("generic_right");
		}
		Control.Instance.GameOver();
		GuiMultiplayerEndMessages.Instance.ShowPanel();
		GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
		GuiMultiplayerEndMessages.Instance.StartCountDown(4);
		GUIGame.Instance.bottomBarResult.SetActive(true);
	}

	private void CheckTeamCupScores()
	{
		if (GameRoundsManager.TEAMSCORE[0] >= scoreTarget || GameRoundsManager.TEAMSCORE[1] >= scoreTarget)
		{
			if (GameRoundsManager.TEAMSCORE[0] > GameRoundsManager.TEAMSCORE[1])
			{
				Control.Instance.gameWinner = 0;
				winner = TranslationManager.GetRandomUITranslation("generic_left");
			}
			else if (GameRoundsManager.TEAMSCORE[1] > GameRoundsManager.TEAMSCORE[0])
			{
				Control.Instance.gameWinner = 1;
				winner = TranslationManager.GetRandomUITranslation("generic_right");
			}
			else
			{
				// A tie at or above the target does not end the game; later waves must break it.
				return;
			}
			GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver;
			// The level-up sequence runs only without jump pads, and the end countdown only with
			// them.
			if (!Persistence.JUMPPADS)
			{
				Control.Instance.StartLevelUpSequence();
			}
			GameMode.showLastWordsBubble = false;
			Debug.Log("WINNER LASTWORDS NEEDED");
			Control.Instance.GameOver();
			SoundManager.Instance.BeatPlay("!hooter_long_01", 0f);
			GuiMultiplayerEndMessages.Instance.ShowPanel();
			GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
			GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
			if (Persistence.JUMPPADS)
			{
				GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4f);
			}
		}
	}
}
