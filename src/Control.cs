/*
 * Control runs one game session as a scene singleton. Awake sets defaults and hooks into the other
 * managers. BackToGame runs StartSetup once, which attaches a GameMode component chosen by
 * GameRoundsManager.scoreMode. StartGame begins a run, and after that waves chain on their own:
 * EndWave counts down registered wave elements, and StartWaves spawns the next wave, advances the
 * wave number and recomputes WAVESPEED. RemovePlayer moves players from playersInGame into
 * diedPlayers, and GameOver then records stats and high scores. The initialised flag, set only at
 * the end of Awake, gates StartSetup, Update, FixedUpdate, WaveSpeedUpdate and PoliceUpdate.
 */
using UnityEngine;
using PathologicalGames;
using System;
using Mystery_Squiggle;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class Control : MonoBehaviour {

	/// <summary>
	/// Mode of the session; modeSelection is entered only through SetModeSelection.
	/// </summary>
	public	enum	State {
				nothing,
				startscreen,
				gameplay,
				gameover,
				modeSelection
	};

	public	static	float	GameTime	=	0.0f;
	public	static	bool	TOUCHDEVICE;
	public	State	mode;
	/// <summary>
	/// Indexed by player number 0..7; -1 marks an absent slot and 1 an active one, and
	/// currentPlayers counts the 1 entries added through AddPlayer.
	/// </summary>
	public	int[]	playersInGame;
	public	int	currentPlayers	=	0;

	public	GameObject	lastPlayer;
	public	GameObject	mainSpawner;

	/// <summary>
	/// Plain copy of obscuredWave; every writer sets obscuredWave first and then copies it here.
	/// </summary>
	public	static	int	wave;
	public	static	ObscuredInt	obscuredWave;

	public	static	Vector3	WAVESPEED;
	/// <summary>
	/// Lower bound for WAVESPEED.x. It is restored from baseSpeedVal in Awake and at the start of
	/// each Update, because Update zeroes its x while in gameover.
	/// </summary>
	public	static	Vector3	baseSpeed	=	new Vector3(20f, 0f, 0f);
	public	static	Vector3	REALSPEED;
	public	float	SpeedReductionFactor	=	1f;
	/// <summary>
	/// Either SpeedReductionFactor or, under CHICKENPOWER, its square (0.8 gives 0.64); any value
	/// other than 1 turns the police icon on.
	/// </summary>
	public	float	RealSpeedReductionFactor	=	1f;
	private	Vector3	baseSpeedVal	=	new Vector3(20f, 0f, 0f);

	public	int	waveElements	=	0;
	private	bool	doHelp	=	true;
	private	string[]	helpText;
	private	int	helpCycleNum	=	-1;
	public	bool	newHiScore	=	false;
	public	int	oldHighscoreGlitchfield;
	public	bool	newHiScoreInGame	=	false;
	public	int	oldHighscore	=	0;
	public	int	checkHighScore	=	0;
	/// <summary>
	/// -1 means not counting; StartGame sets it to 0 and Update then adds deltaTime each frame
	/// outside gameover.
	/// </summary>
	public	float	waveTime	=	-1;
	private	int	totalWavesAllPlayers	=	0;

	public	int	gameWinner;
	public	int	roundWinner	=	-1;
	public	bool	stopOverride	=	false;
	public	bool	shakeOverride	=	false;
	public	List<float>	waveTimes	=	new List<float>();
	private	float[]	replayWaveTimes;
	private	string[]	replayWaveNames;
	public	static	float	replaySpawnDiff;

	public	GameRoundsManager.ScoreType	scoreMode;

	public	int	spawnSeed	=	1000;
	public	int	wavesBeaten	=	0;
	/// <summary>
	/// Counts finished waves; inGameTime only starts accumulating once this reaches 1.
	/// </summary>
	public	int	realWavesJumped	=	0;
	public	int	linearWaves;

	/// <summary>
	/// Amount StartWaves adds to the wave number; a value of 0 also switches off the random
	/// wonkyWaves jump.
	/// </summary>
	public    int waveIncrement = 1;
	public	GameMode	gameMode;
	private	bool	isSetup	=	false;

	public	List<PlayerIdentifier>	diedPlayers;

	public	bool	incidentHappened	=	false;
	public	bool	incidentSpawnWaiting	=	false;

	private	UpdateTimer	updater;

	public	bool	spawnOverride	=	false;
	public	bool	waveAnnounce	=	false;
	private	bool	initialised	=	false;

	private static Control _instance;
	public	int	pureWave;
	public	List<string>	waveNames	=	new List<string>();

	public	TicketManager	ticketManager;

	public	string	unlockStatusText	=	string.Empty;

	/// <summary>
	/// Lazily finds the scene's Control and caches it; it stays null while no Control exists.
	/// </summary>
	public	static	Control	Instance	{
		get	{
			if	(_instance	==	null)
				_instance	=	FindObjectOfType(typeof(Control))	as	Control;
			return	_instance;
		}
	}
	public	static	void	SetGameGravity()	{	Physics.gravity	=	new Vector3(0, -68f, 0);	}

	/// <summary>
	/// true selects modeSelection; false keeps gameover if already there and otherwise returns to
	/// startscreen.
	/// </summary>
	public	void	SetModeSelection(bool	which)	{	mode	=	which	?	State.modeSelection	:	mode	==	State.gameover	?	State.gameover	:	State.startscreen;	}

	LastWordsBubble.Reason	lastWordsOccasion;


	private	bool	newGameInitialised	=	false;
	/// <summary>
	/// Breakpoints of the piecewise wave-speed curve, filled by WaveSpeedProgression: waveEnd1..3
	/// are wave numbers and speedEnd0..3 the speeds at 0 and at each breakpoint.
	/// </summary>
	private	float	speedEnd0; 
	private	float	speedEnd1; 
	private	float	speedEnd2; 
	private	float	speedEnd3; 
	private	int	waveEnd1; 
	private	int	waveEnd2; 
	private	int	waveEnd3;

	void	Awake()	{

		TestRecorder.isRecordedRun	=	false;
		replaySpawnDiff	=	0f;
		TestRecorder.isReplayRun	=	false;

		// Without Persistence the scene first loads "Progress" with AutoLoadGame set and removes
		// this component, so the rest of Awake never runs and initialised stays false.
		if (Persistence.Instance	==	null)	{
			Persistence.AutoLoadGame	=	Persistence.StartMode.game;
			Application.LoadLevel("Progress");
			Destroy(this);
			return;
		}

		// ticketManager exists only on premium, which is why StartWaves and FakeStartWave check
		// PREMIUM before using it.
		if (Persistence.PREMIUM)	ticketManager	=	gameObject.AddComponent<TicketManager>();

		TutorialManager.onBoardingRun =	false;
		WaveSpeedProgression();
		PlayersManager.respawnNeeded	=	false;
		continueMode	=	CMode.none;
		baseSpeed	=	baseSpeedVal;
		isWaitingContinue	=	false;
		tutorialRun	=	false;

		GuiWaveAnnounce.blockWaveAnnounce	=	false;

		SetWaveAnnounce(true);

		mainSpawner	=	Spawner.Instance.gameObject;
		mainSpawner.SetActive(true);

		oldHighscore	=	StatisticsManager.statsObject.highestWaveScore;
		oldHighscoreGlitchfield	=	StatisticsManager.statsObject.highestWaveScoreGlitchfield;
		updater	=	GetComponent<UpdateTimer>();
		ChangeTimeScale(1);
		ScenesManager.Instance.gameScene	=	this.gameObject;
		ScenesManager.Instance.GUIScenes[(int)ScenesManager.GScenes.game]	=	this.gameObject;

		initialised	=	true;
		playersInGame	=	new int[8]{	-1,	-1,	-1,	-1,	-1,	-1,	-1,	-1	};
		diedPlayers	=	new List<PlayerIdentifier>();
		Control.WAVESPEED	=	Control.baseSpeed;
		mode	=	State.startscreen;
		obscuredWave	=	0;
		wave	=	obscuredWave;
		roundWinner	=	-1;
		gameWinner	=	-1;

		PlayersManager.Instance.InitialPlayerSettings();
		EnvironmentManager.Instance.GameReady();
		ScenesManager.Instance.GameReady();
		MusicPitching();
		AnalyticsManager.Instance.SessionStart();

		MissionManager.Instance.RoundRefresh();

		XPLevelManager.Instance.GameReady();
		MissionManager.Instance.GameReady();

	}

	/// <summary>
	/// Runs once, guarded by isSetup in BackToGame. RESTARTOVERRIDE cancels a pending
	/// INSTANTRESTART before it is tested, then is itself cleared.
	/// </summary>
	void StartSetup()
	{
		MissionManager.Instance.ClearRewardedMissions();
		if (!initialised)
			return;
		isSetup =	true;
		obscuredWave	=	0;
		wave	=	obscuredWave;
		WaveUnlocks.Instance.CheckForInitUnlock();

								SetGameMode();

		newGameInitialised	=	true;
		SetScoreModeMessage();
		if (GameRoundsManager.RESTARTOVERRIDE)
								GameRoundsManager.INSTANTRESTART	=	false;
		if (GameRoundsManager.INSTANTRESTART)
								StartGame();
		GameRoundsManager.RESTARTOVERRIDE	=	false;
	}

	public void ClearGameModes() {
		if (gameMode != null)
		{
			gameMode.CleanUp();
		}
	}

	public void SetWaveAnnounce(bool announce)
	{
		waveAnnounce = announce;
	}
	public void UnpauseGame() {
		ChangeTimeScale(GameTime);
	}
	/// <summary>
	/// Any previous mode is cleaned up and destroyed first. The new component type is looked up by
	/// name, so scoreMode basketball resolves to a class named GameMode_basketball.
	/// </summary>
	public void SetGameMode() {
		
		if (gameMode != null)	{
			ClearGameModes();
			Destroy(gameMode);
		}

		ScoreDisplayManager.Instance.HideAll();
		scoreMode	=	GameRoundsManager.scoreMode;
		gameMode	=	gameObject.AddComponent(Type.GetType("GameMode_" + GameRoundsManager.scoreMode.ToString())) as GameMode;
		scoreMode	=	GameRoundsManager.scoreMode;
		gameMode.RefreshModeSettings();
		
	}

	public	void	SetScoreModeMessage()	{
		if	(gameMode	!=	null)	gameMode.RefreshModeSettings();
	}

	/// <summary>
	/// With no gameMode to reset its local scores, RESETSCORES is left true. The team and player
	/// score arrays are replaced by fresh zeroed arrays of 2 and 8.
	/// </summary>
	public	void	ResetScores()	{

		ScoreDisplayManager.Instance.HideAll();
		GameRoundsManager.roundEndStatus	=	GameRoundsManager.StatusType.none;
		GameRoundsManager.RESETSCORES	=	false;

		if	(gameMode	!=	null) {
			gameMode.ResetLocalScores();

		}	else	{
			GameRoundsManager.RESETSCORES	=	true;
		}

		gameWinner	=	-1;
		roundWinner	=	-1;
		GameRoundsManager.TEAMSCORE	=	new int[2];
		GameRoundsManager.PLAYERSCORE	=	new int[8];
	}

	public	void	ControlTogglePlayers()	{
		PlayersManager.Instance.ControlTogglePlayers();
		gameMode.RespawnPlayers();
		gameMode.RefreshModeSettings();
	}
	public	void	ToggleScoreMode	()	{
	}
	public	void	BackToGame()	{
		if (newGameInitialised	&&	Instance.mode	==	State.startscreen)	 {
			CrewManager.Instance.BackToGameFromControl();
		}
		if (!isSetup)
			StartSetup();
	}

	public	void	RespawnPlayers()	{
		PlayersManager.Instance.LimitPlayers();
		CreatePlayers.Instance.PlayerPositionOffsets();
		CreatePlayers.Instance.SpawnPlayers();
		PlayersManager.Instance.SetPlayersMode(GameRoundsManager.scoreMode);
	}

	public	void	DeletePlayers()	{
		currentPlayers	=	0;
	}
	
	/// <summary>
	/// Shuffles in place and returns the same list. Each index i swaps with a random index in [i,
	/// n), so for n = 3 the first slot may take any of the three entries. A new time-seeded
	/// System.Random is made per call.
	/// </summary>
	public	static List<PlayerIdentifier> ListShuffle(List<PlayerIdentifier>  aList)	{
		System.Random	RNG	=	new System.Random();

		int	n	=	aList.Count;  
		for	(int i = 0; i < n; i++)	{
			int	swapIndex	=	i	+	(int)(RNG.NextDouble() * (n - i));
			PlayerIdentifier	value	=	aList[swapIndex];
			aList[swapIndex]	=	aList[i];
			aList[i]	=	value;
		}
		return	aList;
	}


	/// <summary>
	/// Team mode shuffles diedPlayers, then takes the first one in the same half of the slots as
	/// whichPlayer. With PLAYERS = 8, slots 0..3 form one team and 4..7 the other, so whichPlayer 5
	/// can only get back a player numbered 4..7. It returns null when the list is empty or no
	/// teammate died.
	/// </summary>
	public	PlayerIdentifier ResurrectRandom(int whichPlayer)	{

		if	(diedPlayers.Count	>	0)	{
			if	(gameMode.teamMode)	{
				diedPlayers	=	ListShuffle(diedPlayers);

				int	numPlayers	=	diedPlayers.Count;
				for	(int i = 0; i < numPlayers; i++)	{
					if	((diedPlayers[i].myPlayerNum < PLAYERS / 2	&&	whichPlayer < PLAYERS / 2)	||	
						(diedPlayers[i].myPlayerNum >= PLAYERS / 2	&&	whichPlayer >= PLAYERS / 2))	{
						PlayerIdentifier	player	=	diedPlayers[i];
						diedPlayers.Remove(player);
						diedPlayers.Remove(player);
						return	player;
					}
				}


			}	else	{
				PlayerIdentifier	player	=	diedPlayers[GRND.Range(0, diedPlayers.Count)];
				diedPlayers.Remove(player);
				return	player;
			}
		}
		return	null;
	}

	/// <summary>
	/// Walks backwards so that removals do not skip entries, dropping every diedPlayers entry for
	/// plr. It returns true only if the slot was active, which lets RemovePlayer ignore a second
	/// death report for the same player.
	/// </summary>
	public	bool RemovePlayerFromIngameList(int plr)	{

		for (int i = diedPlayers.Count - 1; i >= 0; i--)
			if (diedPlayers[i]	!=	null	&&	diedPlayers[i].myPlayerNum	==	plr)	{
				diedPlayers.Remove(diedPlayers[i]);
			}


		if (playersInGame[plr] != -1)	{
			playersInGame[plr]	=	-1;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A second add for the same slot changes nothing, so currentPlayers never double counts.
	/// </summary>
	public	void	AddPlayer(int plr)	{
		if (playersInGame[plr]	==	-1)	{
			currentPlayers++;
			playersInGame[plr]	=	1;
		}
	}
	
	public	void	AutoRestart()	{
		NavigationFunctions.Instance.ResultRestart();
	}

	/// <summary>
	/// Jump-pad games use a flatter start (24 rather than 35) but reach higher speeds at earlier
	/// waves.
	/// </summary>
	void	WaveSpeedProgression()	{
		speedEnd0	=	35f; 
		speedEnd1	=	110f; 
		speedEnd2	=	150f; 
		speedEnd3	=	190f; 
		waveEnd1	=	30; 
		waveEnd2	=	110; 
		waveEnd3	=	220;
		if	(Persistence.JUMPPADS)	{
			speedEnd0	=	24f; 
			speedEnd1	=	120f; 
			speedEnd2	=	180f; 
			speedEnd3	=	220f; 
			waveEnd1	=	40; 
			waveEnd2	=	90; 
			waveEnd3	=	180;
		}
	}

	/// <summary>
	/// Advances one wave, logs speed and reference lines to DebugGraph, and recurses into StartGame
	/// while the wave is below 601.
	/// </summary>
	void	WaveSpeedDebug()	{
		speedEnd0	=	35f; 
		speedEnd1	=	110f; 
		speedEnd2	=	150f; 
		speedEnd3	=	190f; 
		waveEnd1	=	30; 
		waveEnd2	=	110; 
		waveEnd3	=	220;

		obscuredWave++;
		WaveSpeedUpdate();
		DebugGraph.MultiLog("same", new Color(1, 0, 0, 1), WAVESPEED.x, wave);
		DebugGraph.MultiLog("same", new Color(0, 1, 0, 1), wave + 0.1f, wave);

		wavesPast60	=	wave	-	60;
		if	(wavesPast60	<	0)	wavesPast60	=	0;
		DebugGraph.MultiLog("same", new Color(0, 0, 1, 1), wavesPast60 * 0.22f, wave);
		DebugGraph.MultiLog("same", new Color(0, 1, 1, 1), wave * 0.25f, wave);
		if	(obscuredWave	<	601)	StartGame();
	}


	public	int	GetRandomActivePlayer()	{
		return	GetRandomActivePlayer(-1);
	}

	List<int>	tempPlayers;
	/// <summary>
	/// team -1 accepts any active slot, 0 the lower half and any other value the upper half; -1 is
	/// returned when none match. On the start screen it ignores playersInGame and picks any slot
	/// number.
	/// </summary>
	public	int	GetRandomActivePlayer(int team)	{

		if (mode != State.startscreen)	{
			tempPlayers	=	new List<int>();

			for (int i = 0; i < playersInGame.Length; i++)
			{
				if (playersInGame[i]	==	1)	{
						if	(team	==	-1)
							tempPlayers.Add(i);
						else if	(team	==	0)	{
							if	(i	<	PLAYERS	/	2)	tempPlayers.Add(i);
						}	else	{
							if	(i	>=	PLAYERS	/	2)	tempPlayers.Add(i);
						}
				}
			}

			if	(tempPlayers.Count	==	0)
				return	-1;

			return	tempPlayers[GRND.Range(0, tempPlayers.Count)];
		}
		return	GRND.Range(0, PLAYERS);
	}

	/// <summary>
	/// Picks the curve segment by wave. With the default curve, wave 15 lies in [0, 30] and maps
	/// between 35 and 110, and wave 150 lies past 110 and maps between 150 and 190. The x value is
	/// rebuilt from the curve on every call, so the reduction factor does not compound on it; the
	/// result is never below baseSpeed.x.
	/// </summary>
	void WaveSpeedUpdate()
	{
		if (!initialised)
			return;
		wave	=	obscuredWave;

		if (wave <= waveEnd1)	{
			WAVESPEED.x = MathHelp.Remap(wave, 0, waveEnd1, speedEnd0, speedEnd1);
		} else if (wave > waveEnd2)	{
			WAVESPEED.x = MathHelp.Remap(wave, waveEnd2, waveEnd3, speedEnd2, speedEnd3);
		} else
		{
			WAVESPEED.x = MathHelp.Remap(wave, waveEnd1, waveEnd2, speedEnd1, speedEnd2);
		}

		Control.Instance.RealSpeedReductionFactor	=	Control.Instance.SpeedReductionFactor;
		if (CHICKENManager.CHICKENPOWER)
			Control.Instance.RealSpeedReductionFactor *= Control.Instance.RealSpeedReductionFactor;
		WAVESPEED *= Control.Instance.RealSpeedReductionFactor;
		PoliceUpdate();

		if (WAVESPEED.x < Control.baseSpeed.x) WAVESPEED.x = Control.baseSpeed.x;
	}

	public	void	RegisterWave()	{
		waveElements++;
	}

	public	void	AddWaves(int howMany)	{
		obscuredWave	=	obscuredWave	+	howMany;
		wave	=	obscuredWave;
		WaveSpeedUpdate();
	}

	public	void	SetWave(int howMany)	{
		obscuredWave	=	howMany;
		wave	=	obscuredWave;
		WaveSpeedUpdate();
		WaveUnlocks.Instance.CheckForNextUnlock();
	}

	public	void DoIncident()	{ incidentHappened	=	true;	}

	public	void	EndIncident()	{
		incidentHappened=	false;
		IncidentManager.Instance.IncidentEnd();
		if (incidentSpawnWaiting)	{
			StartWaves();
		}
	}

	void CheckUnlocks()
	{
		UnlockModuleManager.Instance.SendWaveDone();
	}

	/// <summary>
	/// Setting the count to 1 makes the following EndWave finish the wave whatever was registered.
	/// </summary>
	public	void ForceEndWave()	{
		waveElements	=	1;
		EndWave();
	}

	/// <summary>
	/// Each call consumes one registered wave element, and the wave finishes only when the count
	/// reaches 0; a call at 0 does nothing. wavesBeaten takes the already advanced wave number, and
	/// totalWavesAllPlayers grows by the players still alive, so 3 survivors add 3. During an
	/// incident the next spawn is deferred until EndIncident.
	/// </summary>
	public	void	EndWave()	{

		if (mode == State.gameover)
			return;
			
		if (waveElements > 0)	{
			waveElements--;
			if (waveElements	<=	0)
			{
				totalWavesAllPlayers	=	totalWavesAllPlayers + currentPlayers;

				if (SnailSignManager.Instance != null)
					SnailSignManager.Instance.SetSnailSign(false);
				
				wavesBeaten	=	obscuredWave;
				if (wavesBeaten	>	checkHighScore)
				{
					gameMode.NewHighScore();
				}
				realWavesJumped++;
				Spawner.Instance.DespawnCurrentWave();
				gameMode.EndWaveCheck();
				CheckUnlocks();
				StatisticsManager.NextWave();
				if (!incidentHappened)
					StartWaves();
				else
					incidentSpawnWaiting	=	true;
				Persistence.SPAWNATTACH.BroadcastMessage("ReviveDone", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Wave 0 is treated as 1. Below wave 100 the pitch rises from 1 toward 1.6, then from 1.6
	/// toward 1.8, with 1.8 as a hard cap. Slow spawn mode remaps the constant 1 at the start of
	/// its range, not the wave.
	/// </summary>
	void MusicPitching()	{
		float pitchTo;

		var pitchWave =	wave;
		if (pitchWave == 0)	{
			pitchWave = 1;
		}

		if (Spawner.Instance.currentSpawnMode== Spawner.SpawnMode.slow)
		{
			pitchTo	=	1f	+	MathHelp.Remap(1, 1, 70, 0f, 0.7f);
		}	else	{
			if (pitchWave	<	100)	{
				pitchTo	=	1f + MathHelp.Remap(pitchWave, 1, 100, 0f, 0.6f);
			} else {
				pitchTo	=	1f + MathHelp.Remap(pitchWave, 100, 200, 0.6f, 0.80f);
			}

		}

		if (pitchTo > 1.8f)
			pitchTo = 1.8f;

		MusicManager.Instance.SetPitch(pitchTo);


	}
	
	/// <summary>
	/// waveElements is zeroed before SpawnNow so the new wave's elements register from scratch. The
	/// wave number is advanced after spawning, and pitch and speed are recomputed from the advanced
	/// value.
	/// </summary>
	private	void	StartWaves()	{

		if (mode == State.gameover)
			return;
		
		gameMode.StartWaves();
		pureWave++;
		waveElements	=	0;
		WaveUnlocks.Instance.CheckForNextUnlock();

		if (Persistence.PREMIUM)
			ticketManager.StartWave();

		if (Spawner.Instance != null)	Spawner.Instance.SpawnNow();
		linearWaves++;
		incidentSpawnWaiting	=	false;
		SoundManager.Instance.BeatPlay("unlock03", 0);

			if (PowerupManager.CURRENTPOWERUP	==	PowerupManager.PowerUpType.wonkyWaves	&&
				waveIncrement != 0)	{

                Debug.Log("ONLINE MULTIPLAYER RELEVANT");

                AddWaves(GRND.Range(1, 4));

			}	else	{
			
				AddWaves(waveIncrement);
			}

	

		MusicPitching();
		WaveSpeedUpdate();

		TutorialManager.Instance.StartWave();
	}

	/// <summary>
	/// Advances the counters, sound, pitch and speed like StartWaves, but spawns nothing and leaves
	/// the wave number unchanged.
	/// </summary>
	public void FakeStartWave()
	{
		if (mode == State.gameover)
			return;

		pureWave++;

		if (Persistence.PREMIUM)
			ticketManager.StartWave();

		linearWaves++;
		incidentSpawnWaiting = false;
		SoundManager.Instance.BeatPlay("unlock03", 0);
		SoundManager.Instance.BeatPlay("unlock03", 0);
		MusicPitching();
		WaveSpeedUpdate();
	}

	/// <summary>
	/// Both checks run, but StartGame switches mode to gameplay, so the restart branch cannot also
	/// fire on the same press.
	/// </summary>
	public	void	ButtonStartGame()	{

		if (mode == State.startscreen)
			StartGame();

		if (mode == State.gameover)
			AutoRestart();
	}

	public	static	ObscuredBool	tutorialRun	=	false;


	private void ParseRunData()
	{
		replayWaveTimes = TestRecorder.loadedRun.waveSpawnTimes;
		replayWaveNames = TestRecorder.loadedRun.waveNames;
	}

	private	int[]	borrowedAvatars	=	new int[8];

	public	PlayerIdentifier	lastPlayerID;

	public	static	float	inGameTime;

	/// <summary>
	/// Reseeds GRND for the run and clears playersInGame, so players must re-register through
	/// AddPlayer after the StartGame broadcasts. checkHighScore takes the glitch-field record only
	/// in that environment. StartWaves runs before gameMode.StartGame.
	/// </summary>
	public	void	StartGame()	{
		GRND.NewRandomSeed(UnityEngine.Random.Range(0, 99999999));
		inGameTime	=	0;

		InterstitialsManager.Instance.IsInRun	=	true;

		AnalyticsManager.Instance.StartGame();

		GUIMission_XP_Menu.Instance.StartGame();
		GameCharacterSelectionManager.Instance.DisableCharacterSelectionMode();
		XPLevelManager.Instance.StartGame();
		NavigationFunctions.Instance.GameStart();
		PlayersManager.Instance.StartGame();

		GameRoundsManager.roundEndStatus	=	GameRoundsManager.StatusType.none;

		if (EnvironmentManager.Instance.currentEnvironment	==	EnvironmentManager.Type.glitchField)
			checkHighScore	=	oldHighscoreGlitchfield;
		else
			checkHighScore	=	oldHighscore;

		StatisticsManager.Instance.StartGame();
		EnvironmentManager.Instance.StartGame();
		waveTime	=	0;
		GameRoundsManager.INSTANTRESTART	=	false;
		doHelp	=	false;
		GUIMessenger.Instance.ShowMessage("", 0.1f);
		mode	=	State.gameplay;
		playersInGame	=	new int[8]{	-1,	-1,	-1,	-1,	-1,	-1,	-1,	-1	};
		currentPlayers	=	0;

		Persistence.SPAWNATTACH.BroadcastMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
		Persistence.SPAWNATTACH.BroadcastMessage("StartGame", SendMessageOptions.DontRequireReceiver);

		WaveUnlocks.Instance.CheckForInitUnlock();
		SoundManager.Instance.BeatPlay("_gameOver");
		StartWaves();
		gameMode.StartGame();
		LastWordsBubble.Instance.StartGame();
		ScoreDisplayManager.Instance.StartGameDisplay();

		if (PowerupManager.CURRENTPOWERUP ==
			PowerupManager.PowerUpType.superBoost)	{
			// superBoost skips ahead by half of lastRunMiddled, rounded down, so 25 adds 12 waves.
			AddWaves(Mathf.FloorToInt(StatisticsManager.statsObject.lastRunMiddled * 0.5f));
			CreatePlayers.Instance.ReviveProtection();
		}
	}

	int	wavesPast60;
	/// <summary>
	/// Speed is recomputed every physics step except in gameover, unless stopOverride forces it.
	/// </summary>
	void	FixedUpdate()	{

		if (!initialised)
			return;

		if	(mode	!=	State.gameover	||	stopOverride)	{
			WaveSpeedUpdate();
		}
	}


	public static int PLAYERS;

	private	bool	policeSlowdown	=	false;
	/// <summary>
	/// Shows or hides the police icon only when the slowdown state changes, not on every call.
	/// </summary>
	void	PoliceUpdate()	{
		if (!initialised)
			return;
		if	(GUIGame.Instance	==	null)
			return;

		if (Instance.RealSpeedReductionFactor !=	1)	{
			if (!policeSlowdown)	{
				policeSlowdown	=	true;
				GUIGame.Instance.policeIcon.SetActive(true);
			}
		}	else	if (policeSlowdown)	{
			policeSlowdown	=	false;
			GUIGame.Instance.policeIcon.SetActive(false);
		}

	}


	private	bool	continueDone	=	false;

	public	bool	continueChosen	=	false;

	public  bool bossFightRevive;
	public	Transform	transGo;
	private	float	safetyWait;
	/// <summary>
	/// Runs at most once per run thanks to continueDone. With FASTFFORWARDTESTING it takes the
	/// continue path instead of ending it.
	/// </summary>
	public	void	SkipContinue()	{

		if (continueDone)
			return;

		continueMode	=	Control.CMode.continuedSkipDeath;

		if (Persistence.FASTFFORWARDTESTING)	{
			DoContinue();
		}	else	{
			LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continueDeath);
			continueDone	=	true;
			GUIGame.Instance.EndContinue();
			gameMode.ContinueTimeoutDone();
			AnalyticsManager.Instance.ContinueSkip();
		}
	}

	public Control.CMode continueMode = Control.CMode.none;
	public	enum	CMode {
		none,
		death,
		continuedSkipDeath,
		continuedDoneDeath
	}


	public	bool	isWaitingContinue	=	false;
	/// <summary>
	/// A 0.005 time scale nearly freezes play while the continue offer is shown; DoContinue
	/// restores 1.
	/// </summary>
	public	void	WaitForContinue()	{

		isWaitingContinue	=	true;
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continuePlea );
		GUIIncidentPanel.Instance.HideIncidentPanel();
		ChangeTimeScale(0.005f);
		GUIMission_XP_Menu.Instance.EnterContinue();
	}

	/// <summary>
	/// Revives lastPlayerID, which RemovePlayer sets, so some player must have died before this
	/// runs. The player is respawned with the same number and avatar, and the resurrect effect is
	/// parented to the new player so it follows them.
	/// </summary>
	public	void	DoContinue()	{

		GUIMission_XP_Menu.Instance.DoContinue();

		isWaitingContinue	=	false;
		StatisticsManager.UseContinue();
		GUIGamePause.Instance.ClearPause();
		ChangeTimeScale(1);

		PlayerIdentifier	player	=	lastPlayerID;

		Persistence.SPAWNATTACH.BroadcastMessage("DeletePlayers", player.myPlayerNum, SendMessageOptions.DontRequireReceiver);

		var	whichSfx	=	"resurrect08";
		SoundManager.Instance.BeatPlay(whichSfx, 0);
		SoundManager.Instance.BeatPlay(whichSfx, 0.05f);

		GameObject	newPlayer	=	CreatePlayers.Instance.SpawnPlayer(player.myPlayerNum, player.avt, true, CreatePlayers.SpawnMode.continueSpawn);

		transGo	=	PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.resurrectFX.transform);
		PoolConflictHelper.AddSpawn(transGo);
		transGo.position	=	newPlayer.transform.position;
		transGo.parent	=	newPlayer.transform;

		newPlayer.SendMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
		newPlayer.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		newPlayer.SendMessage("ReviveStart", SendMessageOptions.DontRequireReceiver);

		continueChosen	=	true;
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continueThank);
		LastWordsBubble.Instance.StartGame();
		continueDone	=	true;
		GUIGame.Instance.EndContinue();
	}

	/// <summary>
	/// Space starts or restarts only when Persistence.DEBUGON is set.
	/// </summary>
	void	GetControls()	{
		if (Instance.mode == State.startscreen && Persistence.DEBUGON && Input.GetKeyDown(KeyCode.Space))
					Instance.StartGame();

		if (mode == State.gameover && Input.GetKeyDown(KeyCode.Space) && Persistence.DEBUGON) {
			NavigationFunctions.Instance.ResultRestart();
		}
	}


	public	void	GlitchStart()	{
		// Passes twice the current time scale to the updater as the GlitchEnd delay.
		updater.SetNextFunction("GlitchEnd", 2 * Time.timeScale);
	}

	void	GlitchEnd()	{
	}

	/// <summary>
	/// inGameTime uses unscaled time, so slow motion and the continue freeze do not slow it. In
	/// gameover, speed and baseSpeed.x are zeroed each frame after baseSpeed was restored at the
	/// top of the same frame.
	/// </summary>
	void	Update()	{

		if (!initialised)
			return;
		
		if (mode == State.gameplay && realWavesJumped >= 1)
			inGameTime	+=	Time.unscaledDeltaTime;

		if (Input.GetKeyDown(KeyCode.F))	{
			TestRecorder.isRecordedRun	=	!TestRecorder.isRecordedRun;
			Debug.Log(" TestRecorder.isRecordedRun " 	+	TestRecorder.isRecordedRun);
		}

		GetControls();
		baseSpeed	=	baseSpeedVal;
		if	(mode	==	State.gameover)	{
			WAVESPEED.x	=	0f;
			Control.baseSpeed.x	=	0;
		}	else	if	(waveTime	>	-1)	{
			waveTime	+=	Time.deltaTime;
		}
	}

	/// <summary>
	/// GameTime keeps the last requested scale so UnpauseGame can restore it.
	/// </summary>
	public	void	ChangeTimeScale(float val)	{
 		Persistence.Instance.SetTimeScales(val);
		GameTime	=	val;
	}

	public	void	CheckDiedPlayers()	{
	}

	/// <summary>
	/// Ignored outside play and for players who are not active. The last death hands over to
	/// gameMode.AllPlayersDead; any other death goes to PlayerDied.
	/// </summary>
	public	void	RemovePlayer(PlayerIdentifier	playerIder)	{

		if (mode == State.gameover || mode == State.startscreen)
			return;

		if	(!RemovePlayerFromIngameList(playerIder.myPlayerNum))	{
			return;
		}


		diedPlayers.Add(playerIder);
		currentPlayers--;
		lastPlayerID	=	playerIder;
		lastPlayer	=	playerIder.gameObject;
		_c_Shake.Instance.StartSimpleShake();

		if (currentPlayers == 0)	{
			InGameShotCam.Instance.GameOver(playerIder.gameObject);
			gameMode.AllPlayersDead();
		} else {
			gameMode.PlayerDied();
		}

	}

	public	void	Collected(PoolHelper.Prop	prop, int plr)	{
		if (mode == State.gameover) return;
		gameMode.Collected(prop, plr);
	}

	public	void	StartLevelUpSequence()	{
		XPLevelManager.Instance.RunOver();
		InterstitialsManager.Instance.RunEndRequest();
	}

	public	bool	IsPlayerAlive(int whichPlayer)	{
		return	!(playersInGame[whichPlayer]	==	-1);
	}

	/// <summary>
	/// The continue mode records whether a continue was already used. Time drops to 0.1 for the
	/// death effect. Tutorial runs skip results and records, and basketball skips high scores. A
	/// glitch-field run is checked against both records, and a record needs at least one wave.
	/// </summary>
	public	void	GameOver()	{
		InterstitialsManager.Instance.IsInRun	=	false;

		SoundManager.Instance.BeatPlay("sfx_exp_" + UnityEngine.Random.Range(1, 6));
		SoundManager.Instance.BeatPlay("shot!");

		if (continueDone) continueMode	=	Control.CMode.continuedDoneDeath; else continueMode	=	Control.CMode.death;
		ChangeTimeScale(0.1f);
		if (!shakeOverride)	{
			Persistence.SPAWNATTACH.BroadcastMessage("CallBeenHit", 0.5f, SendMessageOptions.DontRequireReceiver);
			_c_Shake.Instance.StartSlowMoShake();
		}
		if (Spawner.Instance.currentWaveScript != null)
			Spawner.Instance.currentWaveScript.OnCallAllHit();
		Persistence.SPAWNATTACH.BroadcastMessage("TriggerDespawn", SendMessageOptions.DontRequireReceiver);

		if (SnailSignManager.Instance != null)
			SnailSignManager.Instance.SetSnailSign(false);

		ScreenOrientationManager.Instance.GameOver();
		MissionManager.Instance.SaveMissions();

		TeaserContainer.Instance.ClearContainer();

		CoinBank.Instance.GameOverSave();

		mode=	State.gameover;
		MusicManager.Instance.SetPitch(1);
		if (!tutorialRun)	{

			GameRoundsManager.WAVESBEATENLASTRUN	=	wavesBeaten;

			StatisticsManager.Instance.GameResult(wavesBeaten, realWavesJumped, PLAYERS, totalWavesAllPlayers);
			// The clamp applies only to the stored value; StatisticsManager already received the
			// unclamped wavesBeaten.
			if (GameRoundsManager.WAVESBEATENLASTRUN	<	0) GameRoundsManager.WAVESBEATENLASTRUN	=	0;
			if (GameRoundsManager.scoreMode != GameRoundsManager.ScoreType.basketball)	{

				if	(EnvironmentManager.Instance.currentEnvironment	==	EnvironmentManager.Type.glitchField)	{
					if	(wavesBeaten > oldHighscoreGlitchfield	&&	wavesBeaten > 0)	{
						newHiScore	=	true;
						StatisticsManager.statsObject.highestWaveScoreGlitchfield	=	wavesBeaten;
					}

					UM_SocialManager.WriteScoreGlitchfield(wavesBeaten);
				}

				if (wavesBeaten > oldHighscore	&&	wavesBeaten > 0)	{
					newHiScore	=	true;
					StatisticsManager.statsObject.highestWaveScore	=	wavesBeaten;
				}

				UM_SocialManager.WriteNewScore(wavesBeaten);
			}
		}

		GUIGame.Instance.SetGameGuiGroups();
		TutorialManager.Instance.GameOver();
	}
}
