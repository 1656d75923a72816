using UnityEngine;

/// <summary>
/// Back from the controller screen: to Options when it was entered from there, otherwise along
/// the history. Options is never in the history, so GlobalBack alone would skip it.
/// </summary>
public class GUI_GlobalBackWIFI : MonoBehaviour
{
	public static bool OPTIONSENTRY;

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Persistence.playerUIControl.GetButtonDown("MenuButton"))
		{
			DoClick();
		}
	}

	public void DoClick()
	{
		if(TransitionManager.Instance.IsTransitioning())
		{
			return;
		}
		if(OPTIONSENTRY)
		{
			OPTIONSENTRY = false;
			ScenesManager.Instance.ToOptions();
		}
		else
		{
			ScenesManager.Instance.GlobalBack();
		}
	}
}
