using UnityEngine;

public class CardDetailBubble : MonoBehaviour
{
	/// <summary>
	/// Every enable schedules HideBubble 2.5 s later, so the bubble hides itself each time it is
	/// shown.
	/// </summary>
	private void OnEnable()
	{
		if (this.updater == null)
		{
			this.updater = base.GetComponent<NewUpdateTimer>();
		}
		this.updater.SetNextFunction("HideBubble", 2.5f);
	}

	private void HideBubble()
	{
		base.gameObject.SetActive(false);
	}

	private NewUpdateTimer updater;
}
