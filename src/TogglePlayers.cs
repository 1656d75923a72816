/*
 * Button handler that forwards a click to Control.ControlTogglePlayers and then tells the bubble
 * tips manager about it; Instance finds the component lazily.
 */
using UnityEngine;
using ZooPartyPlatform;

public class TogglePlayers : MonoBehaviour {

    public void ClickTogglePlayers()
    {
        Control.Instance.ControlTogglePlayers();
        GUI_BubbleTipsManager.Instance.PlayerChangeButtonClick();
    }


    int lastPlayers;

    private static TogglePlayers _instance;
    public static TogglePlayers Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(TogglePlayers)) as TogglePlayers;
            return _instance;
        }
    }
}
