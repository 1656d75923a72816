/*
 * Each time it is enabled, shows either the premium or the non-premium object.
 */
using UnityEngine;

public class GUI_PremiumSwapGameobjects : MonoBehaviour {
    public GameObject premium;
    public GameObject notPremium;

    private void OnEnable()  {
        // Unassigned references are skipped.
        if(premium != null) {
            premium.SetActive(Persistence.PREMIUM);
        }
        if (notPremium != null) {
            notPremium.SetActive(!Persistence.PREMIUM);
        }
    }
}
