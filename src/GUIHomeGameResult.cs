/*
 * On Escape or the MenuButton input, leaves the result screen by cancelling the round and
 * reloading the game.
 */
using UnityEngine;

public class GUIHomeGameResult : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Persistence.playerUIControl.GetButtonDown("MenuButton"))
        {
            // Input during a scene transition is ignored, so one press cannot start a second
            // reload.
            if (!TransitionManager.Instance.IsTransitioning())
            {
                // The status is set before ReloadGame, so the reload sees the round as canceled.
                GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.canceled;
                NavigationFunctions.Instance.ReloadGame();
            }
        }
    }
}
