/*
 * Shows the seasonal giveaway without a close button; clicking the character reward first marks
 * the seasonal reward redeemed, then switches to the award reveal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GUIOverlayWindowSeasonalGiveAway : MonoBehaviour
{
	public void TranslatePanel()
	{
		GuiOverlayWindowManager.Instance.HideCloseButton();
	}

	public void CharacterRewardClick()
	{
		SeasonalRewardManager.SeasonalRewardRedeemed();
		ScenesManager.Instance.ToAwardReveal();
	}
}
