using UnityEngine;

/// <summary>
/// The game screen's HUD: one group per Control state, the continue offer and the result bar.
/// Sits on the gameGui scene object and enters the game when the transition ends.
/// </summary>
public class GUIGame : MonoBehaviour
{
	public GameObject startScreenGroup;
	public GameObject gameGroup;
	public GameObject gameOverGroup;

	public GameObject jumpSprite;
	public GameObject policeIcon;
	public GameObject bottomBarResult;
	public GameObject logoRoot;
	public GameObject photoShareHint;
	public GUIContinueDone continuePanel;

	public bool inGamePause;

	private static GUIGame _instance;
	public static GUIGame Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUIGame)) as GUIGame;
			}
			return _instance;
		}
	}

	public void TransitionCallback(string action)
	{
		switch(action)
		{
			case "transitionMidIn":
				SetGameGuiGroups();
				break;
			case "transitionEndIn":
				Control.Instance.BackToGame();
				break;
		}
	}

	public void SetGameGuiGroups()
	{
		SetGameGuiGroups(Control.Instance.mode);
	}

	/// <summary>
	/// The result bar is left alone at game over: the modes and the level-up sequence show it.
	/// </summary>
	public void SetGameGuiGroups(Control.State state)
	{
		startScreenGroup.SetActive(state == Control.State.startscreen || state == Control.State.modeSelection);
		gameGroup.SetActive(state == Control.State.gameplay);
		gameOverGroup.SetActive(state == Control.State.gameover);
		if(state != Control.State.gameover)
		{
			bottomBarResult.SetActive(false);
			photoShareHint.SetActive(false);
		}
	}

	public void StartContinue()
	{
		continuePanel.gameObject.SetActive(true);
		continuePanel.StartContinue();
	}

	public void EndContinue()
	{
		continuePanel.EndContinue();
	}

	public void PhotoShareExplain()
	{
		photoShareHint.SetActive(true);
	}
}
