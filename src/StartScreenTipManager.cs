using UnityEngine;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// The tip bubble of the start screen. Queued tips show one at a time, oldest first, while tips
/// are on; leaving the start screen dismisses the shown one.
/// </summary>
public class StartScreenTipManager : MonoBehaviour
{
	public static List<string> priorityQueue = new List<string>();

	public GameObject bubble;
	public TextMeshProUGUI tipText;

	void Update()
	{
		if(Control.Instance == null || Control.Instance.mode != Control.State.startscreen)
		{
			if(bubble.activeSelf)
			{
				bubble.SetActive(false);
			}
			return;
		}
		if(!bubble.activeSelf && priorityQueue.Count > 0 && OptionsManager.tipsEnabled)
		{
			tipText.text = priorityQueue[0];
			priorityQueue.RemoveAt(0);
			bubble.SetActive(true);
		}
	}
}
