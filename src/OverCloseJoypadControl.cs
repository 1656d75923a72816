/*
 * Closes all overlay panels when Escape or the controller's MenuButton is pressed, checked each
 * frame.
 */
using UnityEngine;
using Rewired;

public class OverCloseJoypadControl : MonoBehaviour 
{
	
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) || Persistence.playerUIControl.GetButtonDown( "MenuButton" ) )
		{
			GuiOverlayWindowManager.Instance.HidePanels();	
		}
	}
}
