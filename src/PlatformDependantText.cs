/*
 * Picks one of two inspector strings for the sibling TextMesh once at Start: touchText when
 * Control.TOUCHDEVICE is set, NonTouchText otherwise.
 */
using UnityEngine;

public class PlatformDependantText : MonoBehaviour {

    private TextMesh tm;

    [Multiline]
    public string touchText = string.Empty;
    
    [Multiline]
    public string NonTouchText = string.Empty;


    void Start()
    {
        tm = GetComponent<TextMesh>();
        if (Control.TOUCHDEVICE)
        {
            tm.text = touchText;
        }
        else
        {
            tm.text = NonTouchText;
        }
    
    }
}
