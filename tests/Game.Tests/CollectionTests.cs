/*
 * Exercises the card collection from end to end. Each test calls Boot, moves between GUI screens
 * with host commands (presses and frame counts), then checks the state left in singletons such as
 * CoinBank and CharacterClassData and in the screens' objects. Cards are addressed as a class and
 * a character index. Each test ends by asserting that no error was logged.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using S = ScenesManager.GScenes;

namespace Game.Tests
{
	/// <summary>Issue 8 jobs 1-4: the card collection, coin and set purchases, the reveal screens; issue 10 items 6, 8, 9.</summary>
	public class CollectionTests : Host
	{
		/// <summary>
		/// Searches only below the GUI scene root whose index is the GScenes value.
		/// </summary>
		static T[] On<T>(S screen) => ScenesManager.Instance.GUIScenes[(int)screen].GetComponentsInChildren<T>();
		/// <summary>
		/// The number of copies held: 0 is unowned and 2 means one duplicate.
		/// </summary>
		static int Owned(int c, int ch) => CharacterClassData.characterClasses[c].currentAvailability[ch];
		/// <summary>
		/// Each call adds one copy, so two calls make a duplicate.
		/// </summary>
		static void Unlock(int c, int ch) => CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { c, ch });
		/// <summary>
		/// Reading material gives the renderer its own copy, named after the original plus "
		/// (Instance)", which is the name the asserts expect.
		/// </summary>
		static string Look(CollectorsCard c) => c.cardAvatar.GetComponentInChildren<MeshRenderer>().material.name;
		/// <summary>
		/// The frames after the press let the transition finish. The reveal screens pass 60.
		/// </summary>
		static void Go(string to, int frames = 40) { Run("press ScenesManager " + to); Run("frames " + frames); }

		/// <summary>
		/// With card (3,0) unlocked and coins added, three sample cards cover the owned, buyable
		/// and locked states. rooms[3] is class 3 because the rooms come in class order.
		/// </summary>
		[Fact]
		public void TheCollectionBuildsARoomPerClassShowsEachCardsStateAndStepsThroughTheDetailPanel()
		{
			Boot();
			Unlock(3, 0);
			CoinBank.Instance.DebugAddCoins();
			Run("press ScenesManager ToCardCollection");
			// The wait panel shows on the first entry only. At the end, a second entry does not
			// show it.
			GameObject wait = CollectionWaitController.Instance.attach;
			Assert.True(wait.activeSelf);
			Run("frames 40");
			Assert.False(wait.activeSelf);
			var rooms = PlaceCardSets.cardSetList;
			Assert.Equal(Enumerable.Range(0, 34), rooms.Select(r => r.characterClass));
			Assert.Equal(new[] { 0, 1, 2, 3 }, rooms[5].cards.Select(c => c.avt[1]));
			CollectorsCard owned = rooms[3].cards[0], forCoins = rooms[3].cards[1], locked = rooms[1].cards[1];
			Assert.True(owned.cardAvailable && !owned.buyButtonCoins.gameObject.activeSelf);
			Assert.True(!forCoins.cardAvailable && forCoins.buyButtonCoins.interactable && forCoins.buyButtonCoins.gameObject.activeSelf);
			Assert.Equal("150<sprite=0>", forCoins.cardPrice.text);
			Assert.True(!locked.cardAvailable && !locked.buyButtonCoins.gameObject.activeSelf && locked.cardImage.color == GuiColorProvider.Instance.unavailableCardsColor);
			Assert.True(rooms[33].condition.activeSelf && !rooms[0].condition.activeSelf);
			Assert.Equal(("cardMatPalette (Instance)", "cardMatPaletteGreyscale (Instance)"), (Look(owned), Look(locked)));

			Run("press CollectorsCard ToCardDetail");
			CardDetailMain detail = CardDetailMain.Instance;
			Assert.Equal(new[] { 0, 0 }, detail.cardAvt);
			// Next walks the cards of class 0, then wraps from its last card to (33,0).
			foreach (int[] next in new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 3 }, new[] { 33, 0 } })
			{
				Run("press CardDetailMain NextCard");
				Assert.Equal(next, detail.cardAvt);
			}
			// The 40 frames let the detail panel rebuild with exactly one card.
			Run("press CardDetailMain PreviousCard");
			Run("frames 40");
			Assert.Equal(new[] { 0, 3 }, detail.GetComponentsInChildren<CollectorsCardDetail>().Single().avt);
			// Every class shows four cards: stepping back round the whole collection reaches each one.
			for (int i = 0; i < 34 * 4; i++) Run("press CardDetailMain PreviousCard");
			Assert.Equal(new[] { 0, 3 }, detail.cardAvt);
			Assert.Empty(Debug.errors);

			Go("CollectionToGame");
			Run("press ScenesManager ToCardCollection");
			Assert.False(wait.activeSelf);
		}

		/// <summary>
		/// Card (0,3) is reached by pressing Next three times from (0,0).
		/// </summary>
		[Fact]
		public void ACardIsBoughtForCoinsOnlyWithEnoughCoinsAndThenShownByTheAwardReveal()
		{
			Boot();
			Go("ToCardCollection");
			Run("press CollectorsCard ToCardDetail");
			for (int i = 0; i < 3; i++) Run("press CardDetailMain NextCard");
			Run("frames 40");
			// With no coins the purchase does nothing.
			Run("press CollectorsCardDetail BuyIndividual");
			Assert.Equal((0, 0, S.cardCollection), ((int)CoinBank.COINS, Owned(0, 3), ScenesManager.Instance.currentScene));

			CoinBank.Instance.DebugAddCoins();
			int price = CoinBank.Instance.IndividualCardCoinPrice(0);
			Run("press CollectorsCardDetail BuyIndividual");
			// The assert implies DebugAddCoins left 200; a price of 150 would leave 50.
			Assert.Equal((200 - price, 1), ((int)CoinBank.COINS, Owned(0, 3)));
			Run("frames 60");
			RevealCard award = On<RevealCard>(S.noDoublesReveal).Single();
			Assert.Equal((RevealCard.CardType.awarded, 0, 3, true), (award.cardType, award.avt[0], award.avt[1], award.wasRevealed));
			Assert.Empty(Debug.errors);
		}

		/// <summary>
		/// Class 1 stands for a set that can be bought whole.
		/// </summary>
		[Fact]
		public void ASetPurchaseAnsweredUnpaidLeavesTheSetLockedAndACompleteSetsRewardIsClaimedOnce()
		{
			Boot();
			Go("ToCardCollection");
			CardSet farmers = PlaceCardSets.cardSetList[1];
			Assert.True(farmers.buyButton.activeSelf && !farmers.rewardButton.activeSelf);
			// With no granted product, the click leaves class 1 empty and the button usable again.
			farmers.PurchaseClick();
			Run("frames 40");
			Assert.Equal((0, S.cardCollection, true), (CharacterClassData.Instance.ReturnClassCount(1), ScenesManager.Instance.currentScene, farmers.buyButton.GetComponent<UnityEngine.UI.Button>().interactable));

			UM_InAppPurchaseManager.TestGrant("cardpack_1");
			farmers.PurchaseClick();
			Run("frames 160");
			var dealt = On<RevealCard>(S.fullSetReveal);
			Assert.Equal(new[] { 0, 1, 2, 3 }, dealt.Select(c => c.avt[1]).OrderBy(i => i));
			Assert.True(dealt.All(c => c.avt[0] == 1 && c.wasRevealed && Owned(1, c.avt[1]) == 1));

			Go("RevealFullSetToCardSet");
			Assert.True(farmers.rewardButton.activeSelf && !farmers.buyButton.activeSelf);
			Assert.Empty(Debug.errors);
			// Claiming opens pachinko in set-complete mode and leaves the drops at 3.
			CoinBank.COINCHINKODROPS = 3;
			farmers.ClaimRewardPress();
			Run("frames 60");
			Assert.True(CharacterClassData.characterClasses[1].claimedSetCompleteRewards);
			Assert.Equal((ScenesManager.GScenes.pachinko, PachinkoController.Pachinko.setComplete), (ScenesManager.Instance.currentScene, PachinkoController.FORCEMODE));
			Assert.Equal(3, (int)CoinBank.COINCHINKODROPS);
			// After a refresh the reward button stays hidden, so the reward can be claimed only
			// once.
			farmers.RefreshCard();
			Assert.False(farmers.rewardButton.activeSelf);
		}

		[Fact]
		public void TheRevealScreensTurnTheCardTheyShowAndUnlockIt()
		{
			Boot();
			CoinBank.Instance.DebugAddCoins();
			Go("ToSingleReveal");
			var three = On<RevealCard>(S.singleReveal);
			Assert.True(three.Length == 3 && three.All(c => c.avt[0] == 14 && !c.wasRevealed));
			// Owning this card beforehand makes the reveal deal a second copy.
			Unlock(14, three[0].avt[1]);
			Run("press RevealCard RevealClick");
			Run("frames 130");
			// The coins drop from 200 to 100, so a reveal costs 100.
			Assert.Equal((100, 2, true), ((int)CoinBank.COINS, Owned(14, three[0].avt[1]), three[0].GetComponent<RevealControl>().revealed));
			Assert.True(three.Skip(1).All(c => c.GetComponent<RevealControl>().removed && !c.GetComponent<RevealControl>().revealed));
			// The card bought was a second copy: the character-unlocked panel tells of the first duplicate.
			Assert.Equal("A duplicate!", GuiOverlayWindowManager.Instance.genericTitle.text);

			// From here on the one double is a Parcel card.
			CharacterClassData.characterClasses[14].currentAvailability[three[0].avt[1]] = 1;
			// This leaves (31,0) as the only duplicate, so the doubles screen must show it.
			Unlock(31, 0);
			Unlock(31, 0);
			Go("SingleCardRevealToDoublesSelect");
			RandomDouble dbl = On<RandomDouble>(S.doublesSelection).Single();
			Assert.Equal(("Parcel", 31), (dbl.myClassName.text, dbl.avt[0]));
			Assert.Contains(dbl.myCardChar.text, new[] { "Special character", "A rare one!" });

			// At 100, the asserts expect a card that was not owned before, so the unique count
			// rises by one.
			CoinBank.TRADEINPERCENTAGE = 100;
			int unique = CharacterClassData.Instance.totalUniqueCharacters;
			Go("DoublesSelectToNoDoublesReveal", 60);
			RevealCard noDupe = On<RevealCard>(S.noDoublesReveal).Single();
			Assert.Equal((RevealCard.CardType.noDupe, true, 1), (noDupe.cardType, noDupe.wasRevealed, Owned(noDupe.avt[0], noDupe.avt[1])));
			Assert.Equal(unique + 1, CharacterClassData.Instance.totalUniqueCharacters);
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void CardPricesRiseWithTheCardsOwnedAndNeedTheCoins()
		{
			Boot();
			CoinBank bank = CoinBank.Instance;
			// The price is 150 with no card or one card of class 3 owned. With three owned, the
			// last card costs 250, one more than the 249 coins.
			Assert.Equal(150, bank.IndividualCardCoinPrice(3));
			Unlock(3, 0);
			Assert.Equal(150, bank.IndividualCardCoinPrice(3));
			Unlock(3, 1);
			Unlock(3, 2);
			Unlock(18, 0);
			CoinBank.COINS = 249;
			Go("ToCardCollection");
			CollectorsCard last = PlaceCardSets.cardSetList[3].cards[3];
			Assert.Equal(("250<sprite=0>", false), (last.cardPrice.text, last.buyButtonCoins.interactable));
			// Class 18 is outside the lottery and shows no coin button.
			Assert.False(PlaceCardSets.cardSetList[18].cards[1].buyButtonCoins.gameObject.activeSelf);
			// A direct call past the disabled button still spends nothing.
			last.BuyIndividual();
			Assert.Equal((249, 0), ((int)CoinBank.COINS, Owned(3, 3)));

			// 99 is one coin short of the reveal's cost of 100.
			CoinBank.COINS = 99;
			Go("CollectionToSingleCardReveal");
			Run("press RevealCard RevealClick");
			Run("frames 30");
			Assert.Equal((GuiOverlayWindowManager.Panel.notEnoughCoins, 99), (GuiOverlayWindowManager.Instance.currentPanel, (int)CoinBank.COINS));
			Assert.True(On<RevealControl>(S.singleReveal).All(c => !c.revealed && !c.removed));
			Assert.Empty(Debug.errors);
		}

		[Fact]
		public void TheNoDuplicatePickDrawsOnlyUnownedLotteryCharacters()
		{
			Boot();
			CharacterBank bank = CharacterBank.Instance;
			// Every other card is marked owned except (1,2), which leaves it as the only
			// no-duplicate pick.
			int[] outside = { 18, 30, 31, 32, 33 };
			foreach (CharacterClassDataSet set in CharacterClassData.characterClasses.Where(s => !outside.Contains(s.classId)))
				for (int ch = 0; ch < 4; ch++) set.currentAvailability[ch] = set.classId == 1 && ch == 2 ? 0 : 1;
			// The counts are rebuilt after currentAvailability is edited directly.
			CharacterClassData.Instance.CountClassAvatars();
			for (int i = 0; i < 20; i++)
			{
				Assert.Equal(new[] { 1, 2 }, bank.SelectNoDupeCharacter());
				Assert.DoesNotContain(bank.SelectCoinPurchaseCharacter()[0], outside);
			}

			CoinBank.TRADEINPERCENTAGE = 100;
			Go("ToNoDoublesReveal", 60);
			Assert.Equal(new[] { 1, 2 }, On<RevealCard>(S.noDoublesReveal).Single().avt);
			Assert.Equal(1, Owned(1, 2));
			// Now every lottery card is owned, and the pick still returns a lottery card.
			int[] any = bank.SelectNoDupeCharacter();
			Assert.True(!outside.Contains(any[0]) && Owned(any[0], any[1]) == 1);

			// At -1, the reveal still adds one copy to the total.
			CoinBank.TRADEINPERCENTAGE = -1;
			int copies = CharacterClassData.Instance.totalCharacters;
			Go("ToNoDoublesReveal", 60);
			Assert.Equal(copies + 1, CharacterClassData.Instance.totalCharacters);
			Assert.Empty(Debug.errors);
		}
	}
}
