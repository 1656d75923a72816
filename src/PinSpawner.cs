/*
 * Clones pinRoot as a child at this object's origin on Awake, then removes this spawner component.
 */
using UnityEngine;

public class PinSpawner : MonoBehaviour
{
    public GameObject pinRoot;

    private void Awake()
    {
        GameObject copy = Instantiate(pinRoot);
        copy.transform.parent = transform;
        copy.transform.localPosition = Vector3.zero;
        Destroy(this);
    }
}
