/*
 * Plays whole runs through scripted input and checks the state they leave behind. Each test boots
 * through the shared host, then StartRun presses the start button and steps frames until the
 * control is in gameplay. Play then steps frames, holding Space whenever JumpIn() reports zero,
 * and afterwards the tests assert on the static state of Control, CoinBank, StatisticsManager and
 * the missions. Other tests call SetWave, RegisterWave, EndWave and ForceEndWave directly to check
 * the speed curve and the wave counting. Boot has to run first, because every helper reads
 * Control.Instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Issue 5: the boot to the start screen, a highscore run, and the rules of the run, driven as the start drives them.</summary>
	public class RunTests : Host
	{
		static void StartRun()
		{
			Start.Program.Press("Control", "ButtonStartGame");
			// Steps at most 300 single frames; if gameplay is never reached the loop just ends and
			// the later assertions fail instead.
			for (int f = 0; f < 300 && Control.Instance.mode != Control.State.gameplay; f++) Run("frames 1");
		}

		/// <summary>Jumps each wall (a held Space at the moment the start's state names) while the wave count is at most lastWave, then stands still until the player dies.</summary>
		static float Play(int lastWave)
		{
			// Keeps the highest WAVESPEED.x seen on any frame, sampled before that frame runs.
			float fastest = 0;
			// Stops after 7200 frames, when the mode leaves gameplay, or when a continue is
			// waiting with time slowed below 1, so a continue offer also ends the play.
			for (int f = 0; f < 60 * 120 && Control.Instance.mode == Control.State.gameplay && !(Control.Instance.isWaitingContinue && Time.timeScale < 1); f++)
			{
				fastest = Mathf.Max(fastest, Control.WAVESPEED.x);
				// Once the wave count passes lastWave no more jumps are made, so the next wall
				// kills the player.
				Run(Control.wave <= lastWave && Start.GameScenes.JumpIn() == 0 ? "hold Space 20" : "frames 1");
			}
			return fastest;
		}

		[Fact]
		public void BootsToTheStartScreenWithThePlayersSpawned()
		{
			Control control = Boot();
			Assert.Equal("FIREPUNCHD", EngineHost.ActiveScene);
			Assert.Equal(Control.State.startscreen, control.mode);
			Assert.Equal(ScenesManager.GScenes.game, ScenesManager.Instance.currentScene);
			// Only non-null players that are active in the hierarchy are counted.
			Assert.Equal(Control.PLAYERS, CreatePlayers.Instance.playersList.Count(p => p != null && p.gameObject.activeInHierarchy));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void AHighscoreRunJumpsWavesCollectsAndEndsInGameOverWithTheHighScoreSaved()
		{
			Boot();
			StartRun();
			float fastest = Play(5);
			Control control = Control.Instance;
			Assert.Equal(Control.State.gameover, control.mode);
			Assert.Equal(5, control.wavesBeaten);
			// Remap(6, 0, 30, 35, 110) = 6 / 30 × 75 + 35 = 50, the first-segment speed at wave 6,
			// compared to two decimals.
			Assert.Equal(Remap(6, 0, 30, 35, 110), fastest, 2);
			// Requires the whole coin balance to come from this run, which holds on a fresh boot.
			Assert.True(CoinBank.COINS > 0 && CoinBank.COINS == StatisticsManager.perRunCoinsCollected);
			// Each wall's prop: barricades on the first walls, then the statues and trees unlocked at waves 2 and 4.
			int[] hit = StatisticsManager.statsObject.propsHit;
			Assert.Equal((3, 1, 1), (hit[(int)PoolHelper.Prop.barricades], hit[(int)PoolHelper.Prop.statues], hit[(int)PoolHelper.Prop.trees]));
			Assert.Empty(Debug.errors);

			Restart();
			// Read after Restart, so the best wave has to have been saved.
			Assert.Equal(5, StatisticsManager.statsObject.highestWaveScore);
		}

		[Fact]
		public void TheWallsCarryTheRegularPropsInTurnAndARegularPropMissionCountsItsProp()
		{
			// Set before Boot so the mission manager starts from a fixed index; the loop below
			// then skips slot 0 until it holds a regular-prop mission.
			PlayerPrefs.SetInt("missions.fixedIndex", 5);
			Boot();
			while (!(MissionManager.Instance.missionList[0] is Mission_CatchRegularProps)) MissionManager.Instance.SkipMission(0);
			MissionBase mission = MissionManager.Instance.missionList[0];
			StartRun();
			// Fifteen walls, each jumped with a held jump.
			for (int f = 0; f < 60 * 120 && Control.wave < 15 && Control.Instance.mode == Control.State.gameplay; f++)
				Run(Start.GameScenes.JumpIn() == 0 ? "hold Space 20" : "frames 1");
			int[] hit = StatisticsManager.statsObject.propsHit;
			// At least four of these five prop indices must have been hit at least once.
			Assert.True(new[] { 2, 3, 4, 6, 27 }.Count(p => hit[p] > 0) >= 4);
			// The mission's progress must equal the hit count of its own prop.
			Assert.True(mission.current > 0 && mission.current == hit[mission.propID]);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheHighScoreIsKeptWhenTheProgramEndsOnTheResultScreenWithoutQuitting()
		{
			Boot();
			StartRun();
			Play(1);
			Run("frames 60");
			int best = StatisticsManager.statsObject.highestWaveScore;
			// The program ends on the result screen without quitting, and starts again.
			EngineHost.Reset();
			// Reset drops the data path, so it is pointed back at the test save folder before the
			// second Boot reads the save.
			Application.persistentDataPath = saveFolder;
			Boot();
			Assert.True(best > 0);
			Assert.Equal(best, StatisticsManager.statsObject.highestWaveScore);
		}

		/// <summary>
		/// Maps v linearly from [a, b] onto [c, d]; for example, Remap(15, 0, 30, 35, 110) = 72.5,
		/// the table value for wave 15.
		/// </summary>
		static float Remap(float v, float a, float b, float c, float d) => (v - a) / (b - a) * (d - c) + c;

		[Fact]
		public void TheSpeedCurveRunsInThreeSegmentsWithAFloorAndTheReductionFactor()
		{
			Control control = Boot();
			// The slope is 2.5 per wave up to wave 30, 20 per 40 waves up to 110, and 20 per 55
			// waves after that.
			foreach (var (wave, speed) in new[] { (0, 35f), (15, 72.5f), (30, 110f), (70, 130f), (110, 150f), (165, 170f), (220, 190f) })
			{
				control.SetWave(wave);
				Assert.Equal(speed, Control.WAVESPEED.x, 3);
			}
			// Halving at wave 30 gives 55, but at wave 0 the expected value is baseSpeed.x, not
			// half of it.
			control.SpeedReductionFactor = 0.5f;
			control.SetWave(30);
			Assert.Equal(55f, Control.WAVESPEED.x, 3);
			control.SetWave(0);
			Assert.Equal(Control.baseSpeed.x, Control.WAVESPEED.x, 3);
			control.SpeedReductionFactor = 0.8f;
			// With the chicken power on, the 0.8 factor is applied twice (0.8² = 0.64). The flag
			// is cleared again right after SetWave so it does not carry into the other tests.
			CHICKENManager.CHICKENPOWER = true;
			control.SetWave(30);
			CHICKENManager.CHICKENPOWER = false;
			Assert.Equal(110f * 0.64f, Control.WAVESPEED.x, 3);
		}

		[Fact]
		public void AWaveEndsWhenItsLastElementEnds()
		{
			Control control = Boot();
			StartRun();
			int wave = Control.wave, open = control.waveElements;
			control.RegisterWave();
			// RegisterWave adds one open element, so ending only the elements counted before it
			// leaves one still open, and the wave does not advance.
			for (int i = 0; i < open; i++) control.EndWave();
			Assert.Equal((wave, 0), (Control.wave, control.realWavesJumped));
			control.EndWave();
			Assert.Equal((wave + 1, 1), (Control.wave, control.realWavesJumped));
			control.RegisterWave();
			// Ends the wave at once, even though an element is still registered.
			control.ForceEndWave();
			Assert.Equal((wave + 2, 2), (Control.wave, control.realWavesJumped));
			control.waveElements = 0;
			// With no open elements, EndWave does not advance the wave.
			control.EndWave();
			Assert.Equal(wave + 2, Control.wave);
		}

		[Fact]
		public void TheContinueIsOfferedOncePerRunFromTheSecondRunOn()
		{
			Control control = Boot();
			StartRun();
			// In the first run no continue is offered, so standing still ends in game over.
			Play(0);
			Assert.Equal(Control.State.gameover, control.mode);

			Run("press Control ButtonStartGame");
			Run("frames 300");
			// Read again after the restart, because the test takes the run's control from
			// Control.Instance afresh.
			control = Control.Instance;
			Assert.Equal(Control.State.gameplay, control.mode);
			Play(0);
			Assert.True(control.isWaitingContinue && control.mode == Control.State.gameplay, "no continue offer in the second run");
			// Leaving the offer unanswered for 250 frames ends the run.
			Run("frames 250");
			Assert.Equal(Control.State.gameover, control.mode);

			Run("press Control ButtonStartGame");
			Run("frames 300");
			control = Control.Instance;
			Play(0);
			Assert.True(control.isWaitingContinue);
			control.DoContinue();
			Assert.Equal((Control.State.gameplay, 1, 1f), (control.mode, control.currentPlayers, Time.timeScale));
			// After a run has used its continue, dying ends it in game over.
			Play(0);
			Assert.Equal(Control.State.gameover, control.mode);
			Assert.Empty(Debug.errors);
		}
	}
}
