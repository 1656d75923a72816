/*
 * Base behaviour for a game mode. Its public fields carry per-mode settings, and most virtual
 * hooks have empty bodies here so subclasses supply the behaviour. Awake reads the current score
 * mode, resets scores unless the round ended as roundOver, and turns on the jump sprite and main
 * spawner. GameModeChange then makes sure enough players exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMode : MonoBehaviour 
{
	[HideInInspector] 
	public bool revengeMode = true;

	public int amountWinners;

	public int[] bestTeamWaves = new int[2];
	public int playersTargets;
	public static bool showLastWordsBubble;
	public bool bombsAllowed = true;
	public string winner;
	public bool teamMode;
	public bool basketball;

	public bool noMissionPanel;
	public bool noMissionPanelLandscape;
	public int scoreTarget;
	public float initShellSpawnWait = 1.5f;
	public float minShellWait = 3f;
	public float maxShellWait = 3.5f;
	
	public string modeHeadline;
	public string modeDescription;
	public string modeDescriptionLong;
	public bool showTeasers;
	public bool showLevelUp;
	public bool suppressContinue;
	public bool suppressNavigation;
	
	public bool allowCharacterChange = true;
	
	public GameRoundsManager.ScoreType myMode;
	public bool noRevengeHint;
	public int minPlayers = 2;
		
	private int xpReq;
	private string requiredFeature;
	private string condition;
	
	public virtual void Awake()
	{
		myMode = GameRoundsManager.scoreMode;
		showLastWordsBubble = true;
		if (GameRoundsManager.roundEndStatus != GameRoundsManager.StatusType.roundOver)
		{
			Control.Instance.ResetScores();
		}
				
		GUIGame.Instance.jumpSprite.SetActive(true);
		Control.Instance.mainSpawner.SetActive(true);
		GameModeChange();
		
	}

	/// <summary>
	/// Looks up the feature required for the current score mode. As a side effect it builds the
	/// lock text, whose xp value is that feature's position in unlockOrder; CheckLockCondition
	/// relies on this call setting that text.
	/// </summary>
	public virtual bool NormalXPUnlock()
	{
		requiredFeature = XPLevelManager.Instance.gameModeXPRequired[GameRoundsManager.scoreMode];
		xpReq = XPLevelManager.Instance.unlockOrder.IndexOf(requiredFeature);
		condition = TranslationManager.GetUITranslation("gameModeMenu_xpLock", new Dictionary<string, string>() { {"xp", xpReq.ToString() } } );
		return XPLevelManager.Instance.FeatureUnlocked(requiredFeature);
	}
	
	public virtual string CheckLockCondition()
	{
		
		// An empty string means the mode is unlocked.
		if(NormalXPUnlock())
		{
			return string.Empty;
		}
		return condition;
	}
	
	public virtual void ResetLocalScores()
	{}

	public virtual void ShowTeaserContainer()
	{
		if (!showTeasers)
		{
			return;
		}
		
		if (GameSequenceManager.ShowTeasers())
		{
			TeaserContainer.Instance.Show(Control.Instance.wavesBeaten, Control.Instance.oldHighscore);
		}
	}
	
	public virtual void NewHighScore()
	{}
	
	public virtual void StartGame()
	{}
	
	public virtual void StartWaves()
	{}
	
	public virtual void ContinueTimeoutDone()
	{}

	public virtual void PhotoTaken()
	{}
	
	public virtual void  AllPlayersDead()
	{
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.death);
	}

	public virtual void PlayerDied()
	{}

	public virtual void EndWaveCheck()
	{}
	
	public virtual void RefreshModeSettings()
	{
		// The target is set first so scoreTarget is current when it fills the description's amount
		// placeholder.
		SetScoreModeTarget();
		
		modeHeadline = TranslationManager.GetUITranslation("gameMode_headline_" + Control.Instance.scoreMode.ToString());
		
		modeDescription = TranslationManager.GetUITranslation("gameMode_desc_" + Control.Instance.scoreMode.ToString(), new Dictionary<string, string>() { {"amount", scoreTarget.ToString() } } );
		
		modeDescriptionLong = TranslationManager.GetUITranslation("gameMode_longDesc_" + Control.Instance.scoreMode.ToString());
		GUIModeMenuManager.Instance.ChangeMode();
	}
	
	public virtual void Collected(PoolHelper.Prop prop, int plr)
	{}

	public virtual void SetScoreModeMessage()
	{}
	
	public virtual void SetScoreModeTarget()
	{}
	
	public virtual void GameModeChange()
	{
		myMode = GameRoundsManager.scoreMode;
		// A mode with minPlayers 2 entered with 1 player raises Control.PLAYERS to 2 and respawns.
		// Otherwise a pending respawnNeeded flag triggers the respawn, and the flag is cleared
		// either way.
		if (Control.PLAYERS < minPlayers)
		{
			Control.PLAYERS = minPlayers;
			Control.Instance.RespawnPlayers();
		}
		else if (PlayersManager.respawnNeeded)
		{
			Control.Instance.RespawnPlayers();
		}
		PlayersManager.respawnNeeded = false;
		// A final check respawns if no players exist at all, as after CleanUp.
		if (CreatePlayers.Instance.playersList.Count == 0)
		{
			Control.Instance.RespawnPlayers();
		}
		
	}
	
	public virtual void CleanUp()
	{
		CreatePlayers.Instance.StartDeletePlayers();
	}
	
	public virtual void RespawnPlayers()
	{
		Control.Instance.RespawnPlayers();
	}
	
}
