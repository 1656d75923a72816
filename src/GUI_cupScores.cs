using UnityEngine;
using TMPro;

/// <summary>
/// A score display of ScoreDisplayManager (cup or team): receives SetTitle, SetDescription,
/// SetScores and SetWinner from the game modes.
/// </summary>
public class GUI_cupScores : MonoBehaviour
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI description;
	// One per player slot on the cup display, one per team on the team display.
	public TextMeshProUGUI[] scores = new TextMeshProUGUI[0];

	private static GUI_cupScores _instance;
	public static GUI_cupScores Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUI_cupScores)) as GUI_cupScores;
			}
			return _instance;
		}
	}

	void OnEnable()
	{
		foreach(TextMeshProUGUI s in scores)
		{
			UGUI_ImageColorFlickr flickr = s.GetComponent<UGUI_ImageColorFlickr>();
			if(flickr != null)
			{
				flickr.enabled = false;
			}
		}
		SetScores();
	}

	// Team modes send no SetScores, so their count follows the collected items live.
	void Update()
	{
		if(Control.Instance != null && Control.Instance.gameMode != null && Control.Instance.gameMode.teamMode)
		{
			SetScores();
		}
	}

	public void SetTitle(string tit)
	{
		title.text = tit;
	}

	public void SetDescription(string desc)
	{
		description.text = desc;
	}

	/// <summary>
	/// Shows the team scores in team modes, else the score of each playing slot.
	/// </summary>
	public void SetScores()
	{
		if(Control.Instance == null || Control.Instance.gameMode == null)
		{
			return;
		}
		bool team = Control.Instance.gameMode.teamMode;
		int[] values = team ? GameRoundsManager.TEAMSCORE : GameRoundsManager.PLAYERSCORE;
		int shown = team ? 2 : Control.PLAYERS;
		for(int i = 0; i < scores.Length; i++)
		{
			scores[i].gameObject.SetActive(i < shown && i < values.Length);
			if(i < shown && i < values.Length)
			{
				scores[i].text = values[i].ToString();
			}
		}
	}

	/// <summary>
	/// The winning slot's score flickers.
	/// </summary>
	public void SetWinner()
	{
		int w = Control.Instance.gameWinner;
		if(w < 0 || w >= scores.Length)
		{
			return;
		}
		UGUI_ImageColorFlickr flickr = scores[w].GetComponent<UGUI_ImageColorFlickr>();
		if(flickr != null)
		{
			flickr.enabled = true;
		}
	}
}
