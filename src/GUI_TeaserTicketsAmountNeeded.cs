/*
 * Writes the required ticket count into the attached text each time it is enabled.
 */
using TMPro;
using UnityEngine;

public class GUI_TeaserTicketsAmountNeeded : MonoBehaviour
{
    private TextMeshProUGUI tm;

    private void OnEnable()   {
        // Cached after the first lookup.
        if (tm == null) {
            tm = GetComponent<TextMeshProUGUI>();
        }
        tm.text = GameSettings.COINSBANK_COINCHINKOTICKETSREQUIRED.ToString();
    }
}
