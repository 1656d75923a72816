using UnityEngine;
using TMPro;

/// <summary>
/// The panel at the end of a multiplayer round or game, with a countdown that restarts the game.
/// </summary>
public class GuiMultiplayerEndMessages : MonoBehaviour
{
	// A child, so the countdown keeps running while the panel is hidden.
	public GameObject panel;
	public TextMeshProUGUI title;
	public TextMeshProUGUI description;
	public TextMeshProUGUI countdown;

	int count;
	float wait;
	bool counting;

	private static GuiMultiplayerEndMessages _instance;
	public static GuiMultiplayerEndMessages Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GuiMultiplayerEndMessages)) as GuiMultiplayerEndMessages;
			}
			return _instance;
		}
	}

	void Awake()
	{
		panel.SetActive(false);
	}

	/// <summary>
	/// Opens with empty texts; a countdown already started keeps running.
	/// </summary>
	public void ShowPanel()
	{
		panel.SetActive(true);
		title.text = string.Empty;
		description.text = string.Empty;
		countdown.text = string.Empty;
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
	/// After delay seconds, counts seconds down to 1 and then restarts the game. Real time, so the
	/// slow motion of the game over doesn't stretch it.
	/// </summary>
	public void StartCountDown(int seconds, float delay = 0f)
	{
		count = seconds;
		wait = delay;
		counting = true;
	}

	void Update()
	{
		if(!counting)
		{
			return;
		}
		wait -= Time.unscaledDeltaTime;
		if(wait > 0f)
		{
			return;
		}
		if(count <= 0)
		{
			counting = false;
			NavigationFunctions.Instance.ResultRestart();
			return;
		}
		countdown.text = count.ToString();
		count--;
		wait = 1f;
	}
}
