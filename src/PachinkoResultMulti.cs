/*
 * Shows PachinkoCartMultiplier.multiplier in a TextMeshProUGUI label, rewriting the text only when
 * the value changes.
 */
using UnityEngine;

public class PachinkoResultMulti : MonoBehaviour
{
    private TMPro.TextMeshProUGUI tm;
    private int localMulti;

    private void Awake()
    {
        localMulti = 2;
        tm = GetComponent<TMPro.TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        // With -1 stored, the next check sees a change unless the multiplier is -1, so the label
        // refreshes right away on enable.
        localMulti = -1;
        Update();
    }

    private void CheckMulti()
    {
        if (localMulti != PachinkoCartMultiplier.multiplier)
        {
            localMulti = PachinkoCartMultiplier.multiplier;
            tm.text = localMulti.ToString();
        }
    }

    private void Update()
    {
        CheckMulti();
    }
}
