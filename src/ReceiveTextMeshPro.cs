/*
 * Wraps the sibling TextMeshProUGUI so other code can set or clear its text; Awake clears it when
 * the object wakes.
 */
using UnityEngine;
using TMPro;

public class ReceiveTextMeshPro : MonoBehaviour
{
    private TextMeshProUGUI tm;

    void Awake()
    {
        tm = GetComponent<TextMeshProUGUI>();
        SetText(string.Empty);
    }
    
    public void SetText(string txt)
    {
        tm.text = txt;
    }
    
    public void HideText()
    {
        tm.text = string.Empty;
    }
}
