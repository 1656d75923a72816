using UnityEngine;

/// <summary>
/// One Options button: a click flips its option through DirtyOptionsButtonManager, and
/// UpdateButtons shows the on or off state.
/// </summary>
public class GuiButtonOptions : MonoBehaviour
{
	public DirtyOptionsButtonManager.Options option;
	public GameObject onState;
	public GameObject offState;

	void OnEnable()
	{
		UpdateButtons();
	}

	public void ButtonClick()
	{
		DirtyOptionsButtonManager.ToggleOptions(option);
		DirtyOptionsButtonManager.Instance.CallUpdateButtons();
	}

	public void UpdateButtons()
	{
		bool on = DirtyOptionsButtonManager.GetBool(option);
		onState.SetActive(on);
		offState.SetActive(!on);
	}
}
