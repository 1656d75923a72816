/*
 * Places a per-player UI element at the centre of that player's equal-width column across the root
 * canvas. It repositions every tenth physics tick and whenever the player count differs from
 * tempPlayers, and only moves when the canvas size or player count has changed.
 */
using UnityEngine;
using TMPro;

public class GUILocalRelativePosition : MonoBehaviour
{
    public int playerNum;
    public float xRel;
    private RectTransform rectTrans;

    public Vector3 tempPos;

    public Vector2 screenSize = new Vector2(1f, 1f);
    public Vector2 tempSize = new Vector2();

    private float steps;
    private int counter = 0;
    private Vector3 localPos;

    /// <summary>
    /// Shared by every instance and looked up once, by the object name "Canvas".
    /// </summary>
    public static Canvas canvas;
    public static RectTransform rt;

    private int tempPlayers = 0;

    private bool doPositioning = true;
    private void Awake()
    {
        rectTrans = GetComponent<RectTransform>();

        DoPositioning();

    }

    public void SetPositioning(bool how)
    {
        // Resetting the counter makes the next FixedUpdate tick (counter 1) reposition right away.
        counter = 0;
        doPositioning = how;
    }

    public void DoPositioning()
    {
        if (Control.Instance == null)
            return;

        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            rt = canvas.gameObject.GetComponent<RectTransform>();
        }

        screenSize.x = rt.rect.width;
        screenSize.y = rt.rect.height;

        // Skips the work when the canvas size matches the cached size.
        if (screenSize.x != tempSize.x || screenSize.y != tempSize.y || Control.PLAYERS != tempPlayers)
        {
            steps = screenSize.x / Control.PLAYERS;
            localPos = rectTrans.localPosition;
            // Column centre: with a width of 1200, 3 players and playerNum 1, steps is 400 and x
            // is 200 + 400 = 600.
            localPos.x = (steps * 0.5f) + (playerNum * steps);

            rectTrans.localPosition = localPos;

            tempSize.x = screenSize.x;
            tempSize.y = screenSize.y;
        }
    }


    private void FixedUpdate()
    {
        if (Control.Instance == null || !doPositioning)
            return;

        counter++;

        if (Control.PLAYERS != tempPlayers)
        {
            DoPositioning();

        }
        // True on ticks 1, 11, 21 and so on, so it rechecks every tenth tick.
        if (counter % 10 == 1)
        {
            DoPositioning();
        }
    }
}
