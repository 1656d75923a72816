/*
 * Drives screens, overlays, pause, options, orientation and the mode menu through scripted press,
 * key, frames and screen commands. Small helpers report whether a scene root or an overlay panel
 * is active, format the screen history, and tell whether a transition is still running. BootPlayed
 * marks the jumping tutorial done and the seasonal gift redeemed before booting, so that neither
 * gets in the way. Tests that change statics such as TOUCHDEVICE, REALDEVICE or IPHONEX put the
 * old values back in finally blocks, so the next test in the process starts from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = ScenesManager.GScenes;
using O = DirtyOptionsButtonManager.Options;
using P = GuiOverlayWindowManager.Panel;

namespace Game.Tests
{
	/// <summary>Issue 6: screens, overlays, pause, options, orientation and the mode menu, driven as the start drives them.</summary>
	public class ScreenTests : Host
	{
		static ScenesManager Screens => ScenesManager.Instance;
		static GuiOverlayWindowManager Overlay => GuiOverlayWindowManager.Instance;
		/// <summary>
		/// Indexes GUIScenes by the scene's enum value and reads that root's own active flag.
		/// </summary>
		static bool Shown(S s) => Screens.GUIScenes[(int)s].activeSelf;
		/// <summary>
		/// Gives the current screen, then the history in order; for example, "singleReveal: game
		/// cardCollection".
		/// </summary>
		static string History => Screens.currentScene + ": " + string.Join(" ", Screens.scenesHistory);
		static bool Fading => TransitionManager.Instance.IsTransitioning();
		static bool Open(P p) => Overlay.panels[(int)p].activeSelf;
		/// <summary>
		/// Puts the joined errors in the failure message, so a failing test lists them.
		/// </summary>
		static void NoErrors() => Assert.True(Debug.errors.Count == 0, string.Join("\n", Debug.errors));

		/// <summary>A start of a player past the onboarding and the seasonal gift: on a phone the one blocks Back, the other takes the overlay.</summary>
		static void BootPlayed()
		{
			// The key is built from the Jumping value of the tutorial enum.
			PlayerPrefs.SetInt("tutorial.done." + TutorialManager.Tutorial.Jumping, 1);
			PlayerPrefsX.SetBool(SeasonalRewardManager.seasonalRewardKey, true);
			Boot();
		}

		static void Go(string press)
		{
			Run("press " + press);
			// 50 frames cover a whole transition; the first test sees it fade for 20 frames and
			// end by 50.
			Run("frames 50");
		}

		static void StartRun()
		{
			Run("press Control ButtonStartGame");
			for (int f = 0; f < 300 && Control.Instance.mode != Control.State.gameplay; f++) Run("frames 1");
		}

		/// <summary>Jumps the walls until `jumps` waves are beaten, then stands until the run ends.</summary>
		static void Play(int jumps)
		{
			// Capped at 7200 frames. Space is pressed for one frame only when JumpIn() is zero and
			// fewer than `jumps` waves are beaten.
			for (int f = 0; f < 7200 && Control.Instance.mode == Control.State.gameplay; f++)
				Run(Control.Instance.wavesBeaten < jumps && Start.GameScenes.JumpIn() == 0 ? "key Space" : "frames 1");
		}

		[Fact]
		public void ScreensChangeInFourPhasesAndGoBackAlongTheHistory()
		{
			BootPlayed();
			Run("press ScenesManager ToOptions");
			// Straight after the request the old GUI is still up and the new one is not yet shown.
			Assert.True(Fading && Shown(S.gameGui) && !Shown(S.optionsGui));
			Run("frames 20");
			// 20 frames in, the screens have been swapped while the fade is still running.
			Assert.True(Fading && !Shown(S.gameGui) && !Shown(S.game) && Shown(S.options) && Shown(S.optionsGui));
			Run("frames 30");
			Assert.False(Fading);
			Go("GUI_Button_OptionsToWIFIController DoClick");
			Assert.True(Shown(S.controllerGui) && !Shown(S.optionsGui));
			// Escape on the controller screen goes back to options.
			Run("key Escape");
			Run("frames 50");
			Assert.Equal(S.options, Screens.currentScene);
			Go("ScenesManager GlobalBack");
			// Back from options clears the history down to the game.
			Assert.True(History == "game: game" && Shown(S.gameGui) && Shown(S.game) && !Shown(S.optionsGui));
			Go("ScenesManager ToCardCollection");
			Go("ScenesManager ToSingleReveal");
			Assert.True(History == "singleReveal: game cardCollection" && Shown(S.singleReveal) && !Shown(S.cardCollection));
			Go("ScenesManager GlobalBack");
			Assert.Equal("cardCollection: game", History);
			Go("ScenesManager ToPachinko");
			// Back from pachinko, which was opened from the card collection, lands on the game.
			Go("ScenesManager GlobalBack");
			Assert.True(History == "game: game" && Shown(S.gameGui) && !Shown(S.pachinko));
			NoErrors();
		}

		[Fact]
		public void ARequestDuringATransitionIsDroppedBackSkipsTheCurrentScreenAndLeavingARunForTheControllerReloads()
		{
			BootPlayed();
			Run("press ScenesManager ToLanguageChange");
			// Sent while the language change is still fading in, so it is dropped and the history
			// keeps languageChange as its last entry.
			Go("ScenesManager ToOptions");
			Assert.Equal("languageChange: game languageChange", History);
			// Back passes over that last entry, which is the current screen, and lands on the
			// game.
			Go("ScenesManager GlobalBack");
			Assert.Equal("game: game", History);
			StartRun();
			Control run = Control.Instance;
			Go("ScenesManager ToController");
			Go("GUI_GlobalBackWIFI DoClick");
			// The old control compares equal to null, Unity's test for a destroyed object, so the
			// game was reloaded to the start screen.
			Assert.True(run == null && Control.Instance.mode == Control.State.startscreen);
			NoErrors();
		}

		[Fact]
		public void OverlaysOpenWithTheirTextsAfterTheirDelayAndCloseWithTheirCallback()
		{
			BootPlayed();
			Run("press NEWSManager ShowNews");
			// The news opens with a title and without the shared close button.
			Assert.True(NEWSManager.newsOpen && Open(P.news) && Overlay.panels[(int)P.news].GetComponent<GUIOverlayWindowNEWS>().title.text != "" && !Overlay.closeButton.activeSelf);
			Run("press GUIOverlayWindowNEWS NewsClose");
			Assert.False(NEWSManager.newsOpen || Overlay.panelActive || Open(P.news));
			// With a 0.5 s delay the panel is accepted at once but shown later; 35 frames are
			// enough for it to appear.
			Assert.True(Overlay.ShowGenericPanel(0.5f, "modalWindow_firstDuplicate_title", "modalWindow_firstDuplicate_msg"));
			Run("frames 35");
			Assert.True(Open(P.generic) && Overlay.genericTitle.text == TranslationManager.GetUITranslation("modalWindow_firstDuplicate_title") && Overlay.genericMessage.text != "");
			Run("press GuiOverlayWindowManager HidePanels");

			// At a new high score on a phone that got a gift the share panel opens 2.6 s after the game over; its close goes on to the level-up.
			bool touch = Control.TOUCHDEVICE;
			// The old value is put back in the finally block.
			Control.TOUCHDEVICE = true;
			try
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("present.countReceived", 1);
				StartRun();
				Play(1);
				int xp = XPLevelManager.XPPoints;
				// 140 frames after the game over another overlay is up, and the share panel is not
				// yet open.
				Run("frames 140");
				Assert.True(Overlay.panelActive && !Open(P.scoreShare));
				Run("frames 20");
				// The level-up XP has not been granted while the share panel is open.
				Assert.True(Open(P.scoreShare) && GUIGame.Instance.photoShareHint.activeSelf && XPLevelManager.XPPoints == xp);
				Run("press GuiOverlayWindowManager HidePanels");
				// Closing runs the callback, which grants the XP.
				Assert.True(!Overlay.panelActive && !Overlay.window.activeSelf && XPLevelManager.XPPoints > xp);
			}
			finally { Control.TOUCHDEVICE = touch; }
			NoErrors();
		}

		[Fact]
		public void AShareHintRefusedByAnOpenPanelGoesOnToTheLevelUpAtOnce()
		{
			BootPlayed();
			bool touch = Control.TOUCHDEVICE;
			Control.TOUCHDEVICE = true;
			try
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("present.countReceived", 1);
				StartRun();
				// Opened with no delay during the run, so the generic panel is still up when the
				// run ends.
				Assert.True(Overlay.ShowGenericPanel(0, "modalWindow_firstDuplicate_title", "modalWindow_firstDuplicate_msg"));
				int xp = XPLevelManager.XPPoints;
				Play(1);
				// With the share hint refused, the XP is granted at once and the generic panel
				// stays.
				Assert.True(Control.Instance.newHiScore && Open(P.generic) && !OverlayOptionsManager.scoreShareExplain && XPLevelManager.XPPoints > xp);
			}
			finally { Control.TOUCHDEVICE = touch; }
			NoErrors();
		}

		[Fact]
		public void AnOpenOrWaitingPanelRefusesAnotherUnlessForcedAndClosingCallsBackOnce()
		{
			BootPlayed();
			Run("press NEWSManager ShowNews");
			// ShowPanel returns false and shows nothing while the news is open.
			Assert.False(Overlay.ShowPanel(P.creditsA) || Open(P.creditsA));
			// Forcing replaces the news panel.
			Overlay.ForceShowPanel(P.notEnoughCoins);
			Assert.True(Open(P.notEnoughCoins) && !Open(P.news));
			Overlay.HidePanels();
			// The news flag has to be cleared as well, otherwise the next ShowPanel would be
			// refused.
			NEWSManager.CloseNewsWindow();
			Assert.True(Overlay.ShowPanel(P.cherryTutorial, 1f));
			Run("press NEWSManager ShowNews");
			// A panel waiting out its delay also refuses the news.
			Assert.False(NEWSManager.newsOpen || Open(P.news) || Open(P.cherryTutorial));
			Run("frames 60");
			Assert.True(Open(P.cherryTutorial));
			GameObject hint = GUIGame.Instance.photoShareHint;
			Overlay.SetCloseCallback(GUIGame.Instance.gameObject, "PhotoShareExplain");
			// While forced active, HidePanels neither closes the panel nor calls the callback.
			Overlay.ForceActive();
			Overlay.HidePanels();
			Assert.True(Open(P.cherryTutorial) && !hint.activeSelf);
			Overlay.UnForceActive();
			Overlay.HidePanels();
			// Once unforced, closing calls the callback, which shows the hint.
			Assert.True(!Open(P.cherryTutorial) && hint.activeSelf);
			hint.SetActive(false);
			Overlay.HidePanels();
			// A second close does not show the hint again, so the callback runs once.
			Assert.False(hint.activeSelf);
		}

		[Fact]
		public void TheInGameButtonPausesTheRunWithTheMissionsAndResumes()
		{
			BootPlayed();
			StartRun();
			Run("frames 60");
			Transform rows = MissionManager.Instance.layoutHolder.transform;
			GUIGamePause pause = GUIGamePause.Instance;
			// The message is timed for 0.5 s and shown just before the pause.
			GUIMessenger.Instance.ShowMessage("hello", 0.5f);
			Run("press GUIMissionMenuButtonInGame DoClick");
			Vector3 wave = Spawner.Instance.currentWaveScript.transform.position;
			Run("frames 60");
			// The wave does not move during 60 paused frames.
			Assert.Equal(wave, Spawner.Instance.currentWaveScript.transform.position);
			Assert.True(pause.isPaused && pause.pauseMenu.activeSelf && GUIGame.Instance.inGamePause && Time.timeScale == 0);
			// Four mission rows are shown while paused, and only one after the resume.
			Assert.Equal(4, rows.Cast<Transform>().Count(r => r.gameObject.activeSelf));
			Run("press GUIGamePause PauseGame false");
			Assert.False(pause.isPaused || pause.pauseMenu.activeSelf || GUIGame.Instance.inGamePause);
			Assert.Equal((1f, 1), (Time.timeScale, rows.Cast<Transform>().Count(r => r.gameObject.activeSelf)));
			// A timed message shown before the pause goes after its time all the same.
			Run("frames 60");
			Assert.Equal("", GUIMessenger.Instance.GetComponent<TMPro.TextMeshProUGUI>().text);
			NoErrors();
		}

		[Fact]
		public void EachOptionTogglesItsValueAndEffectAndSurvivesARestart()
		{
			BootPlayed();
			Go("ScenesManager ToOptions");
			O[] toggles = { O.sound, O.music, O.shadows, O.blood, O.tips, O.notifications, O.jumping, O.tvRemoteJumping };
			bool[] before = toggles.Select(DirtyOptionsButtonManager.GetBool).ToArray();
			foreach (GuiButtonOptions button in Object.FindObjectsOfType<GuiButtonOptions>().Where(b => toggles.Contains(b.option)))
			{
				button.ButtonClick();
				// After each click the on state matches the stored value, and the off state is its
				// opposite.
				Assert.True(button.onState.activeSelf == DirtyOptionsButtonManager.GetBool(button.option) && button.offState.activeSelf != button.onState.activeSelf);
			}
			Run("press GuiOverlayWindowManager HidePanels");
			// After one click each, every toggle holds the opposite of its boot value.
			Assert.Equal(before.Select(b => !b), toggles.Select(DirtyOptionsButtonManager.GetBool));
			int sounds = SoundManager.Instance.soundsPlayed;
			SoundManager.Instance.BeatPlay("unlock03");
			// No sound is counted, the music is stopped and the shadows are off, which shows that
			// sound, music and shadows were on before.
			Assert.True(sounds == SoundManager.Instance.soundsPlayed && !MusicManager.Instance.playing && ShadowManager.Instance.miscLights[0].shadows == LightShadows.None);
			Run("press DirtyOptionsButtonManager ToggleOptions credits");
			Assert.True(DirtyOptionsButtonManager.credits && Open(P.creditsA));
			Run("press DirtyOptionsButtonManager ToggleOptions restore");
			Assert.True(IAPManager.Instance.isRestoring && DirtyOptionsButtonManager.GetBool(O.restore));
			NoErrors();

			Restart();
			// The inverted values and their effects survive a restart.
			Assert.Equal(before.Select(b => !b), toggles.Select(DirtyOptionsButtonManager.GetBool));
			Assert.True(!MusicManager.Instance.playing && ShadowManager.Instance.miscLights[0].shadows == LightShadows.None);
			NoErrors();
		}

		[Fact]
		public void ASettingSetToItsCurrentValueWritesNothing()
		{
			BootPlayed();
			Light light = ShadowManager.Instance.miscLights[0];
			// Set directly on the light, so the check below shows that shadowsEnabled = true did
			// not touch it.
			light.shadows = LightShadows.Soft;
			OptionsManager.soundEnabled = true;
			OptionsManager.presentNotificationsEnabled = false;
			OptionsManager.shadowsEnabled = true;
			Assert.Equal(LightShadows.Soft, light.shadows);
			// Writing a setting's current value stores no pref key.
			Assert.False(new[] { OptionsManager.soundEnabledPrefsKey, OptionsManager.presentNotificationsOnPrefsKey, OptionsManager.shadowsEnabledPrefsKey }.Any(PlayerPrefs.HasKey));
			OptionsManager.shadowsEnabled = false;
			// A real change writes the key.
			Assert.True(PlayerPrefs.HasKey(OptionsManager.shadowsEnabledPrefsKey));
		}

		[Fact]
		public void TurningTheScreenMovesTheCameraAndItsListenersFollowAlsoAfterAReload()
		{
			// An iPhone X: the teasers shrink on a narrow screen.
			SystemOrientation.RealDevice device = SystemOrientation.REALDEVICE;
			Persistence.IPHONEX = true;
			SystemOrientation.REALDEVICE = SystemOrientation.RealDevice.mobilePhone;
			try
			{
				BootPlayed();
				// Reloaded before the run, so the listeners checked below must have followed the
				// reload.
				Go("NavigationFunctions ReloadGame");
				StartRun();
				GUIHidePauseBubble bubble = Object.FindObjectOfType<GUIHidePauseBubble>();
				Camera camera = Screens.GameCamera.GetComponent<Camera>();
				Transform sets = Screens.GUIScenes[(int)S.cardCollection].GetComponentInChildren<PlaceCardSets>(true).transform;
				// 900 × 1800 is portrait.
				Run("screen 900 1800");
				Run("frames 40");
				Assert.True(ScreenOrientationManager.Instance.isPortrait && bubble.bubble.activeSelf && !bubble.horizontalBubble.activeSelf);
				// The field of view depends on the last elected player number: 1 gives 66 × 1.1 =
				// 72.6, otherwise 81 × 1.1 = 89.1.
				Assert.Equal((PlayersManager.LASTELECTEDPLAYERNUMBER == 1 ? 66 : 81) * 1.1f, camera.fieldOfView, 3);
				Assert.Equal((0.9f, 0.75f), (TeaserContainer.Instance.transform.localScale.x, sets.localScale.x));
				Run("screen 1920 1080");
				Run("frames 40");
				// In landscape the field of view is a flat 60.
				Assert.True(!ScreenOrientationManager.Instance.isPortrait && bubble.horizontalBubble.activeSelf && !bubble.bubble.activeSelf && camera.fieldOfView == 60);
				Assert.Equal((1f, 0.9f), (TeaserContainer.Instance.transform.localScale.x, sets.localScale.x));
			}
			finally
			{
				Persistence.IPHONEX = false;
				SystemOrientation.REALDEVICE = device;
			}
			NoErrors();
		}

		[Fact]
		public void TheModeMenuShowsTheChosenModeAndHomeAndRestartReloadTheGame()
		{
			BootPlayed();
			GUIModeMenuManager menu = GUIModeMenuManager.Instance;
			// At XP level 1 only the highscore run is unlocked: the menu steps round to it.
			Run("press GUIModeMenuManager NextMode 1");
			Assert.Equal(GameRoundsManager.ScoreType.highscoreRun, Control.Instance.scoreMode);
			XPLevelManager.XPLevel = 8;
			// At level 8, two steps forward reach the coin cup for teams, and two steps back
			// return to the highscore run.
			Run("press GUIModeMenuManager NextMode 2");
			Assert.Equal((GameRoundsManager.ScoreType.coinCupTeam, "Coin cup teams"), (Control.Instance.scoreMode, menu.headline.text));
			Run("press GUIModeMenuManager NextMode -2");
			Assert.Equal(("Highscore run", "Jump as many waves as you can"), (menu.headline.text, menu.description.text));

			StartRun();
			Play(1);
			// Restarting from the result screen goes straight back into gameplay, and the record
			// shows the one wave beaten.
			Go("NavigationFunctions ResultRestart");
			Assert.Equal(Control.State.gameplay, Control.Instance.mode);
			Assert.Equal("Record 1", Object.FindObjectOfType<GUIHighscore>().GetComponent<TMPro.TextMeshProUGUI>().text);
			Run("press GUIMissionMenuButtonInGame DoClick");
			Go("GUI_PauseHomeCancel DoClick");
			Assert.Equal(Control.State.startscreen, Control.Instance.mode);
			StartRun();
			Play(0);
			Control run = Control.Instance;
			// Escape during a run destroys the old control and returns to the start screen.
			Run("key Escape");
			Run("frames 50");
			Assert.True(run == null && Control.Instance.mode == Control.State.startscreen);
			StartRun();
			Play(0);
			Go("ToStartScreen GoHome");
			Assert.Equal(Control.State.startscreen, Control.Instance.mode);
			NoErrors();
		}
	}
}
