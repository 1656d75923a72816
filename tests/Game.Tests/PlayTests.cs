using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Modes = GameRoundsManager.ScoreType;
using Power = PowerupManager.PowerUpType;

namespace Game.Tests
{
	/// <summary>Issue 5: the game modes, the chicken letters, the power-ups, an incident, the swipe scene, the team rules.</summary>
	public class PlayTests : Host
	{
		static Control C => Control.Instance;

		static void StartRun() => Run("press Control ButtonStartGame");

		/// <summary>The players hop (number keys held) each wall while the wave count is at most lastWave, until the run or round ends or stop.</summary>
		static void Play(int lastWave, Func<bool> stop, params int[] players)
		{
			for (int f = 0; f < 60 * 120 && C != null && C.mode == Control.State.gameplay && !stop(); f++)
				if (Control.wave <= lastWave && Start.GameScenes.JumpIn() == 0) Hop(players); else Run("frames 1");
		}

		static void Hop(params int[] players)
		{
			foreach (int p in players) EngineHost.SetKey(KeyCode.Alpha1 + p, true);
			Run("frames 20");
			foreach (int p in players) EngineHost.SetKey(KeyCode.Alpha1 + p, false);
		}

		static void Players(int n)
		{
			for (int i = 0; i < 4 && Control.PLAYERS != n; i++) Run("press TogglePlayers ClickTogglePlayers");
			Assert.Equal(n, CreatePlayers.Instance.playersList.Count(p => p != null));
		}

		static void Choose(Power p) => Run("press PowerupManager ChoosePowerUp " + (int)p);

		[Fact]
		public void EachGameModeIsChosenInTheMenuAndPlayedToItsRoundOrGameEndWithItsScoring()
		{
			PlayerPrefs.SetInt("xp.level", 19);
			Boot();
			CharacterBank.Instance.UnlockCardSet(0);
			Players(4);
			Run("press TogglePlayers ClickTogglePlayers");
			Assert.Equal(2, Control.PLAYERS);
			foreach (Modes mode in Enum.GetValues<Modes>().Skip(1))
			{
				Run("press GUIModeMenuManager NextMode 1");
				Assert.Equal(mode, GameRoundsManager.scoreMode);
				int caught = StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.coin];
				StartRun();
				// Player 2 never hops; player 1 hops the walls up to the mode's wave. In basketball player 1's held hop drops
				// back through the hoop and scores, player 2's short hop only rises into it.
				if (mode == Modes.basketball) { EngineHost.SetKey(KeyCode.Alpha1, true); Run("hold Alpha2 5"); Hop(0); }
				Play(mode == Modes.coinCupTeam ? 3 : mode == Modes.peopleSnatchTeam ? 5 : 1, () => false, 0);
				int[] s = C.gameMode.teamMode ? GameRoundsManager.TEAMSCORE : GameRoundsManager.PLAYERSCORE;
				int first = mode == Modes.coinCupTeam ? StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.coin] - caught : mode == Modes.peopleSnatchTeam ? 5 : 1;
				Assert.Equal((mode, first, 0, Control.State.gameover), (mode, s[0], s[1], C.mode));
				Assert.Equal(mode == Modes.peopleSnatchTeam ? GameRoundsManager.StatusType.gameOver : mode == Modes.basketball ? GameRoundsManager.StatusType.none : GameRoundsManager.StatusType.roundOver, GameRoundsManager.roundEndStatus);
				if (mode == Modes.basketball || mode == Modes.peopleSnatchTeam)
					Assert.Contains(mode == Modes.basketball ? "Player 1 " : " Left ", GuiMultiplayerEndMessages.Instance.description.text);
				if (mode == Modes.wavesCupTeamSpeedUp)
				{
					// The next round starts by itself, the scores kept, from the wave the last one reached.
					for (int f = 0; f < 600 && (C == null || C.mode != Control.State.gameplay); f++) Run("frames 1");
					Assert.Equal((3, 1), (Control.wave, GameRoundsManager.TEAMSCORE[0]));
					break;
				}
				Run("press ToStartScreen GoHome");
				for (int f = 0; f < 300 && (C == null || C.gameMode == null); f++) Run("frames 1");
				Run("frames 5");
			}
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheChickenLettersCaughtInARunMakeTheChickenSuperpower()
		{
			Boot();
			StatisticsManager.statsObject.totalGamesStarted = 5;
			CharacterBank.Instance.UnlockCardSet(0);
			Players(4);
			CoinBank.Instance.AddPowerups(1);
			Choose(Power.chickenCharacters);
			StartRun();
			Play(99, () => CHICKENManager.CHICKENPOWER, 0, 1, 2, 3);
			Assert.All(GUI_CHICKENPOWER.Instance.chickenchararcters, l => Assert.True(l.activeSelf));
			Assert.Equal((true, "Chicken power!"), (GUIIncidentPanel.Instance.incidentPanel.activeSelf, GUIIncidentPanel.Instance.title.text));
			Assert.All(CreatePlayers.Instance.playersList, p => Assert.False(p.myPlayerController.grounded));
			Play(99, () => !GUIIncidentPanel.Instance.incidentPanel.activeSelf, 0, 1, 2, 3);
			Assert.Equal((Control.State.gameplay, true), (C.mode, CHICKENManager.CHICKENPOWER));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void ThePowerUpChosenOnTheStartScreenIsInForceForTheRun()
		{
			Boot();
			Choose(Power.wonkyWaves);
			Assert.Equal(Power.nopowerupInUse, PowerupManager.CURRENTPOWERUP);
			CoinBank.Instance.AddPowerups(3);
			Choose(Power.wonkyWaves);
			Choose(Power.superBoost);
			Assert.Equal((Power.wonkyWaves, 2), (PowerupManager.CURRENTPOWERUP, (int)CoinBank.POWERUPS));
			// Wonky waves: each wave adds one to three to the count.
			StartRun();
			for (int i = 0; i < 20; i++)
			{
				int wave = Control.wave;
				C.ForceEndWave();
				Assert.InRange(Control.wave - wave, 1, 3);
			}
			Assert.True(Control.wave > 21);

			// Super boost: the run starts half the last run's waves further on, and the players outlast the first wall.
			StatisticsManager.statsObject.lastRunMiddled = 10;
			Restart();
			Choose(Power.superBoost);
			StartRun();
			Assert.Equal(6, Control.wave);
			Play(-1, () => false);
			Assert.Equal((1, 6), (C.realWavesJumped, C.wavesBeaten));

			// No slow-down waves: the slow wave that comes surely within fifteen waves from the fourth on never comes.
			foreach (bool power in new[] { true, false })
			{
				Restart();
				if (power) Choose(Power.noSlowDownWaves);
				StartRun();
				C.SetWave(4);
				for (int i = 0; i < 15 && Spawner.Instance.currentSpawnMode == Spawner.SpawnMode.regular; i++) C.ForceEndWave();
				Assert.Equal(power, Spawner.Instance.currentSpawnMode == Spawner.SpawnMode.regular);
			}

			// Super boost past a best of ten: the run passes the record at once and celebrates it.
			(StatisticsManager.statsObject.lastRunMiddled, StatisticsManager.statsObject.highestWaveScore) = (20, 10);
			Restart();
			CoinBank.Instance.AddPowerups(1);
			Choose(Power.superBoost);
			StartRun();
			Play(-1, () => C.realWavesJumped > 0);
			Assert.Equal(EnvironmentManager.Type.highscoreReward, EnvironmentManager.Instance.currentEnvironment);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheMonolithIncidentTurnsTheWeatherShowsItsPanelAndTheRunGoesOn()
		{
			Boot();
			StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.monolith] = 20;
			StartRun();
			EnvironmentManager em = EnvironmentManager.Instance;
			Assert.Equal(EnvironmentManager.Type.watery, em.currentEnvironment);
			Play(3, () => C.incidentHappened, 0, 1);
			Assert.Equal((EnvironmentManager.Type.moon, true, -45f), (em.currentEnvironment, em.enviroGeometry[(int)EnvironmentManager.Type.moon].activeSelf, Physics.gravity.y));
			Assert.Equal(("The monolith!", true, true), (GUIIncidentPanel.Instance.title.text, GUIIncidentPanel.Instance.incidentPanel.activeSelf, C.incidentSpawnWaiting));
			int wave = Control.wave;
			Play(3, () => !C.incidentHappened, 0, 1);
			Assert.Equal((false, false, wave + 1), (GUIIncidentPanel.Instance.incidentPanel.activeSelf, em.weatherblock, Control.wave));
			Play(3, () => false, 0, 1);
			Assert.Equal((Control.State.gameover, 1), (C.mode, CharacterClassData.Instance.ReturnClassCount(33)));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheSwipeSceneSlidesThePlayersToTheFingerItsPhoneControllerSwipesAndItsBeatRuns()
		{
			Boot();
			Run("press EnvironmentManager HardSetWeather swipeScene");
			Camera cam = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
			Vector2 Ground(float z) => cam.WorldToScreenPoint(new Vector3(0, 0, z));
			float Nearest(float z) => CreatePlayers.Instance.playersList.Select(p => p.transform.position.z).OrderBy(p => Mathf.Abs(p - z)).First();
			// The finger's (nearest) player slides to it, within its row; a swipe up presses the phone's up button.
			EngineHost.SetTouch(Ground(-2));
			Run("frames 60");
			Assert.Equal(-2f, Nearest(-2), 2);
			EngineHost.SetTouch(Ground(-2) + new Vector2(0, 60));
			Run("frames 2");
			Assert.Equal((true, false), (WIFIClientBridge.Instance.button2.pressed, WIFIClientBridge.Instance.button3.pressed));
			// A held swipe presses once, then again only after the repeat wait.
			Run("frames 1");
			Assert.False(WIFIClientBridge.Instance.button2.pressed);
			EngineHost.SetTouch(Ground(-6));
			Run("frames 60");
			Assert.Equal(-2.55f, Nearest(-6), 2);
			EngineHost.ClearTouches();
			Run("frames 2");
			Assert.False(WIFIClientBridge.Instance.button2.pressed || WIFIClientBridge.Instance.button3.pressed);

			// The beat: a hi-hat on each sixteenth step, with the bass drum (at its pitch) on every fourth.
			string beat = "";
			for (int f = 0; f < 120; f++)
			{
				int before = SoundManager.Instance.soundsPlayed;
				Run("frames 1");
				int played = SoundManager.Instance.soundsPlayed - before;
				if (played > 0) beat += SoundManager.Instance.lastPlayed + SoundManager.Instance.lastPitch + played + " ";
			}
			Assert.Matches("^(HH11 ){0,3}(BD0.82 (HH11 ){3})+(BD0.82 (HH11 ){0,2})?$", beat);
			Assert.InRange(beat.Split(' ').Length, 16, 18);

			// In another weather the finger slides nobody and the beat is still.
			Run("press EnvironmentManager HardSetWeather watery");
			Run("frames 10");
			string Row() => string.Join(" ", CreatePlayers.Instance.playersList.Select(p => p.transform.position.z)) + " " + SoundManager.Instance.soundsPlayed;
			string row = Row();
			EngineHost.SetTouch(Ground(2));
			Run("frames 60");
			Assert.Equal(row, Row());
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void InTheFaithCupAFallenPlayerComesBackAtTheWaveEndOnlyWhileATeammateLives()
		{
			PlayerPrefs.SetInt("xp.level", 19);
			Boot();
			CharacterBank.Instance.UnlockCardSet(0);
			Run("press GUIModeMenuManager NextMode " + (int)Modes.wavesCupTeamFaith);
			Players(4);
			StartRun();
			// Player 1 hops, 2 falls beside it, 3 and 4 fall in the other team.
			Play(1, () => Control.wave > 1, 0);
			Assert.Equal((2, "1 1 -1 -1"), (C.currentPlayers, string.Join(" ", C.playersInGame.Take(4))));
			Assert.False(CreatePlayers.Instance.playersList[1].myPlayerController.dead);
			Assert.Empty(Debug.errors);
		}
	}
}
