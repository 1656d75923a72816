/*
 * Hides parts of the shared overlay window through the manager singleton, as chosen by two
 * independent inspector flags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GUIOverlayWindowHideElements : MonoBehaviour
{
	public bool hidePanel;

	public bool hideCloseButton;

	private void TranslatePanel()
	{
		if (hidePanel)
		{
			GuiOverlayWindowManager.Instance.HidePanelOnly();
		}
		if (hideCloseButton)
		{
			GuiOverlayWindowManager.Instance.HideCloseButton();
		}
	}
}
