/*
 * Mirrors GUIPachinko.pachinkoCoinsEarned into this object's TextMeshPro on enable and every
 * frame, rewriting the text only when the value differs. Because coinsEarned starts at 0, an
 * earned value of 0 never writes the text.
 */
using UnityEngine;
using TMPro;

public class PachinkoCoinsShotType : MonoBehaviour
{

    int coinsEarned;

    void OnEnable()
    {
        SetCoinsEarned();
    }

    void SetCoinsEarned()
    {
        if (coinsEarned != GUIPachinko.pachinkoCoinsEarned)
        {
            coinsEarned = GUIPachinko.pachinkoCoinsEarned;
            GetComponent<TextMeshPro>().text = GUIPachinko.pachinkoCoinsEarned.ToString();
        }
    }

    void Update()
    {
        SetCoinsEarned();
    }
}
