/*
 * Drives a purchase button. RefreshButton enables it and shows the given price when
 * GuiCardCollection reports internet access or when running in the Windows editor; otherwise it
 * disables the button and shows the translated offline text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BankersBuyButton : MonoBehaviour
{
	private void Start()
	{
		this.button = GetComponent<Button>();
	}

	public void SetInteraction(bool mode)
	{
		// The Button is fetched here too, so a call that arrives before Start still finds it.
		if (this.button == null)
		{
			this.button = GetComponent<Button>();
		}
		this.button.interactable = mode;
	}

	public void RefreshButton(string price)
	{
		if (this.button == null)
		{
			this.button = GetComponent<Button>();
		}
		if (GuiCardCollection.Instance.internetAvailable || Application.platform == RuntimePlatform.WindowsEditor)
		{
			this.button.interactable = true;
			this.pricing.text = price;
			return;
		}
		this.button.interactable = false;
		this.pricing.text = TranslationManager.GetUITranslation("generic_offline");
	}

	private Button button;

	public TMP_Text pricing;
}
