/*
 * Shows the jump logo only in the highscore-run score mode and the party logo otherwise, reapplied
 * on each enable; Instance lazily caches the first instance found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameModeLogoChange : MonoBehaviour {

    public GameObject   jump;
    public GameObject   party;

    private static GameModeLogoChange _instance;

    #region MONO

    public static GameModeLogoChange Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameModeLogoChange)) as GameModeLogoChange;
            }
            return _instance;
        }
    }

    public void LogoChange() {

        // Jump is the default; the check below replaces it for other modes.
        this.jump.SetActive(true);
        this.party.SetActive(false);

        if (GameRoundsManager.scoreMode != GameRoundsManager.ScoreType.highscoreRun)
        {

            this.jump.SetActive(false);
            this.party.SetActive(true);
        }
    }

    #endregion MONO

    private void OnEnable() {

        LogoChange();
    }
}
