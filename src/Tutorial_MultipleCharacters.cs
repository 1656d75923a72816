/*
 * Guides a single touch-device player into multiplayer through a chain of steps. GameReady starts
 * the chain when play statistics meet its thresholds; Update then polls the game state and moves
 * to the next step once the player reaches mode selection, picks two players and returns to the
 * start screen. Each step shows the same forced overlay panel and reports its step number to
 * analytics. The back button stays blocked from Step1 until EndTutorial runs.
 */
using UnityEngine;
using Rewired;

public class Tutorial_MultipleCharacters : TutorialBaseClass
{
    /// <summary>
    /// Steps.toMode is the enum's zero value, so Awake must set none or Update would treat the
    /// tutorial as already started.
    /// </summary>
    public Steps currentStep;

    private static Tutorial_MultipleCharacters _instance;

    public static Tutorial_MultipleCharacters Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Tutorial_MultipleCharacters)) as Tutorial_MultipleCharacters;
            }

            return _instance;
        }
    }

    void Awake()
    {
        currentStep = Steps.none;
        tutorialKey = this.name;
        myType = TutorialManager.Tutorial.MultipleCharacters;
    }

    /// <summary>
    /// Example: with no stored tutorial.resultOnboarding, result is 5, so at least 10 games played
    /// are needed, together with a best wave score of 10 or more, one player, XP level 2 or higher,
    /// and a game already started this session.
    /// </summary>
    public override void GameReady()
    {
        if (TutorialManager.onBoardingBlock) return;

        if (!Control.TOUCHDEVICE) return;
        int result = PlayerPrefsX.GetInt("tutorial.resultOnboarding", 5);

        // Once tutorialShown is above 0, any later GameReady call just marks the tutorial done.
        if (tutorialShown > 0) TutorialDone(true);
        else
        {
            if (CharacterClassData.Instance.totalCharacters < 2) return;

            if (this.tutorialShown != 0) return;
            if (StatisticsManager.totalGamesStartedThisSession == 0) return;

            if (StatisticsManager.statsObject.highestWaveScore >= 10 && StatisticsManager.statsObject.timesPlayed >= 5 + result && Control.PLAYERS == 1
                && XPLevelManager.XPLevel >= 2 //out of factory
                && currentStep == Steps.none)
            {
                Step1();
            }
        }
    }

    private void Update()
    {
        // The J key starts the tutorial directly whenever it is idle, without any of the GameReady
        // checks.
        if (Input.GetKeyDown(KeyCode.J) && currentStep == Steps.none) Step1();
        // Each step changes currentStep before it returns, so a condition fires only once and the
        // next frame checks the following step.
        if (currentStep == Steps.toMode && Control.Instance.mode == Control.State.modeSelection) Step2();
        if (currentStep == Steps.select2Players && Control.PLAYERS == 2) Step3();
        if (currentStep == Steps.pressPlay && Control.Instance.mode == Control.State.startscreen) EndTutorial();
    }

    public void Step1()
    {
        ScenesManager.BACKBLOCK = true;

        currentStep = Steps.toMode;

        //Prevent Game get's restarted
        Debug.Log("Tutorial_MultipleCharacters POPUP & Prevent Restart");
        // Turns off instant restart so the game does not start over while the multiplayer popup is
        // showing.
        GameRoundsManager.INSTANTRESTART = false;

        GuiOverlayWindowManager.Instance.ForceActive();
        GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.transitionMulitplayer);

        AnalyticsManager.Instance.UnlockSelectionMode();
        AnalyticsManager.Instance.TutorialEnableMultiplayer(1);
    }

    void Step2()
    {
        currentStep = Steps.select2Players;

        GuiOverlayWindowManager.Instance.HidePanels();
        GuiOverlayWindowManager.Instance.ForceActive();
        GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.transitionMulitplayer);

        AnalyticsManager.Instance.TutorialEnableMultiplayer(2);
    }

    void Step3()
    {
        currentStep = Steps.pressPlay;

        GuiOverlayWindowManager.Instance.HidePanels();
        GuiOverlayWindowManager.Instance.ForceActive();
        GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.transitionMulitplayer);

        AnalyticsManager.Instance.TutorialEnableMultiplayer(3);
    }

    /// <summary>
    /// Releases the forced overlay and the back button, and increments tutorialShown so GameReady
    /// will not start the tutorial again.
    /// </summary>
    void EndTutorial()
    {
        AnalyticsManager.Instance.TutorialEnableMultiplayer(4);

        GuiOverlayWindowManager.Instance.UnForceActive();
        GuiOverlayWindowManager.Instance.HidePanels();

        ScenesManager.BACKBLOCK = false;
        tutorialShown++;
        TutorialDone(true);
    }

    public enum Steps { toMode, select2Players, pressPlay, none }
}
