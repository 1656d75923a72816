/*
 * Keeps a particle renderer on MaterialProvider's GUISnow material, setting it on enable and
 * checking again about every 0.3 seconds in case it has changed.
 */
using UnityEngine;

public class SetMaterialOnEnable : MonoBehaviour
{
    ParticleRenderer partRend;
    public bool doWorldSpaceCheck;

    private void OnEnable()
    {
        if(partRend == null)
        {
            partRend = GetComponent<ParticleRenderer>();
        }
        CheckMat();
    }

    private void CheckMat()
    {
        if (partRend.material != MaterialProvider.Instance.GUISnow)
        {
            partRend.material = MaterialProvider.Instance.GUISnow;
        }
    }

    float counter;

    void Update()
    {
        counter += Time.deltaTime;
        if(counter > 0.3f)
        {
            // The counter resets to zero instead of subtracting 0.3, so time past the threshold is
            // dropped.
            counter = 0.0f;

            CheckMat();
        }
    }
}
