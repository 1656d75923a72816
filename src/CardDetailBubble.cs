/*
 * Each time the object is enabled, it passes HideBubble and 2.5 seconds to its NewUpdateTimer.
 * HideBubble deactivates the object.
 */
using UnityEngine;

public class CardDetailBubble : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.updater == null)
		{
			this.updater = GetComponent<NewUpdateTimer>();
		}
		this.updater.SetNextFunction("HideBubble", 2.5f);
	}

	private void HideBubble()
	{
		gameObject.SetActive(false);
	}

	private NewUpdateTimer updater;
}
