/*
 * Wraps the sibling TextMesh so other code can set or clear its text; Awake clears it at start.
 */
using UnityEngine;

public class ReceiveText : MonoBehaviour
{
    private TextMesh tm;

    void Awake()
    {
        tm = GetComponent<TextMesh>();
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
