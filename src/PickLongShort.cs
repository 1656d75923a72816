/*
 * Shows either the LONG or the SHORT child group, both found by name in Awake.
 */
using UnityEngine;

public class PickLongShort : MonoBehaviour {
    
    private GameObject longCars;
    private GameObject shortCars;

    void Awake () {
        longCars = transform.Find("LONG").gameObject;
        shortCars = transform.Find("SHORT").gameObject;

	}
    public void LongShortPick(Spawner.SpawnMode spawnMode)
    {
        // LONG only when the wave has reached SPAWNER_SLOWMINWAVE and the mode is slow; every
        // other case shows SHORT.
        if (Control.wave < GameSettings.SPAWNER_SLOWMINWAVE || spawnMode != Spawner.SpawnMode.slow)
        {
            longCars.SetActive(false);
            shortCars.SetActive(true);
        }
        else
        {
            longCars.SetActive(true);
            shortCars.SetActive(false);
        }

    }

}
