/*
 * Fills the overlay news panel with randomly chosen translated headline and message text and hides
 * its close button, so it closes only through NewsClose, which hides the overlay panels before
 * notifying the news manager.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUIOverlayWindowNEWS : MonoBehaviour
{
	public TextMeshProUGUI title;

	public TextMeshProUGUI msg;

	public void TranslatePanel()
	{
		GuiOverlayWindowManager.Instance.HideCloseButton();
		title.text = TranslationManager.GetRandomUITranslation("news_headline");
		msg.text = TranslationManager.GetRandomUITranslation("news_message");
	}

	public void NewsClose()
	{
		GuiOverlayWindowManager.Instance.HidePanels();
		NEWSManager.CloseNewsWindow();
	}
}
