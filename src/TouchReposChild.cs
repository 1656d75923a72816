/*
 * Reads this button's player number from the last character of its name, then spreads the buttons
 * evenly across the width by setting the ButtonPositioning offset.
 */
using UnityEngine;

public class TouchReposChild : MonoBehaviour {

    int myPlayerNum;
    void Awake()
    {
        // The name must end in a digit, as in "Touch2" giving 2; any other ending throws
        // FormatException.
        myPlayerNum = int.Parse(gameObject.name[gameObject.name.Length-1].ToString());
    }

    public void DoReposition()
    {
        // The tiny addend keeps zero players from dividing by zero.
        float playerWidth = 1f / (Control.PLAYERS + 0.000001f);

        // With 2 players the width is about 0.5, so player 0 gets x -0.25 and player 1 gets 0.25.
        gameObject.GetComponent<ButtonPositioning>().offset = new Vector2(-playerWidth/2f + playerWidth*myPlayerNum, 0.05f);
        gameObject.GetComponent<ButtonPositioning>().DoPositioning();
    }
}
