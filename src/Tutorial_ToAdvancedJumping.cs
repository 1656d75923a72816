/*
 * On game ready, this adds an advanced-jumping tip to the start screen's priority queue once
 * enough games have been played. It instead marks the tutorial done when the player already uses
 * advanced jumping or has had every hint.
 */
using UnityEngine;

/// <summary>
/// Suggests advanced jumping on the start screen to players who play without it, at most
/// maxHints times.
/// </summary>
public class Tutorial_ToAdvancedJumping : TutorialBaseClass
{
	public int gamesBeforeHint = 3;
	public int maxHints = 3;

	private static Tutorial_ToAdvancedJumping _instance;
	public static Tutorial_ToAdvancedJumping Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(Tutorial_ToAdvancedJumping)) as Tutorial_ToAdvancedJumping;
			}
			return _instance;
		}
	}

	void Awake()
	{
		tutorialKey = this.name;
		myType = TutorialManager.Tutorial.ToAdvancedJumping;
	}

	public override void GameReady()
	{
		if (TutorialManager.onBoardingBlock || TutorialManager.Instance.GetCommentsLock())
			return;
		if (OptionsManager.advancedJumpMode || tutorialShown >= maxHints) {
			CallTutorialDone();
			return;
		}
		// The threshold grows with each hint shown: with gamesBeforeHint 3, the first hint needs 3
		// games played, the second 6 and the third 9.
		if (StatisticsManager.statsObject.timesPlayed < gamesBeforeHint * (tutorialShown + 1))
			return;

		tutorialShown++;
		StartScreenTipManager.priorityQueue.Add(TranslationManager.GetRandomUITranslation("tutorial_toAdvancedJumping"));
	}

	public void CallTutorialDone()
	{
		TutorialDone(true);
	}
}
