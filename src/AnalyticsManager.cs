/*
 * Each public method passes a fixed event name, with any arguments appended after single spaces,
 * to Send, which adds the text to events and then logs it with an "Analytics: " prefix. The
 * component is reached through Instance, which searches the scene only when the cached reference
 * is null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives the game's analytics events. No analytics service is reached: each event is kept in
/// the events list and written to the log.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	private static AnalyticsManager _instance;
	/// <summary>
	/// Unity makes a destroyed component compare equal to null, so access after its destruction
	/// searches again; with no component in the scene the result is null.
	/// </summary>
	public static AnalyticsManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Send only appends, so entries keep call order and a repeated event shows up as separate
	/// entries.
	/// </summary>
	public List<string> events = new List<string>();

	void Send(string eventName)
	{
		events.Add(eventName);
		Debug.Log("Analytics: " + eventName);
	}

	public void SessionStart() { Send("SessionStart"); }
	public void NotificationSessionStart() { Send("NotificationSessionStart"); }
	public void StartGame() { Send("StartGame"); }
	public void ContinueSkip() { Send("ContinueSkip"); }
	public void ContinueVideoAd() { Send("ContinueVideoAd"); }
	public void PowerUpOverlayOpen() { Send("PowerUpOverlayOpen"); }
	/// <summary>
	/// A bool is appended as "True" or "False", giving for example "EnableAdvancedJump True".
	/// </summary>
	public void EnableAdvancedJump(bool enabled) { Send("EnableAdvancedJump " + enabled); }
	public void SkipMissionClicked() { Send("SkipMissionClicked"); }
	public void SkipMissionResult() { Send("SkipMissionResult"); }
	public void CardForCoinsIndividual(int priceModifier) { Send("CardForCoinsIndividual " + priceModifier); }
	public void CardForCoinsSend() { Send("CardForCoinsSend"); }
	/// <summary>
	/// The entry's order differs from the parameters: IAPEvent("EUR", 1.99m, "coins") records
	/// "IAPEvent coins 1.99 EUR", and the price is formatted by the current culture.
	/// </summary>
	public void IAPEvent(string currencyCode, decimal price, string itemId) { Send("IAPEvent " + itemId + " " + price + " " + currencyCode); }
	public void FreeCoinchinkoShown() { Send("FreeCoinchinkoShown"); }
	public void FreeCoinchinkoClicked() { Send("FreeCoinchinkoClicked"); }
	public void DoubleRunCoinsAdTeaserShown() { Send("DoubleRunCoinsAdTeaserShown"); }
	public void DoubleRunCoinsAdWatched() { Send("DoubleRunCoinsAdWatched"); }
	public void EarnCoinsTeaserShown() { Send("EarnCoinsTeaserShown"); }
	public void EarnCoinsClicked() { Send("EarnCoinsClicked"); }
	public void GameOverVideoAdWatched() { Send("GameOverVideoAdWatched"); }
	public void AdtrialPlayed(bool success) { Send("AdtrialPlayed " + success); }
	public void NewOnboardingFTUnlockCharacterShown(int step) { Send("NewOnboardingFTUnlockCharacterShown " + step); }
	public void NewOnboardingSelectCardForCoins(int step) { Send("NewOnboardingSelectCardForCoins " + step); }
	public void NewOnboardingCardSelected(int step) { Send("NewOnboardingCardSelected " + step); }
	public void StartOnboarding() { Send("StartOnboarding"); }
	public void MidOnboarding() { Send("MidOnboarding"); }
	public void EndOnboarding() { Send("EndOnboarding"); }
	public void UnlockSelectionMode() { Send("UnlockSelectionMode"); }
	public void TutorialEnableMultiplayer(int step) { Send("TutorialEnableMultiplayer " + step); }
}
