/*
 * Routes options-menu button presses to the settings and managers behind them, and reports each
 * option's state as a bool so buttons can draw themselves. ToggleOptions flips or triggers an
 * option, GetBool reads it back, and CallUpdateButtons broadcasts UpdateButtons to child objects
 * so they refresh after a change. The static credits flag is the only state held here: Start
 * clears it and ToggleOptions sets it when the credits panel opens.
 */
using UnityEngine;

public class DirtyOptionsButtonManager : MonoBehaviour 
{
	private static DirtyOptionsButtonManager _instance;
	public static DirtyOptionsButtonManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(DirtyOptionsButtonManager)) as DirtyOptionsButtonManager;
			}
			return _instance;
		}
	}
	
	public enum Options
	{
		none,
		shadows,
		notifications,
		everyplay,
		blood,
		sound,
		music,
		credits,
		faceCam,
		fullRunRecording,
		everyplayReady,
		tips,
		jumping,
		restore,
		tvRemoteJumping
	}
	
	/// <summary>
	/// Static so the static GetBool can report it; only Start resets it to false.
	/// </summary>
	public static bool credits = false;
	
	void Start() 
	{
		credits = false;	
		CallUpdateButtons();	
	}
	
	public void CallUpdateButtons()
	{
		// DontRequireReceiver lets children with no UpdateButtons method be skipped instead of
		// raising a Unity error.
		BroadcastMessage("UpdateButtons", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Options with no case here (none, everyplay, faceCam, fullRunRecording, everyplayReady) do
	/// nothing.
	/// </summary>
	public static void ToggleOptions(Options whichOption)
	{		
		switch (whichOption)
		{			
			case Options.shadows:
				ShadowManager.Instance.DoToggleShadows();
				break;
			case Options.notifications:
				OptionsManager.presentNotificationsEnabled = !OptionsManager.presentNotificationsEnabled;
				break;
			case Options.tips:
				OptionsManager.tipsEnabled = !OptionsManager.tipsEnabled;
				break;
			case Options.credits:
				GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.creditsA);
				credits = true;
				break;
			case Options.blood:
				OptionsManager.bloodEnabled = !OptionsManager.bloodEnabled;
				break;
			case Options.sound:
				SoundManager.Instance.ToggleGlobalSound();
				break;
			case Options.music:
				MusicManager.Instance.ToggleMusic();
				break;
			case Options.tvRemoteJumping:
				Persistence.TVOSAccelerationJumpControl = !Persistence.TVOSAccelerationJumpControl;
				// The tvOS jump panel appears only when the control has just been switched on, not
				// when switched off.
				if(Persistence.TVOSAccelerationJumpControl)
				{
					GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.tvOSRealJump);
				}
                break;
			case Options.jumping:
				OptionsManager.advancedJumpMode = !OptionsManager.advancedJumpMode;
                // Reads the property again after the flip, so analytics gets the new value.
                AnalyticsManager.Instance.EnableAdvancedJump(OptionsManager.advancedJumpMode);
				if(OptionsManager.advancedJumpMode)
				{
					TutorialManager.Instance.gameObject.BroadcastMessage("InitJumpingTutorial", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case Options.restore:
				IAPManager.Instance.RestorePurchases();
				break;
		}
	}
	
	/// <summary>
	/// Sound and music read OptionsManager values, while ToggleOptions changes them through
	/// SoundManager and MusicManager. Options without a case fall to default and read as false.
	/// </summary>
	public static bool GetBool(Options whichOption)
	{
		
		switch(whichOption)
		{			
			case Options.shadows:
				return OptionsManager.shadowsEnabled;				
			case Options.tips:
				return OptionsManager.tipsEnabled;							
			case Options.credits:
				return credits;
			case Options.notifications:
				return OptionsManager.presentNotificationsEnabled;
			case Options.blood:
				return OptionsManager.bloodEnabled;
			case Options.sound:
				return OptionsManager.soundEnabled;
			case Options.music:
				return OptionsManager.musicEnabled;
			case Options.jumping:
				return OptionsManager.advancedJumpMode;
			case Options.restore:
				// Restore reads as true both while a restore is running and after one has
				// finished.
				if(IAPManager.Instance.purchasesRestored || IAPManager.Instance.isRestoring)
				{
					return true;	
				}
				return false;	
			case Options.tvRemoteJumping:
				return Persistence.TVOSAccelerationJumpControl;
			default:
				return false;
		}
	}
}
