using UnityEngine;

/// <summary>
/// The tip bubble at the players button on the start screen. It shows while tips are on and until
/// the button has been used once.
/// </summary>
public class GUI_BubbleTipsManager : MonoBehaviour
{
	public GameObject playersTip;

	private static GUI_BubbleTipsManager _instance;
	public static GUI_BubbleTipsManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUI_BubbleTipsManager)) as GUI_BubbleTipsManager;
			}
			return _instance;
		}
	}

	void Update()
	{
		bool show = Control.Instance != null && Control.Instance.mode == Control.State.startscreen
			&& !OptionsManager.playersChangedShown && OptionsManager.tipsEnabled;
		if(playersTip.activeSelf != show)
		{
			playersTip.SetActive(show);
		}
	}

	public void PlayerChangeButtonClick()
	{
		OptionsManager.playersChangedShown = true;
		playersTip.SetActive(false);
	}
}
