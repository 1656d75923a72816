/*
 * Sets which round-end buttons and the share button are active each time the object is enabled,
 * based on the round status, score mode and sharing setting. Nothing changes if Control.Instance
 * is not yet available.
 */
using UnityEngine;

public class GUIHideIfRoundOver : MonoBehaviour
{
    public GameObject[] buttons;
    public GameObject share;
    public GameObject play;
    /// <summary>
    /// Applies one active state to every entry in buttons; an empty array changes nothing.
    /// </summary>
    private void SetMode(bool active)
    {
        foreach (GameObject button in buttons)
        {
            button.SetActive(active);
        }
    }

    private void OnEnable()
    {
        if (Control.Instance == null)
            return;

        // A finished round hides the buttons, and every other status shows them.
        if (GameRoundsManager.roundEndStatus == GameRoundsManager.StatusType.roundOver)
        {
            SetMode(false);
        }
        else
        {
            SetMode(true);
        }

        // The && binds tighter than ||, so share is hidden when a single-cup round is over, or in
        // basketball mode (whatever the round status), or when sharing is disabled.
        if(GameRoundsManager.scoreMode == GameRoundsManager.ScoreType.cupSingle && GameRoundsManager.roundEndStatus == GameRoundsManager.StatusType.roundOver || Control.Instance.scoreMode == GameRoundsManager.ScoreType.basketball || Persistence.NoSharing)
        {
            share.SetActive(false);
        }
        else
        {
            share.SetActive(true);
        }
    }
}
