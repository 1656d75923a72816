/*
 * Each time this prop is spawned, it shows one randomly picked parcel model and hides the rest. It
 * then gives modelRoot a random uniform scale and a random yaw.
 */
using UnityEngine;

public class Parcels : Props
{
    public GameObject[] parcels;
    public Transform modelRoot;
    float randomRot = 30f;
    float randomScale = 2.1f;

    public override void OnSpawned()
    {
        base.OnSpawned();
        SelectParcel();
    }

    void SelectParcel()
    {
        // Integer Random.Range excludes the upper bound, so any index can be picked; if that entry
        // is null, no parcel is shown.
        int rnd = Random.Range(0, parcels.Length);
        // Float Random.Range includes both ends, so the scale lies between 1 and 2.1.
        float scale = Random.Range(1f, randomScale);
        for (int i = 0; i < parcels.Length; i++)
        {
            if (parcels[i] != null)
            {
                if(i == rnd)
                {
                    parcels[i].SetActive(true);
                }
                else
                {
                    parcels[i].SetActive(false);
                }            
            }
        }

        modelRoot.localScale = new Vector3(scale, scale, scale);

        // Yaw lies between -30 and 30.1 degrees, while x and z are set to 1 degree each.
        modelRoot.transform.localEulerAngles = new Vector3(1, Random.Range(-randomRot, randomRot + 0.1f), 1);
    }

}
