/*
 * Deactivates its own game object when it is enabled on an Apple TV device.
 */
using UnityEngine;

public class GUIHideIfTVOS : MonoBehaviour
{
    private void OnEnable()
    {
        if (SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.appleTV)
        {
            gameObject.SetActive(false);
        }
    }
}
