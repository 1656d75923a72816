/*
 * Shows the go object during gameplay until this object has moved removalValue units past the
 * players' x. After that it stays hidden until the next enable, and it is always hidden on game
 * over.
 */
using UnityEngine;

public class GUIInGameNewUnlock : MonoBehaviour {

    public GameObject go;

    private bool hideMe = false;
    /// <summary>
    /// Cached in Start, so it is set before the first Update.
    /// </summary>
    private Transform trans;
    public float removalValue = 30f;

    private void Start()
    {
        trans = transform;
    }

    /// <summary>
    /// Re-enabling resets the latch and shows go again.
    /// </summary>
    private void OnEnable()
    {
        go.SetActive(true);
        hideMe = false;
    }

    private void Update()
    {
        if (Control.Instance == null)
            return;

        if(Control.Instance.mode == Control.State.gameplay)
        {
            if (hideMe)
            {
                if (go.activeSelf)
                {
                    go.SetActive(false);
                }
            }
            else
            {
                // Latches hidden once this object is removalValue past the players' x: with the
                // players at 100 and 30, from x 130 on. Only OnEnable clears the latch.
                if (trans.position.x - removalValue >= CreatePlayers.Instance.transform.position.x)
                {
                    hideMe = true;
                }

                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }
            }
        }

        // In modes other than gameplay and gameover, go keeps whatever state it last had.
        if (Control.Instance.mode == Control.State.gameover)
        {
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }
}
