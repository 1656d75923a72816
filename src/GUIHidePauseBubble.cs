/*
 * Shows one of two pause bubbles to match the screen shape: the vertical one when aspect is below
 * 1, the horizontal one otherwise. It re-checks when enabled and on every orientation change.
 */
using UnityEngine;

public class GUIHidePauseBubble : MonoBehaviour
{
    public GameObject bubble;
    public GameObject horizontalBubble;

    private void Awake()
    {
        // Subscribed from Awake to OnDestroy, so orientation changes still switch the bubbles
        // while this object is disabled.
        ScreenOrientationManager.OnScreenChanged += DoBubbles;
    }

    private void OnDestroy() { ScreenOrientationManager.OnScreenChanged -= DoBubbles; }

    private void OnEnable()
    {
        DoBubbles();
    }

    private void DoBubbles()
    {
        // Turning both off first leaves at most one bubble active. For example, aspect 0.56 shows
        // bubble and 1.78 shows horizontalBubble.
        Hide();

        if (ScreenOrientationManager.aspect < 1f)
        {
            bubble.SetActive(true);
        }
        else
        {
            horizontalBubble.SetActive(true);
        }
    }

    public void Hide()
    {
        bubble.SetActive(false);
        horizontalBubble.SetActive(false);
    }
}
