/*
 * Each time the redrop button is enabled, its label is rebuilt. Premium players see the ticket
 * cost plus a hint showing their ticket count; other players see only the translated label.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_ButtonRedrop : MonoBehaviour {
	public TMPro.TextMeshProUGUI hintTM;
	
	void OnEnable(){
		// Until the translation manager exists, nothing is updated, so the label keeps whatever
		// text it had before.
		if(TranslationManager.Instance == null) return;
		if(Persistence.PREMIUM) {
			GetComponent<TMPro.TextMeshProUGUI>().text = TranslationManager.GetUITranslation("pachinko_GUI_button_drop_again") + GameSettings.COINSBANK_COINCHINKOTICKETSREQUIRED+"<sprite=3>";
			hintTM.enabled = true;
			hintTM.text = TranslationManager.GetUITranslation("coinchinko_tickets", new Dictionary<string,string>(){{"tickets",CoinBank.COINCHINKOTICKETS.ToString()}})+"<sprite=3>";
		} else {
			GetComponent<TMPro.TextMeshProUGUI>().text = TranslationManager.GetUITranslation("pachinko_GUI_button_drop_again");
			// Only the hint is hidden here; the premium branch shows it again.
			hintTM.enabled = false;
		}		
		
	}
}
