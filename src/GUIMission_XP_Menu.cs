/*
 * Controls the mission and XP panels. In the pause menu they are two tabs; during gameplay there
 * is a compact mission panel showing only the first entry of MissionManager's layoutHolder. Game
 * mode flags decide whether that panel appears, and in landscape whether it appears at all.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GUIMission_XP_Menu : MonoBehaviour
{
    public Button xpButton;
    public Button missionButton;

    public GameObject missionPanel;
    public GameObject xpPanel;

    public DOTweenAnimation vertAni;
    public DOTweenAnimation horiAni;

    public GameObject missionRibbon;
    public GameObject XPRibbon;

    private static GUIMission_XP_Menu _instance;
    public static GUIMission_XP_Menu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIMission_XP_Menu)) as GUIMission_XP_Menu;
            }
            return _instance;
        }
    }

    private void Start()
    {
        HideAll();
    }

    public void HideAll()
    {
        xpPanel.SetActive(false);
        missionPanel.SetActive(false);
    }

    public void HideButtons()
    {
        missionButton.gameObject.SetActive(false);
        xpButton.gameObject.SetActive(false);
    }

    public void HideMissionRibbon()
    {
        missionRibbon.SetActive(false);
    }

    public void ShowButtons()
    {
        missionButton.gameObject.SetActive(true);
        xpButton.gameObject.SetActive(true);
    }

    public void EnterPause()
    {
        ShowMissionMenu();
    }

    /// <summary>
    /// When leaving pause during gameplay, the in-game mission panel is rebuilt through StartGame.
    /// </summary>
    public void ExitPause()
    {
        HideButtons();
        HideMissionRibbon();
        HideAll();

        if (Control.Instance != null && Control.Instance.mode == Control.State.gameplay)
        {
            StartGame();
        }
    }

    public void EnterContinue()
    {
        HideAll();
    }

    // Called from button
    public void DoContinue()
    {
        StartGame();
    }

    public void StartGame()
    {
        if (Control.Instance != null && Control.Instance.gameMode.noMissionPanel)
            return;

        // Only the first layoutHolder child stays active, so the in-game panel shows a single
        // mission.
        MissionManager.Instance.layoutHolder.transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 1; i < MissionManager.Instance.layoutHolder.transform.childCount; i++)
        {
            MissionManager.Instance.layoutHolder.transform.GetChild(i).gameObject.SetActive(false);
        }

        // The animations restart even when landscape rules then keep the panel hidden.
        vertAni.DORestart();
        horiAni.DORestart();

        if (ScreenOrientationManager.Instance.isPortrait == false && Control.Instance.gameMode.noMissionPanelLandscape)
            return;

        missionPanel.SetActive(true);
    }

    /// <summary>
    /// Re-applies the in-game visibility rules after a rotation. It does nothing while paused or
    /// outside gameplay, where the pause menu controls the panels.
    /// </summary>
    public void GameOrientationChange()
    {
        if(GUIGamePause.Instance.isPaused)
        {
            return;
        }

        if (Control.Instance == null)
            return;

        if (Control.Instance.mode != Control.State.gameplay)
            return;

        HideAll();

        if (Control.Instance.gameMode.noMissionPanel)
            return;

        if (ScreenOrientationManager.Instance.isPortrait == false && Control.Instance.gameMode.noMissionPanelLandscape)
            return;

        missionPanel.SetActive(true);
    }

    public void ShowXPMenu()
    {
        ShowButtons();
        missionPanel.SetActive(false);
        xpPanel.SetActive(true);
        xpButton.interactable = false;
        missionButton.interactable = true;
        XPRibbon.SetActive(true);

        if (XPElementSpawner.Instance != null)
            XPElementSpawner.Instance.RefreshAll();
    }

    public void VisualSortMission()
    {
        if (Control.Instance == null)
            return;

        if (Control.Instance.mode != Control.State.gameplay)
            return;

        // Every child is activated before sorting so that all of them are included, then all but
        // the first are hidden again.
        for (int i = 0; i < MissionManager.Instance.layoutHolder.transform.childCount; i++)
        {
            MissionManager.Instance.layoutHolder.transform.GetChild(i).gameObject.SetActive(true);
        }

        MissionManager.Instance.SortMissions();

        for (int i = 1; i < MissionManager.Instance.layoutHolder.transform.childCount; i++)
        {
            MissionManager.Instance.layoutHolder.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ShowMissionMenu()
    {
        for (int i = 0; i < MissionManager.Instance.layoutHolder.transform.childCount; i++)
        {
            MissionManager.Instance.layoutHolder.transform.GetChild(i).gameObject.SetActive(true);
        }

        missionRibbon.SetActive(true);
        ShowButtons();
        missionPanel.SetActive(true);
        xpPanel.SetActive(false);
        // The active tab's button is made non-interactable, so only the other tab can be selected.
        missionButton.interactable = false;
        xpButton.interactable = true;
    }

    private void Update()
    {
    }
}
