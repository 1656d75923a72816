/*
 * Each test runs on a fresh engine from Host: one boots into the game scene, writes coins and a
 * character, restarts on the same save folder and reads both back; one checks that repeated
 * unlocks of a character count once while its extra copies are listed as duplicates; one checks
 * that translations fill {name} placeholders and fall back to the key itself.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoreTests : Host
	{
		[Fact]
		public void BootsThroughProgressIntoTheGameAndReadsTheSavedGameBackAfterARestart()
		{
			Boot();
			Assert.Equal("FIREPUNCHD", EngineHost.ActiveScene);
			Assert.True(Persistence.Instance != null);
			int coins = StatisticsManager.statsObject.totalCoins;
			// After the restart the coin total must be exactly 7 more than the count read before
			// this call.
			StatisticsManager.CollectCoins(7, 0);
			CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { 3, 1 });

			Restart();
			Assert.Equal("FIREPUNCHD", EngineHost.ActiveScene);
			Assert.Equal(coins + 7, StatisticsManager.statsObject.totalCoins);
			Assert.Equal(1, CharacterClassData.Instance.ReturnClassCount(3));
		}

		[Fact]
		public void CharacterCopiesCountOncePerCharacterAndDuplicatesApart()
		{
			Boot();
			CharacterClassData data = CharacterClassData.Instance;
			int unique = data.totalUniqueCharacters;
			CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { 5, 2 });
			CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { 5, 2 });
			CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { 5, 0 });
			// Two unlocks of {5,2} and one of {5,0} are two distinct characters, so class 5 counts
			// 2, not 3, and only {5,2} has a spare copy.
			Assert.Equal(2, data.ReturnClassCount(5));
			Assert.Equal(unique + 2, data.totalUniqueCharacters);
			Assert.Contains(data.AvailableDuplicates, d => d[0] == 5 && d[1] == 2);
			Assert.DoesNotContain(data.AvailableDuplicates, d => d[0] == 5 && d[1] == 0);
			Assert.False(data.FullClassUnlocked(5));
			CharacterBank.Instance.UnlockCardSet(5);
			Assert.True(data.FullClassUnlocked(5));
		}

		[Fact]
		public void TranslationsFillPlaceholdersAndAnswerAMissingKeyWithTheKey()
		{
			string text = TranslationManager.GetUITranslation("gameModeMenu_xpLock", new Dictionary<string, string> { { "xp", "12" } });
			Assert.Contains("12", text);
			Assert.DoesNotContain("{xp}", text);
			Assert.Equal("no_such_key", TranslationManager.GetUITranslation("no_such_key"));
			Assert.Equal("class99_info", TranslationManager.GetCharacterTranslation("class99_info"));
			Assert.NotEqual("class3_condition", TranslationManager.GetCharacterTranslation("class3_condition"));
		}
	}
}
