/*
 * Marks the current round as canceled, then reloads the game.
 */
using UnityEngine;

public class GUI_PauseHomeCancel : MonoBehaviour {
    public void DoClick() {

        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.canceled;
        NavigationFunctions.Instance.ReloadGame();
    }
}
