using UnityEngine;

/// <summary>
/// Opens the news window in the overlay (its content is GUIOverlayWindowNEWS) and knows whether it
/// is open. Refused while another panel is open.
/// </summary>
public class NEWSManager : MonoBehaviour
{
	public static bool newsOpen;

	public void ShowNews()
	{
		if(GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.news))
		{
			newsOpen = true;
		}
	}

	public static void CloseNewsWindow()
	{
		newsOpen = false;
	}
}
