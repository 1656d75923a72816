/*
 * Checks purchases, ads, presents, notifications and the seasonal gift on a phone setup. The
 * constructor sets the device to a phone, clears the tip queue and the onboarding flags, marks the
 * jumping tutorial done and the gift redeemed; Dispose puts the device back before the host's own
 * Dispose. Tests drive screens through ScenesManager presses, read the analytics events list, the
 * coin bank and the character count, and use Restart to check what is kept.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Issue 9: purchases, ads, presents, notifications and the seasonal gift, driven from the start.</summary>
	public class ServiceTests : Host, System.IDisposable
	{
		/// <summary>
		/// Captured when the test is constructed, before the constructor changes the device.
		/// </summary>
		readonly SystemOrientation.RealDevice device = SystemOrientation.REALDEVICE;

		/// <summary>A phone, its player past the onboarding, the seasonal gift redeemed; the statics of a new process.</summary>
		public ServiceTests()
		{
			SystemOrientation.REALDEVICE = SystemOrientation.RealDevice.mobilePhone;
			StartScreenTipManager.priorityQueue.Clear();
			TutorialManager.onBoardingBlock = TutorialManager.onBoardingRun = false;
			PlayerPrefs.SetInt("tutorial.done.Jumping", 1);
			Gift(false);
		}
		/// <summary>
		/// Stores the negation, so Gift(true) saves the gift as not yet redeemed.
		/// </summary>
		static void Gift(bool pending) => PlayerPrefsX.SetBool(SeasonalRewardManager.seasonalRewardKey, !pending);
		/// <summary>
		/// Hides the host's Dispose, restores the device, then calls the host's version.
		/// </summary>
		public new void Dispose() { SystemOrientation.REALDEVICE = device; base.Dispose(); }

		static Control RunToTheEnd()
		{
			Run("press Control ButtonStartGame");
			Run("frames 300");
			// Up to 3000 more frames without jumping, stopping at game over or at a continue
			// offer.
			for (int f = 0; f < 3000 && Control.Instance.mode != Control.State.gameover && !Control.Instance.isWaitingContinue; f++) Run("frames 1");
			return Control.Instance;
		}

		static List<string> Events => AnalyticsManager.Instance.events;
		static void Go(string to) { Run("press ScenesManager " + to); Run("frames 60"); }
		static int Owned => CharacterClassData.Instance.totalCharacters;

		[Fact]
		public void PurchasesAreAnsweredUnpaidAndOnlyATestsGrantBuysExactlyItsItem()
		{
			Boot();
			int owned = Owned;
			Go("ToCardCollection");
			CardSet room = PlaceCardSets.cardSetList.First(c => c.buyButton.activeSelf);
			// The purchase gets no answer, so the buy button stays shown and pressable.
			room.PurchaseClick();
			Run("frames 60");
			Assert.True(room.buyButton.GetComponent<UnityEngine.UI.Button>().interactable && room.buyButton.activeSelf);
			Go("ToOptions");
			Run("press DirtyOptionsButtonManager ToggleOptions restore");
			Go("ToPachinkoBuy");
			Run("press GUIPachinko BuyPack");
			// Neither the purchase, the restore nor the pack press granted anything.
			Assert.Equal((owned, 0, false, false), (Owned, (int)CoinBank.COINCHINKODROPS, IAPManager.Instance.purchasesRestored, IAPRemoveAds.adsRemoved));
			Assert.True(GUIPachinko.Instance.buyPanel.activeSelf);

			// Only after this grant does BuyPack succeed: it leaves one drop less than the pack
			// size, removes ads and logs the purchase event.
			UM_InAppPurchaseManager.TestGrant("coinchinko_pack");
			Run("press GUIPachinko BuyPack");
			Assert.Equal((owned, GameSettings.COINSBANK_COINCHINKOPACK - 1, true), (Owned, (int)CoinBank.COINCHINKODROPS, IAPRemoveAds.adsRemoved));
			Assert.Contains("IAPEvent item_coindrop 0.99 USD", Events);
			Assert.Empty(Debug.errors);
			Restart();
			// The drops and the ad removal survive a restart, and premium stays off.
			Assert.Equal((GameSettings.COINSBANK_COINCHINKOPACK - 1, true, false), ((int)CoinBank.COINCHINKODROPS, IAPRemoveAds.adsRemoved, Persistence.PREMIUM));
		}

		[Fact]
		public void ASavedPremiumKeyStartsTheFreeBuildAndAPressedPurchaseCallbackIsRefused()
		{
			PlayerPrefs.SetInt(OptionsManager.premiumVersionKey, 1);
			Boot();
			// Even with the premium key saved, the build starts as free and has no ticket manager.
			Assert.True(!Persistence.PREMIUM && Control.Instance.ticketManager == null);
			Go("ToCardCollection");
			int owned = Owned;
			// A pressed success callback adds no character and does not leave the card collection.
			Run("press CardSet PurchaseSucceeded true");
			Assert.Equal((owned, ScenesManager.GScenes.cardCollection), (Owned, ScenesManager.Instance.currentScene));
		}

		[Fact]
		public void WithNoVideoAdTheContinueMissionSkipAndDoubleCoinsTakeTheirNoVideoPathsAndNoInterstitialShows()
		{
			// The mission index and the mission types of the first two slots are fixed before
			// Boot.
			PlayerPrefs.SetInt("missions.fixedIndex", 5);
			PlayerPrefs.SetString("missions.slot0.type", "Mission_JumpWaves");
			PlayerPrefs.SetString("missions.slot1.type", "Mission_CatchRegularProps");
			Boot();
			GUIButtonSkipMissionVideoAd skip = MissionManager.Instance.missionList[0].panel.skipButton;
			// The skip button is shown, but without a video ad its video button cannot be pressed.
			Assert.True(skip.gameObject.activeSelf && !skip.videoAdButton.interactable && skip.videoAdIcon.activeSelf);
			StatisticsManager.statsObject.totalCharactersForCoins = 1;
			// The first run ends in game over, and no interstitial is counted in a run.
			Assert.Equal(Control.State.gameover, RunToTheEnd().mode);
			Assert.False(InterstitialsManager.Instance.IsInRun);

			Control control = RunToTheEnd();
			Assert.True(control.isWaitingContinue && !GUIContinueDone.Instance.videoAdButton.interactable);
			// Coins are set before the offer lapses, to check that the double-coins teaser is not
			// shown.
			StatisticsManager.perRunCoinsCollected = 3;
			Run("frames 300");
			Assert.Equal(Control.State.gameover, control.mode);
			Assert.DoesNotContain("ContinueVideoAd", Events);
			Assert.Contains("FreeCoinchinkoShown", Events);
			Assert.DoesNotContain("DoubleRunCoinsAdTeaserShown", Events);

			CoinBank.Instance.DebugAddCoins();
			Go("ToSingleReveal");
			Run("press RevealCard RevealClick");
			Run("frames 120");
			Go("SingleCardRevealToGame");
			Assert.Equal(ScenesManager.GScenes.game, ScenesManager.Instance.currentScene);
			// Returning from the reveal leaves sound unmuted.
			Assert.False(SoundManager.Instance.tempMuted);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void AReadyPresentIsReceivedIntoACoinchinkoDropAndTheNextOneIsReadyAfterItsWait()
		{
			Boot();
			RunToTheEnd();
			Run("frames 300");
			// The first present waits 240 s and opens the firstRun board; the second waits 500 s
			// and opens the gift board.
			foreach ((int received, PachinkoController.Pachinko board, int wait) in new[] { (1, PachinkoController.Pachinko.firstRun, 240), (2, PachinkoController.Pachinko.gift, 500) })
			{
				Assert.True(PresentManager.isPresentReady);
				Run("press TeaserContainer ReceivePresent");
				Run("frames 60");
				Assert.Equal((ScenesManager.GScenes.pachinko, received, board), (ScenesManager.Instance.currentScene, PresentManager.presentsReceived, PachinkoController.FORCEMODE));
				// The 60 frames already played may have used up to 30 s of the wait.
				Assert.InRange(PresentManager.remainingDelay, wait - 30, wait);
				Go("BackFromPachinko");
				// Moving the last unwrap back by the full wait makes the next present ready.
				PlayerPrefsX.SetLong("present.lastUnwrapTime", Epoch.DateTimeNow().AddSeconds(-wait).Ticks);
			}
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void ThePresentWaitGrowsWithThePresentsReceivedUpToSixHours()
		{
			Boot();
			// The wait grows with the count and stops at 21600 s (six hours); from count 7 on it
			// stays there.
			foreach ((int received, int wait) in new[] { (0, 0), (1, 240), (2, 500), (3, 1000), (5, 3600), (7, 21600), (30, 21600) })
			{
				ObscuredPrefs.SetInt("present.countReceived", received);
				PlayerPrefsX.SetLong("present.lastUnwrapTime", Epoch.DateTimeNow().AddSeconds(-100).Ticks);
				// The unwrap is 100 s old, so, for example, count 1 leaves 240 − 100 = 140 s, and
				// count 0 leaves 0.
				Assert.Equal(Mathf.Max(0, wait - 100), PresentManager.remainingDelay, 0.5f);
				Assert.Equal(wait <= 100, PresentManager.isPresentReady);
			}
			ObscuredPrefs.SetInt("present.countReceived", 6);
			// At count 6 the wait is 10800 s; 10800 − 7074.5 s elapsed leaves 3725.5 s, which is
			// 62 min 5.5 s, shown as "1h 02m" with the seconds dropped.
			PlayerPrefsX.SetLong("present.lastUnwrapTime", Epoch.DateTimeNow().AddSeconds(3725.5 - 10800).Ticks);
			Assert.Equal("1h 02m", PresentManager.RemainingWaitNextPresent());
		}

		[Fact]
		public void AStartFromANotificationQueuesItsTipAndPresentNotificationsFollowTheOption()
		{
			// A launch from notification 0 logs the session start and shows one of the
			// welcome-back tips.
			AndroidNotificationManager.LaunchNotificationId = 0;
			Boot();
			Assert.Contains("NotificationSessionStart", Events);
			Assert.Contains(Object.FindObjectOfType<StartScreenTipManager>().tipText.text, new[] { "Welcome back!", "You're back! Let's jump!" });

			List<AndroidNotificationBuilder> scheduled = Singleton<AndroidNotificationManager>.Instance.scheduled;
			scheduled.Clear();
			Go("ToOptions");
			Run("press DirtyOptionsButtonManager ToggleOptions notifications");
			// The toggle schedules two notifications, at 0 and at 43000.
			Assert.Equal(new[] { 0, 43000 }, scheduled.Select(n => n.Time));
			Run("press TeaserContainer ReceivePresent");
			Run("frames 120");
			// After a present is received, the first notification is moved to the next present's
			// remaining wait of up to 240 s, and the second keeps a 43000 s gap after it.
			Assert.InRange(scheduled[0].Time, 200, 240);
			Assert.InRange(scheduled[1].Time - scheduled[0].Time, 43000, 43001);
			Assert.Equal("Your present is ready!", scheduled[0].Title);
			Go("ToOptions");
			Run("press DirtyOptionsButtonManager ToggleOptions notifications");
			// Toggling again cancels all scheduled notifications.
			Assert.Empty(scheduled);
			Assert.Empty(Debug.errors);

			Restart();
			// After the restart the session start event is no longer logged.
			Assert.DoesNotContain("NotificationSessionStart", Events);
		}

		[Fact]
		public void TheSeasonalGiftIsOfferedOnceAndRedeemedIntoItsCharacterAndTheAwardReveal()
		{
			Gift(true);
			Boot();
			// A pending gift opens its overlay at boot.
			Assert.Equal((true, GuiOverlayWindowManager.Panel.seasonalGiveAway), (GuiOverlayWindowManager.Instance.panelActive, GuiOverlayWindowManager.Instance.currentPanel));
			int owned = CharacterClassData.Instance.ReturnClassCount(30);
			Run("press GUIOverlayWindowSeasonalGiveAway CharacterRewardClick");
			Run("frames 200");
			// Redeeming adds one character to class 30 and opens the no-doubles reveal in awarded
			// mode.
			Assert.Equal(owned + 1, CharacterClassData.Instance.ReturnClassCount(30));
			Assert.Equal((ScenesManager.GScenes.noDoublesReveal, GUIRevealSceneNoDouble.Mode.awarded), (ScenesManager.Instance.currentScene, GUIRevealSceneNoDouble.RevealMode));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void ARedeemedSeasonalGiftIsNotOfferedASecondTimeWhileAnUnredeemedOneStays()
		{
			Gift(true);
			Boot();
			// Restarting before the gift is redeemed offers it again.
			Restart();
			Assert.True(GuiOverlayWindowManager.Instance.panelActive);
			Run("press GUIOverlayWindowSeasonalGiveAway CharacterRewardClick");
			Run("frames 200");
			int owned = Owned;
			Go("GlobalBack");
			Run("frames 300");
			Assert.False(GuiOverlayWindowManager.Instance.panelActive);
			Restart();
			Assert.False(GuiOverlayWindowManager.Instance.panelActive);
			Assert.True(Object.FindObjectOfType<SeasonalRewardManager>() == null);
			// Once redeemed, the gift is not offered after a restart, its manager is gone, and no
			// character is added.
			Assert.Equal(owned, Owned);
		}
	}
}
