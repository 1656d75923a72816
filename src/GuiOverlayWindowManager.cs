using UnityEngine;
using System.Collections;
using TMPro;

/// <summary>
/// One modal overlay window at a time. A panel's content sits in panels[(int)Panel] and gets
/// "TranslatePanel" when it opens. Closing runs the close callback once.
/// </summary>
public class GuiOverlayWindowManager : MonoBehaviour
{
	/// <summary>
	/// Each value's position is its index into panels.
	/// </summary>
	public enum Panel
	{
		generic,
		news,
		powerUpSelect,
		cherryTutorial,
		creditsA,
		tvOSRealJump,
		scoreShare,
		manualScoreShare,
		notEnoughCoins,
		characterUnlocked,
		fullClassUnlock,
		seasonalGiveAway,
		transitionMulitplayer
	}

	public GameObject window;
	public GameObject panelFrame;
	public GameObject closeButton;
	public GameObject[] panels = new GameObject[0];
	public TextMeshProUGUI genericTitle;
	public TextMeshProUGUI genericMessage;

	// True from an accepted ShowPanel (also while its delay runs) until the window is closed.
	public bool panelActive;
	public Panel currentPanel;

	bool forcedActive;
	GameObject closeTarget;
	string closeMethod;
	string genericTitleKey;
	string genericMessageKey;

	private static GuiOverlayWindowManager _instance;
	public static GuiOverlayWindowManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GuiOverlayWindowManager)) as GuiOverlayWindowManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Refused (false) while another panel is open or waiting for its delay, unless force is set.
	/// The panel appears after delay seconds of real time, so slow motion doesn't stretch it.
	/// </summary>
	public bool ShowPanel(Panel panel, float delay = 0f, bool force = false)
	{
		if(panelActive && !force)
		{
			return false;
		}
		StopAllCoroutines();
		panelActive = true;
		currentPanel = panel;
		if(delay > 0f)
		{
			StartCoroutine(OpenAfter(panel, delay));
		}
		else
		{
			Open(panel);
		}
		return true;
	}

	public void ForceShowPanel(Panel panel)
	{
		ShowPanel(panel, 0f, true);
	}

	public bool ShowGenericPanel(float delay, string titleKey, string messageKey)
	{
		if(panelActive)
		{
			return false;
		}
		genericTitleKey = titleKey;
		genericMessageKey = messageKey;
		return ShowPanel(Panel.generic, delay);
	}

	IEnumerator OpenAfter(Panel panel, float delay)
	{
		float waited = 0f;
		while(waited < delay)
		{
			waited += Time.unscaledDeltaTime;
			yield return null;
		}
		Open(panel);
	}

	void Open(Panel panel)
	{
		window.SetActive(true);
		panelFrame.SetActive(true);
		closeButton.SetActive(true);
		for(int i = 0; i < panels.Length; i++)
		{
			if(panels[i] != null)
			{
				panels[i].SetActive(i == (int)panel);
			}
		}
		if(panel == Panel.generic)
		{
			genericTitle.text = TranslationManager.GetUITranslation(genericTitleKey);
			genericMessage.text = TranslationManager.GetUITranslation(genericMessageKey);
		}
		// The content may hide the frame or the close button itself, so this comes last.
		if((int)panel < panels.Length && panels[(int)panel] != null)
		{
			panels[(int)panel].BroadcastMessage("TranslatePanel", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Closes the window and any pending panel; the close callback then runs once. While the window
	/// is forced active (a tutorial holds it) this does nothing until UnForceActive.
	/// </summary>
	public void HidePanels()
	{
		if(forcedActive)
		{
			return;
		}
		StopAllCoroutines();
		bool wasActive = panelActive;
		panelActive = false;
		for(int i = 0; i < panels.Length; i++)
		{
			if(panels[i] != null)
			{
				panels[i].SetActive(false);
			}
		}
		closeButton.SetActive(false);
		panelFrame.SetActive(false);
		window.SetActive(false);

		if(wasActive && closeTarget != null)
		{
			GameObject target = closeTarget;
			closeTarget = null;
			target.SendMessage(closeMethod);
		}
		closeTarget = null;
	}

	/// <summary>
	/// Hides the frame behind the content; the content itself stays.
	/// </summary>
	public void HidePanelOnly()
	{
		panelFrame.SetActive(false);
	}

	public void HideCloseButton()
	{
		closeButton.SetActive(false);
	}

	/// <summary>
	/// targetObject receives methodName when the open panel closes.
	/// </summary>
	public void SetCloseCallback(GameObject targetObject, string methodName)
	{
		closeTarget = targetObject;
		closeMethod = methodName;
	}

	public void ForceActive()
	{
		forcedActive = true;
	}

	public void UnForceActive()
	{
		forcedActive = false;
	}
}
