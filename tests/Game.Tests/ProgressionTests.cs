/*
 * Drives missions, XP levels, unlock modules, wave unlocks and tutorials through the start screen
 * and real runs, then reads mission panels, statics and saved PlayerPrefs. BootSaved writes
 * PlayerPrefs and marks the jumping tutorial done before Boot so the start sees them. Restart
 * reloads the same save folder, so a fact can write prefs and check what a new start makes of
 * them. StartRun waits for gameplay; Play jumps walls up to a wave, then stands until game over
 * and waits out the level-up sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Mode = GameRoundsManager.ScoreType;

namespace Game.Tests
{
	/// <summary>Issue 7: missions, XP levels, unlock modules, wave unlocks and tutorials, driven as the start drives them.</summary>
	public class ProgressionTests : Host
	{
		static MissionManager Missions => MissionManager.Instance;
		static string Slot(int i) => Missions.missionList[i].GetType().Name;
		static string[] Progress(int n) => Missions.missionList.Take(n).Select(m => m.panel.progressText.text).ToArray();

		/// <summary>
		/// Asks the current game mode whether mode is open by XP, with scoreMode set to mode for
		/// the call; afterwards it sets highscoreRun back, whatever the mode was before.
		/// </summary>
		static bool ModeOpen(Mode mode)
		{
			GameRoundsManager.scoreMode = mode;
			bool open = Control.Instance.gameMode.NormalXPUnlock();
			GameRoundsManager.scoreMode = Mode.highscoreRun;
			return open;
		}

		/// <summary>A saved game past the onboarding, with these PlayerPrefs.</summary>
		static void BootSaved(params (string key, object value)[] prefs)
		{
			PlayerPrefs.SetInt("tutorial.done.Jumping", 1);
			foreach (var (key, value) in prefs)
				if (value is string text) PlayerPrefs.SetString(key, text); else PlayerPrefs.SetInt(key, (int)value);
			Boot();
		}

		/// <summary>The onboarding as a player does it: both jump, then a held jump takes the coins.</summary>
		static void Onboard()
		{
			foreach (string line in new[] { "key Space", "frames 150", "hold Space 30", "frames 150" }) Run(line);
		}

		static void StartRun()
		{
			Run("press Control ButtonStartGame");
			for (int f = 0; f < 300 && (Control.Instance == null || Control.Instance.mode != Control.State.gameplay); f++) Run("frames 1");
		}

		/// <summary>Jumps each wall up to lastWave, stands until game over, lets the level-up sequence run.</summary>
		static void Play(int lastWave)
		{
			for (int f = 0; f < 60 * 120 && Control.Instance.mode == Control.State.gameplay; f++)
				Run(Control.wave <= lastWave && Start.GameScenes.JumpIn() == 0 ? "key Space" : "frames 1");
			Run("frames 400");
		}

		[Fact]
		public void TheJumpingOnboardingRunsOnAFirstStartToItsEnd()
		{
			Boot();
			Assert.True(TutorialManager.onBoardingBlock && CreatePlayers.Instance.playersList.Count == 2 && !GUIGame.Instance.startScreenGroup.activeSelf);
			Onboard();
			Assert.True(TutorialManager.Instance.TutorialIsDone(TutorialManager.Tutorial.Jumping) && TutorialManager.onBoardingRun && !TutorialManager.onBoardingBlock);
			Assert.True(GUIGame.Instance.startScreenGroup.activeSelf && !ScenesManager.BACKBLOCK && !TutorialManager.Instance.GetCommentsLock());
			// The returning player's tip waits for a second start.
			Assert.False(Object.FindObjectOfType<StartScreenTipManager>().bubble.activeSelf);
			Assert.Empty(Debug.errors);
			Restart();
			Assert.True(!TutorialManager.onBoardingBlock && Object.FindObjectOfType<StartScreenTipManager>().bubble.activeSelf);
		}

		[Fact]
		public void ARunCountsTheMissionsPaysTheirXPAndTheNextMissionTakesTheDoneOnesPlace()
		{
			Boot();
			Onboard();
			// After onboarding the first two slots hold fixed jump missions and the last two are
			// locked.
			Assert.Equal(new[] { "Mission_FIXED1_JumpWaves", "Mission_FIXED2_JumpWaves", "Mission_Locked", "Mission_Locked" }, Enumerable.Range(0, 4).Select(Slot));
			Assert.Equal("Unlocks at level 3", Missions.missionList[2].panel.missionText.text);
			Assert.False(ModeOpen(Mode.wavesCupSingle));
			StartRun();
			Play(13);
			XPLevelManager xp = XPLevelManager.Instance;
			// earned is the XP of the four slots plus 25, the whole XP the run must have given.
			int waves = Control.Instance.wavesBeaten, earned = Enumerable.Range(0, 4).Sum(xp.GetXP) + 25;
			// Slot 0 counts the waves beaten at 5 XP each, e.g. 12 waves give 12 points and 60 XP;
			// slot 1 counts the run's coins.
			Assert.Equal((waves, waves * 5, (int)StatisticsManager.perRunCoinsCollected), (xp.GetPoints(0), xp.GetXP(0), xp.GetPoints(1)));
			// Level 2 with earned - 100 points left means reaching level 2 used 100 XP, e.g. 130
			// earned leaves 30 points.
			Assert.Equal((2, earned - 100), ((int)XPLevelManager.XPLevel, (int)XPLevelManager.XPPoints));
			// Level 2 opens wavesCupSingle but not yet cupSingle.
			Assert.True(ModeOpen(Mode.wavesCupSingle) && !ModeOpen(Mode.cupSingle));
			Assert.True(Missions.missionList[0].isComplete && Missions.missionList[0].rewarded);
			Assert.Equal("1/3", Missions.missionList[1].panel.progressText.text);
			// The level-up panel closes into the navigation bar and the teasers, built once.
			Assert.True(GUILevelUpSequence.Instance.xpUpPanel.activeSelf);
			Run("press GUILevelUpSequence HideXPUpPanel");
			Assert.True(GUILevelUpSequence.Instance.bottomNavBar.activeSelf && !GUILevelUpSequence.Instance.xpUpPanel.activeSelf);
			Assert.Equal(1, TeaserContainer.Instance.transform.childCount);
			Assert.Empty(Debug.errors);

			Run("press Control ButtonStartGame");
			Run("frames 60");
			// Starting the next run puts the third fixed mission in place of the done one in slot
			// 0; slot 1 stays.
			Assert.Equal(("Mission_FIXED3_CatchCoins", "Mission_FIXED2_JumpWaves"), (Slot(0), Slot(1)));
		}

		[Fact]
		public void TheMultijumperMissionCountsAWaveJumpedByTwoPlayersNotACharacterBought()
		{
			BootSaved(("missions.fixedIndex", 4));
			MissionBase mission = Missions.missionList[0];
			Assert.Equal("Mission_FIXED4_SurviveWaveMultijumpers", mission.GetType().Name);
			StatisticsManager.statsObject.totalCharactersForCoins++;
			Run("frames 2");
			Assert.False(mission.isComplete);
			Run("press TogglePlayers ClickTogglePlayers");
			Assert.Equal(2, Control.PLAYERS);
			StartRun();
			Play(1);
			Assert.True(mission.isComplete);
		}

		[Fact]
		public void AMissionIsSkippedForCoinsInThePremiumBuildAndADayOfMissionsEndsInTheTimer()
		{
			BootSaved(("missions.fixedIndex", 5));
			MissionBase first = Missions.missionList[0];
			GUIButtonSkipMissionVideoAd skip = first.panel.skipButton;
			Run("press GUIMission_XP_Menu ShowMissionMenu");
			// Outside the premium build the skip button is not interactable and WatchAdVideo
			// leaves the mission in place.
			Assert.False(skip.videoAdButton.interactable);
			skip.WatchAdVideo();
			Assert.Same(first, Missions.missionList[0]);
			try
			{
				Persistence.PREMIUM = true;
				CoinBank.COINS = 60;
				skip.InitButton();
				Assert.True(skip.videoAdButton.interactable);
				skip.WatchAdVideo();
				// Premium with 60 coins: the skip costs 50, leaving 10, and draws a new mission
				// into the slot.
				Assert.Equal(10, (int)CoinBank.COINS);
				Assert.NotSame(first, Missions.missionList[0]);
			}
			finally { Persistence.PREMIUM = false; }

			// The sixth mission of the day done and paid: its slot waits for the next day.
			foreach (string key in new[] { "missions.slot0.complete", "missions.slot0.rewarded" }) PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.SetInt("missions.completedToday", 6);
			Restart();
			// With slot 0 done and paid and six missions done today, the start shows Mission_Timer
			// instead of a new mission.
			Assert.Equal("Mission_Timer", Slot(0));
			Run("frames 120");
			Assert.Matches(@"^\d+:\d+:\d+$", Missions.missionList[0].panel.timerCounter.text);
			System.DateTime day = Epoch.DateTimeNow().AddDays(-1);
			// The day is stored as year, month and day digits in one int; writing yesterday makes
			// the next start a new day, which frees the slot.
			PlayerPrefs.SetInt("missions.day", day.Year * 10000 + day.Month * 100 + day.Day);
			Restart();
			Assert.NotEqual("Mission_Timer", Slot(0));
		}

		[Fact]
		public void BankersOdysseyAndSpecials3UnlockTheirClassWhenTheirConditionIsMetThenRemoveThemselves()
		{
			BootSaved(("missions.snowCompleted", 5));
			var stats = StatisticsManager.statsObject;
			(stats.totalTicketInGame, stats.propsHit[36], stats.propsHit[27], stats.powerUpsUsed, stats.totalTimePlayedSeconds) = (50, 20, 50, 25, 3600);
			StartRun();
			Play(2);
			CharacterClassData data = CharacterClassData.Instance;
			// After a two-wave run, classes 18 and 31 are full and class 33 holds one character.
			Assert.True(data.FullClassUnlocked(18) && data.FullClassUnlocked(31) && data.ReturnClassCount(33) == 1);
			// The two modules whose conditions were met are gone from the list.
			Assert.DoesNotContain(UnlockModuleManager.Instance.unlockModules, m => m is UnlockModule_Bankers || m is UnlockModule_Odyssey);
			// A full class's module leaves at the next start, an owned class's at the next run.
			Restart();
			StartRun();
			Assert.DoesNotContain(UnlockModuleManager.Instance.unlockModules, m => m.GetType() != typeof(UnlockModule_Base));
		}

		[Fact]
		public void ObstaclesUnlockByTheBestWaveAndTheNewOneIsAnnouncedInTheRun()
		{
			BootSaved();
			StartRun();
			GUIInGameNewUnlock sign = null;
			string status = null, wave = null;
			bool shownAtThePlayers = false;
			for (int f = 0; f < 60 * 60 && Control.wave <= 4; f++)
			{
				Run(Start.GameScenes.JumpIn() == 0 ? "key Space" : "frames 1");
				// On the first frame a sign exists, keeps the announce text and the sign's parent
				// name, which names its wave.
				if (sign == null && (sign = Object.FindObjectOfType<GUIInGameNewUnlock>()) != null) (status, wave) = (Object.FindObjectOfType<AnnounceUnlock>().GetComponent<TMPro.TextMeshProUGUI>().text, sign.transform.parent.name);
				// Records whether the sign was active at or past the players' x on any frame.
				shownAtThePlayers |= sign != null && sign.go.activeInHierarchy && sign.transform.position.x >= CreatePlayers.Instance.transform.position.x;
			}
			// The sign shows until its wave has passed the players, then goes back to the pool with the wave: the next unlock's wave gets it again.
			Assert.True(shownAtThePlayers);
			Assert.StartsWith("wave 1", wave);
			Assert.StartsWith("wave 2", sign.transform.parent.name);
			// The status text reads the translated next-unlock phrase followed by wave 5.
			Assert.Equal(TranslationManager.GetUITranslation("game_wave_unlock_next") + " 5", status);
			Play(-1);
			Restart();
			// The best wave reached leaves the saved unlock index at 2 and the status pointing at
			// wave 9.
			Assert.Equal(2, WaveUnlocks.WAVEUNLOCKINDEX);
			Assert.EndsWith(" 9", Control.Instance.unlockStatusText);
		}

		[Fact]
		public void TheSuperpowerPanelOfTheSkillsClassChickensClosesAfterThreeJumps()
		{
			BootSaved();
			StartRun();
			GameObject panel = GUIIncidentPanel.Instance.incidentPanel;
			// Jumps every wall until the incident panel opens, within 3600 frames; it must open on
			// wave 3.
			for (int f = 0; f < 60 * 60 && !panel.activeSelf; f++) Run(Start.GameScenes.JumpIn() == 0 ? "key Space" : "frames 1");
			Assert.Equal(("Superpower training!", 3), (GUIIncidentPanel.Instance.title.text, Control.wave));
			// Player 1 hops whenever it stands: the third hop closes the panel.
			PlayerController first = CreatePlayers.Instance.playersList[0].myPlayerController;
			int hops = 0;
			for (int f = 0; f < 60 * 10 && panel.activeSelf; f++)
				if (first.grounded) { Run("key Alpha1"); hops++; } else Run("frames 1");
			Assert.Equal((3, false), (hops, panel.activeSelf));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheMultipleCharactersTutorialLeadsThroughTheModeSelection()
		{
			BootSaved();
			Run("key J");
			Assert.Equal(GuiOverlayWindowManager.Panel.transitionMulitplayer, GuiOverlayWindowManager.Instance.currentPanel);
			Run("press Control SetModeSelection true");
			Run("frames 2");
			// Opening the mode selection moves the tutorial to its pressPlay step; closing it
			// completes the tutorial.
			Assert.Equal(Tutorial_MultipleCharacters.Steps.pressPlay, Tutorial_MultipleCharacters.Instance.currentStep);
			Run("press Control SetModeSelection false");
			Assert.True(TutorialManager.Instance.TutorialIsDone(TutorialManager.Tutorial.MultipleCharacters));
			Assert.False(ScenesManager.BACKBLOCK || GuiOverlayWindowManager.Instance.panelActive);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void ThePoolDrawsOnlyMissionsWithinTheSlotLimitsNeverTwiceAndByTheirWeight()
		{
			BootSaved(("missions.fixedIndex", 5));
			var drawn = new System.Collections.Generic.List<MissionBase>();
			for (int i = 0; i < 300; i++)
			{
				// Alternate skips redraw slot 0 and slot 1, 300 draws in all, and the two slots
				// never hold the same type.
				Missions.SkipMission(i % 2);
				drawn.Add(Missions.missionList[i % 2]);
				Assert.NotEqual(Slot(1), Slot(0));
			}
			Assert.Contains(drawn, m => m is Mission_CatchRegularProps_oneRun && m.propID == 27 && m.GetTarget() == 3);
			// Two open slots: missions that need three or four stay out; weight 3 comes more often than weight 1.
			Assert.DoesNotContain(drawn, m => m is Mission_CatchSpecialProps || m is Mission_CatchSpecialProps_oneRun || m is Mission_CatchPassengers_SpecialClass);
			int rare = drawn.Count(m => m is Mission_SkillActions_oneRun);
			// Each of three common mission types is drawn more often than the rare SkillActions
			// one.
			Assert.True(new[] { typeof(Mission_JumpWaves), typeof(Mission_JumpWaves_oneRun), typeof(Mission_CatchRegularProps) }.All(t => drawn.Count(m => m.GetType() == t) > rare));

			// Level 7 opens the locked slots, and the missions that need four slots join the pool.
			PlayerPrefs.SetInt("xp.level", 7);
			Restart();
			Assert.DoesNotContain(Missions.missionList, m => m is Mission_Locked);
			for (int i = 0; i < 100 && !Missions.missionList.Any(m => m is Mission_CatchSpecialProps_oneRun); i++) Missions.SkipMission(0);
			Assert.Contains(Missions.missionList, m => m is Mission_CatchSpecialProps_oneRun);
		}

		[Fact]
		public void OneRunMissionsCountWithinARunAndLifetimeMissionsAcrossRuns()
		{
			// Slot 0 counts prop 2 across runs up to 15, slot 1 counts it within one run up to 6,
			// and slot 2 holds a fixed jump mission.
			BootSaved(("xp.level", 3), ("missions.slot2.type", "Mission_FIXED2_JumpWaves"),
				("missions.slot0.type", "Mission_CatchRegularProps"), ("missions.slot0.propID", 2), ("missions.slot0.propAmount", 15),
				("missions.slot1.type", "Mission_CatchRegularProps_oneRun"), ("missions.slot1.propID", 2), ("missions.slot1.propAmount", 6));
			StartRun();
			Play(2);
			Assert.Equal(new[] { "2/15", "2/6", "0/3" }, Progress(3));
			StartRun();
			Play(1);
			// The second run catches one more prop 2: the lifetime mission goes from 2 to 3 of 15,
			// while the one-run mission starts over and shows 1/6.
			Assert.Equal(new[] { "3/15", "1/6", "0/3" }, Progress(3));
		}
	}
}
