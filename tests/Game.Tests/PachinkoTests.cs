/*
 * Drives the coinchinko board the way a player reaches it: play to game over, tap a teaser by its
 * label, time the coin drop and read the payout as the change in CoinBank.COINS. GameOver, Teasers
 * and Tap work from the start screen and advance the engine frame by frame. Drop needs the board
 * scene already loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Issue 8, jobs 5-7: the coinchinko, the teasers after a run, the coins-and-tickets economy; issue 10 item 7.</summary>
	public class PachinkoTests : Host
	{
		/// <summary>
		/// Starts a run, waits up to 300 frames for gameplay, then for at most 3600 frames presses
		/// Space whenever JumpIn() is 0 and the wave count is at most waves, idling otherwise, so
		/// later walls end the run.
		/// </summary>
		static void GameOver(int waves)
		{
			Run("press Control ButtonStartGame");
			for (int f = 0; f < 300 && (Control.Instance == null || Control.Instance.mode != Control.State.gameplay); f++) Run("frames 1");
			Assert.Equal(Control.State.gameplay, Control.Instance.mode);
			for (int f = 0; f < 60 * 60 && Control.Instance.mode != Control.State.gameover; f++)
				Run(Control.wave <= waves && Start.GameScenes.JumpIn() == 0 ? "key Space" : "frames 1");
		}

		static Teaser[] Teasers()
		{
			// Waits up to 600 frames for a teaser; if none comes the array is empty, so Offered is
			// false and Tap fails.
			for (int f = 0; f < 600 && TeaserContainer.Instance.GetComponentsInChildren<Teaser>().Length == 0; f++) Run("frames 1");
			return TeaserContainer.Instance.GetComponentsInChildren<Teaser>();
		}

		static string Label(Teaser t) => t.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;

		static bool Offered(string label) => Teasers().Any(t => Label(t).StartsWith(label));

		static void Tap(string label)
		{
			// First throws when no teaser matches, failing the test there; the 60 frames let the
			// click's scene or panel change take effect.
			Teasers().First(t => Label(t).StartsWith(label)).OnClick();
			Run("frames 60");
		}

		/// <summary>Drops the coin as the swinging dropper passes x going right; runs until the result is paid and returns it.</summary>
		static int Drop(float x)
		{
			int coins = CoinBank.COINS;
			Transform dropper = DropPachinkoCoin.Instance.transform;
			// last starts at 9 so the first pass cannot count as a crossing; the loop stops on the
			// first frame the dropper goes from left of x to x or beyond. E.g. for x = 0, -0.3
			// then 0.1 stops it, but 0.4 then 0.1 (moving left) does not.
			for (float last = 9; !(last < x && dropper.localPosition.x >= x); Run("frames 1")) last = dropper.localPosition.x;
			Run("press DropPachinkoCoin DropCoin");
			for (int f = 0; f < 300 && !GUIPachinko.Instance.runOver; f++) Run("frames 1");
			return CoinBank.COINS - coins;
		}

		[Fact]
		public void PresentsOpenAFreeFirstRunBoardThenAGiftBoardWhosePinsArePaidIntoTheCoins()
		{
			Boot();
			// With no character bought for coins only the first-character offer shows (see the
			// first-timer test); one bought lets the present teaser appear.
			StatisticsManager.statsObject.totalCharactersForCoins = 1;
			GameOver(2);
			Tap("Your present");
			Assert.Equal((ScenesManager.GScenes.pachinko, PachinkoController.Pachinko.firstRun), (ScenesManager.Instance.currentScene, PachinkoController.FORCEMODE));
			int paid = Drop(0);
			// On the first-run board the coins paid equal the pins' score and the board's own
			// total, so no multiplier applies.
			Assert.True(paid > 0 && paid == PachinkoPin.score && paid == GUIPachinko.pachinkoCoinsEarned, "paid " + paid);
			Run("press ScenesManager BackFromPachinko");
			Run("frames 60");
			Assert.True(Offered("Next present in") && !Offered("Your present"));

			// Five minutes on the next present is ready: a gift board.
			PlayerPrefsX.SetLong("present.lastUnwrapTime", DateTime.UtcNow.AddMinutes(-5).Ticks);
			GameOver(0);
			Tap("Your present");
			Assert.Equal(PachinkoController.Pachinko.gift, PachinkoController.FORCEMODE);
			Assert.Equal(Drop(0), (int)PachinkoPin.score);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void ATicketDropSpendsTenTicketsAndAPackOfDropsOnlyOncePaid()
		{
			Persistence.PREMIUM = true;
			Boot();
			Assert.NotNull(Control.Instance.ticketManager);
			StatisticsManager.statsObject.totalCharactersForCoins = 1;
			CoinBank.Instance.DebugAddTickets();
			CoinBank.Instance.DebugAddTickets();
			GameOver(0);
			Tap("A coinchinko drop for tickets");
			Assert.Equal((ScenesManager.GScenes.pachinko, PachinkoController.Pachinko.setComplete, 0), (ScenesManager.Instance.currentScene, PachinkoController.FORCEMODE, (int)CoinBank.COINCHINKOTICKETS));
			Drop(0);
			Run("press ScenesManager BackFromPachinko");
			Run("frames 60");
			Assert.True(Offered("Tickets still needed") && !Offered("A coinchinko drop"));

			Persistence.PREMIUM = false;
			Run("press ScenesManager ToPachinkoBuy");
			Run("frames 60");
			Run("press GUIPachinko BuyPack");
			Assert.True(GUIPachinko.Instance.buyPanel.activeSelf && CoinBank.COINCHINKODROPS == 0);
			UM_InAppPurchaseManager.TestGrant("coinchinko_pack");
			Run("press GUIPachinko BuyPack");
			Assert.Equal((4, false), ((int)CoinBank.COINCHINKODROPS, GUIPachinko.Instance.runOver));
			Assert.Equal(Drop(0), (int)PachinkoPin.score);
			Run("press TeaserContainer UseTicket");
			Run("frames 60");
			// UseTicket spends one drop, 4 to 3, and readies the board again.
			Assert.Equal((3, false), ((int)CoinBank.COINCHINKODROPS, GUIPachinko.Instance.runOver));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheResultIsThePinsTimesTheCartMultiplierOnlyWhenTheCoinLandsInTheCart()
		{
			Boot();
			XPLevelManager.XPLevel = 14;
			Run("press ScenesManager ToPachinko");
			Run("frames 60");
			PachinkoStory[] rows = GUIPachinko.Instance.pachinkoController.pachinkoElements;
			// Cart pins across the top row, cherries across the next, card pins across the third.
			foreach (PachinkoPin p in rows[0].coins) p.MakeShoppingCart();
			foreach (PachinkoPin p in rows[1].coins) p.MakeCherry();
			foreach (PachinkoPin p in rows[2].coins) p.MakeCard();
			int owned = CharacterClassData.Instance.AllUserAvatars.Count;
			// Leaving the dropper 2 left of the cart, the coin drifts into it.
			int paid = Drop(-2);
			PachinkoPin[] pins = rows.SelectMany(r => r.coins).ToArray();
			// Struck cart and card pins are counted by their hidden cart or card object.
			int carts = pins.Count(p => p.pinType == PachinkoPin.Pin.shoppingCart && !p.cart.activeSelf), cards = pins.Count(p => p.pinType == PachinkoPin.Pin.card && !p.card.activeSelf);
			Assert.True(carts > 0 && cards > 0 && PachinkoPin.score > 0);
			// The multiplier starts at 2 and gains 2 per struck cart, e.g. 3 carts give 8.
			Assert.Equal(2 + 2 * carts, (int)PachinkoCartMultiplier.multiplier);
			// The payout is score times multiplier, e.g. a score of 5 at 8 pays 40.
			Assert.Equal(PachinkoPin.score * PachinkoCartMultiplier.multiplier, paid);
			Assert.Equal((int)PachinkoPin.powerUp, (int)CoinBank.POWERUPS);
			Assert.Equal(owned + cards, CharacterClassData.Instance.AllUserAvatars.Count);
			Run("frames 180");
			Assert.Equal(ScenesManager.GScenes.noDoublesReveal, ScenesManager.Instance.currentScene);

			Run("press ScenesManager ToPachinko");
			Run("frames 60");
			// Leaving 2 right of the cart, it lands beside it: no multiplier.
			int lost = Drop(2);
			Assert.True(lost > 0 && lost == PachinkoPin.score);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void AFirstTimerIsOfferedOnlyTheFirstCharacterWhichOpensTheRevealOnceTheCoinsReachItsPrice()
		{
			Boot();
			GameOver(2);
			Assert.Equal(new[] { "Unlock your first character with coins" }, Teasers().Select(Label));
			Tap("Unlock");
			// Below the price the tap opens the notEnoughCoins panel; after the debug coins the
			// same tap opens the single reveal.
			Assert.Equal(GuiOverlayWindowManager.Panel.notEnoughCoins, GuiOverlayWindowManager.Instance.currentPanel);
			CoinBank.Instance.DebugAddCoins();
			Tap("Unlock");
			Assert.Equal(ScenesManager.GScenes.singleReveal, ScenesManager.Instance.currentScene);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void RatingInTheRateUsPopupIsKeptSoNoLaterGameOverOffersTheRateCard()
		{
			Boot();
			StatisticsManager.statsObject.totalCharactersForCoins = 1;
			// Plays up to 12 game overs until the rate card shows, not checking after the first
			// one.
			for (int i = 0; i < 12 && !(i > 0 && Offered("Rate the game")); i++) GameOver(0);
			Tap("Rate the game");
			MNRateUsPopup.LastShown.PressRate();
			for (int i = 0; i < 4; i++)
			{
				GameOver(0);
				Assert.False(Offered("Rate the game"));
			}
		}

		[Fact]
		public void APremiumContinueCostsFiveTicketsAndATradeInUpgradeCostsMoreCoinsEachTime()
		{
			Persistence.PREMIUM = true;
			Boot();
			GameOver(0);
			Teasers();
			CoinBank.Instance.DebugAddTickets();
			Run("press Control ButtonStartGame");
			// No wall is jumped, so the run soon waits on the continue offer; the wait is capped
			// at 3600 frames.
			for (int f = 0; f < 60 * 60 && (Control.Instance == null || !Control.Instance.isWaitingContinue); f++) Run("frames 1");
			Run("press GUIButtonTicketsContinue DoClick");
			Assert.Equal((Control.State.gameplay, 1, 0), (Control.Instance.mode, Control.Instance.currentPlayers, (int)CoinBank.COINCHINKOTICKETS));
			Persistence.PREMIUM = false;

			CoinBank bank = CoinBank.Instance;
			CoinBank.COINS = 400;
			Assert.True(bank.CanBuyTradeInIncrease());
			bank.BuyTradeInIncrease();
			// The first upgrade costs 200 of the 400 coins and sets the percentage to 10 and the
			// upgrade count to 2.
			Assert.Equal((200, 10, 2), ((int)CoinBank.COINS, (int)CoinBank.TRADEINPERCENTAGE, (int)CoinBank.TRADEINSUPGRADED));
			CoinBank.COINS = 400;
			Assert.False(bank.CanBuyTradeInIncrease());
			CoinBank.COINS = 401;
			bank.BuyTradeInIncrease();
			// The second costs 400: 400 coins were not enough, 401 leave 1, and the percentage
			// reaches 15.
			Assert.Equal((1, 15, 3), ((int)CoinBank.COINS, (int)CoinBank.TRADEINPERCENTAGE, (int)CoinBank.TRADEINSUPGRADED));
			bank.IncreaseTradeInPercentage(200);
			Restart();
			// Adding 200 to 15 reads back after the restart as 100, with the upgrade count still
			// 3.
			Assert.Equal((100, 3), ((int)CoinBank.TRADEINPERCENTAGE, (int)CoinBank.TRADEINSUPGRADED));
			// At 100 percent there is nothing more to buy.
			CoinBank.COINS = 10000;
			Assert.False(CoinBank.Instance.CanBuyTradeInIncrease());
		}
	}
}
