/*
 * Scene singleton that shows a text message and schedules HideText, through the attached
 * UpdateTimer, after the given duration. The two-argument overload restores the text's original
 * colour; the three-argument one uses the colour it is given.
 */
using UnityEngine;
using TMPro;

public class GUIMessenger : MonoBehaviour
{
    private UpdateTimer update;
    private TextMeshProUGUI tm;

    private static GUIMessenger _instance;
    public static GUIMessenger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIMessenger)) as GUIMessenger;
            }
            return _instance;
        }
    }
    private Color32 defaultColor;

    private bool initialised = false;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        update = GetComponent<UpdateTimer>();
        tm = GetComponent<TextMeshProUGUI>();
        // Captured once, so a coloured message does not carry its colour into later default
        // messages.
        defaultColor = tm.color;
        initialised = true;
    }

    public void HideText()
    {
        // Initialises on demand, so HideText can run before Awake.
        if(tm == null)
        {
            Init();
        }

        tm.text = string.Empty;
    }

    public void ShowMessage(string msg, float duration)
    {
        // Messages sent before Init has run are dropped.
        if (!initialised)
            return;

        tm.color = defaultColor;

        tm.text = msg;
        update.SetNextFunction("HideText", duration);
    }

    public void ShowMessage(string msg, float duration, Color32 col)
    {
        if (!initialised)
            return;

        tm.color = col;

        tm.text = msg;
        update.SetNextFunction("HideText", duration);
    }
}
