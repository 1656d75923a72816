/*
 * Records whether the options screen was the entry point, then moves to the controller scene.
 */
using UnityEngine;

public class GUI_Button_OptionsToWIFIController : MonoBehaviour {

	public bool optionsEntry=true;

	public void DoClick()	{
		GUI_GlobalBackWIFI.OPTIONSENTRY = optionsEntry;
		ScenesManager.Instance.ToController();
	}
}
