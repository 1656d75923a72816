/*
 * Writes the current cart multiplier into this object's TextMeshPro text on enable or when
 * OnShowMulti is called.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PinMultiplierType : MonoBehaviour
{
    private void OnEnable()
    {
        OnShowMulti();
    }

    public void OnShowMulti()
    {
        GetComponent<TextMeshPro>().text = PachinkoCartMultiplier.multiplier.ToString();
    }

}
