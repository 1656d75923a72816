/*
 * Runs the end-of-run XP sequence. RunOver starts it. A chain of type animations then lists each
 * XP source, then completed missions, with each finished animation calling back into AniDone.
 * Meanwhile FixedUpdate counts the run's XP into a gauge one point at a time, rolling over levels.
 * When both the list and the gauge are done, or the player skips, LevelUpDone and the level-up
 * panel lead to ShowPostLevelUpGui, which brings back the navigation bar.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class GUILevelUpSequence : MonoBehaviour
{
    public GameObject bottomNavBar;
    public GameObject levelUpPanel;
    private NewUpdateTimer updater;
    public GameObject typeAni;
    public GameObject missionAttachAni;
    public GameObject levelUpArrow;
    public GameObject skipButton;

    public TextMeshProUGUI tm;
    public RectTransform gaugeBar;
    public TextMeshProUGUI numbers;
    public TextMeshProUGUI typeCurrent;
    public TextMeshProUGUI typeNext;

    private bool hideXPUPPanel = false;
    public GameObject xpUpPanel;

    /// <summary>
    /// Index of the current XP source in the listing. -1 means the intro animation with empty text.
    /// </summary>
    private int countUp = 0;

    private bool runOver = false;

    /// <summary>
    /// Index into MissionManager.missionList. Values 0 to 3 are missions, and higher values are
    /// trailing empty animations.
    /// </summary>
    private int missionCount = -1;
    private int increment = 1;

    /// <summary>
    /// Accumulates time so that one XP point is added per elapsed countWait.
    /// </summary>
    private float gaugeTimeCounter = 0f;
    private int xpPointsUp = 0;
    /// <summary>
    /// XP inside the current level. It starts at the old XP and carries the excess over on each
    /// level-up.
    /// </summary>
    private int xpPointsUpTotal = 0;
    private bool hasLeveledUp = false;
    private bool skipCount = false;
    public bool gaugeDone = false;
    public bool pointsSequenceDone = false;

    private Tween tween;

    private Vector3 startScale;

    private static GUILevelUpSequence _instance;
    public static GUILevelUpSequence Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUILevelUpSequence)) as GUILevelUpSequence;
            }
            return _instance;
        }
    }

    private void Awake()
    {
        xpUpPanel.SetActive(false);
        // Keeps the bar's original height, so XPGauge only has to change the width.
        rectSize = gaugeBar.sizeDelta;
        updater = GetComponent<NewUpdateTimer>();
        bottomNavBar.SetActive(false);
        levelUpPanel.SetActive(false);
        runOver = false;

        startScale = typeNext.transform.localScale;

        // Resets the per-run flags once at startup.
        StartGame();
    }

    public void StartGame()
    {
        // Clearing xpDone lets LevelUpDone run again in the next run.
        noEndSequence = false;
        xpDone = false;
        levelUpArrow.SetActive(false);
        gaugeDone = false;
        pointsSequenceDone = false;
        missionCount = -1;
        runOver = false;
    }

    private float countWait;
    private bool countersDone = false;
    private Vector2 rectSize;

    private bool levelUpPause = false;

    private void FixedUpdate()
    {
        if (noEndSequence)
            return;

        if (Persistence.JUMPPADS)
            return;

        if (OptionsManager.showXPSequence == false)
        {
            return;
        }

        if (runOver == false)
            return;

        // Ends the count once, after both the gauge and the mission/type listing have finished.
        if(gaugeDone && pointsSequenceDone && countersDone == false)
        {
            EndCountXP();
        }

        XPGauge();

        if (levelUpPause == false)
        {

            // In FixedUpdate, Time.deltaTime returns the fixed step, so at most one point is added
            // per physics tick however small countWait is.
            gaugeTimeCounter += Time.deltaTime;

            if (gaugeTimeCounter >= countWait * Time.timeScale)
            {
                // Subtracting instead of zeroing keeps the leftover time for the next point.
                gaugeTimeCounter = gaugeTimeCounter - countWait * Time.timeScale;

                // Stops exactly at xpUp. For example, with xpUp 5, five points are added and the
                // sixth due step sets gaugeDone.
                if (xpPointsUp + increment <= xpUp)
                {
                    xpPointsUp += increment;
                    xpPointsUpTotal += increment;

                    LevelUpCheck();
                }
                else
                {
                    gaugeDone = true;
                }
            }
        }
    }

    private void LevelUpCheck()
    {
        // Fires when the in-level total reaches the current level's requirement. With a
        // requirement of 100 and a total of 100, the total becomes 0 and the level goes up by one.
        if ((XPLevelManager.Instance.GetLevelReq(currentLevel) - xpPointsUpTotal) <= 0)
        {
            xpPointsUpTotal = Mathf.Abs(XPLevelManager.Instance.GetLevelReq(currentLevel) - xpPointsUpTotal);
            currentLevel++;

            if(tween != null)
            {
                // Killing the previous punch tween before restarting it stops two scale tweens
                // fighting over typeNext.
                tween.Kill();
            }

            typeNext.transform.localScale = startScale;
            // Animates from three times the size back to the original scale, on unscaled time, so
            // it plays even when timeScale is 0.
            tween = typeNext.DOScale(3f, 0.7f).From().SetEase(Ease.OutElastic).SetUpdate(true);

			levelUpArrow.SetActive(true);

            // The level-up panel is requested only on the first level-up of a run.
            if (hasLeveledUp == false)
            {
                ShowXPLeveledUpPanel();
            }

            hasLeveledUp = true;
        }
    }

    int target = 0;
    int xpUp = 0;
    int oldXPLevel = 0;
    int currentLevel = 0;

    /// <summary>
    /// Redraws the gauge each tick from the current level's requirement: the label reads
    /// "total/target", and the bar width runs from 0 at zero XP to 215 at the requirement.
    /// </summary>
    private void XPGauge()
    {
        target = XPLevelManager.Instance.GetLevelReq(currentLevel);

        numbers.text = Mathf.Round(xpPointsUpTotal) + "/" + Mathf.Round(target);
        rectSize.x = MathHelp.Remap(xpPointsUpTotal, 0f, target, 0f, 215f);
        gaugeBar.sizeDelta = rectSize;
        typeCurrent.text = (currentLevel).ToString();
        typeNext.text = (currentLevel + 1).ToString();
    }

    bool xpDone = false;
    private bool noEndSequence = false;

    /// <summary>
    /// Callback after each type or mission animation finishes. It advances countUp and starts the
    /// next entry, unless both the gauge and the listing are already done.
    /// </summary>
    public void AniDone()
    {
        if (runOver == false)
            return;

        countUp++;
        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);
        tm.text = string.Empty;

        if(gaugeDone && pointsSequenceDone)
        {
            return;
        }

        StartTypeAnimation();
    }

    private void StartTypeAnimation()
    {
        if (skipCount)
            return;

        if (runOver == false)
            return;

        tm.text = string.Empty;

        // The first entry (countUp -1) plays the animation with empty text as an intro.
        if (countUp < 0)
        {
            typeAni.SetActive(false);
            // Toggling the object off and on before DORestart makes the animation replay from the
            // start.
            typeAni.SetActive(true);
            typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
        }
        else if (countUp < XPLevelManager.Instance.GetPointsLength())
        {
            // Sources with zero points are skipped by going straight to AniDone, which moves to
            // the next index.
            if(XPLevelManager.Instance.GetPoints(countUp) > 0)
            {
                tm.text = XPLevelManager.Instance.GetPoints(countUp) + " " + TranslationManager.GetUITranslation(XPLevelManager.Instance.xpTypes[countUp]) + " <color=#FFAE00>" + XPLevelManager.Instance.GetXP(countUp) + " " + TranslationManager.GetUITranslation("generic_xp");
                typeAni.SetActive(false);
                typeAni.SetActive(true);
                typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
			}
            else
            {
                AniDone();
            }
        }
        else
        {
            // Past the last XP source, the listing moves on to the missions.
            CheckMissions();
            if(MissionManager.Instance.CheckForCompletedMissions() == false)
            {
                
            }
        }
    }

    private void CheckMissions()
    {
        missionCount++;
        // Missions 0 to 3 come first. At counts 4 and 5 the empty animation plays, and from 6 on
        // pointsSequenceDone is set, while more empty animations keep playing until the gauge is
        // also done.
        if (missionCount > 3)
        {
            tm.text = string.Empty;
            typeAni.SetActive(false);
            typeAni.SetActive(true);
            typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);

            if (missionCount > 5)
            {
                pointsSequenceDone = true;
            }
        }
        else if (MissionManager.Instance.missionList[missionCount].isComplete)
        {
            typeAni.SetActive(false);
            // Re-parents the completed mission's panel under the attach animation, centred at 0.7
            // scale, so it rides along with that animation.
            MissionManager.Instance.missionList[missionCount].panel.panelRoot.SetParent(missionAttachAni.transform);
            MissionManager.Instance.missionList[missionCount].panel.panelRoot.localPosition = new Vector3(0f, 0f, 0f);
            MissionManager.Instance.missionList[missionCount].panel.panelRoot.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            MissionManager.Instance.missionList[missionCount].panel.panelRoot.gameObject.SetActive(true);
            missionAttachAni.SetActive(false);
            missionAttachAni.SetActive(true);
            missionAttachAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Incomplete missions are skipped immediately.
            AniDone();
        }
    }

    private Tween backTween;

    bool levelPanelRequired = false;

    /// <summary>
    /// Starts the sequence for a finished run. A run with zero XP skips straight to the
    /// post-level-up GUI. A second call while a run is active only resets the skip and counter
    /// flags.
    /// </summary>
    public void RunOver(int _xpPointsThisRun, int _xpOld, int _cLevel)
    {
        noEndSequence = false;
        hideXPUPPanel = false;
        skipButton.SetActive(true);
        levelPanelRequired = false;

        if (_xpPointsThisRun == 0)
            noEndSequence = true;

        if (noEndSequence)
        {
            skipButton.SetActive(false);
            noEndSequence = true;
            // Forced, because runOver may still be false here and LevelUpDone would otherwise
            // return without doing anything.
            LevelUpDone(true);
            return;
        }

        oldXPLevel = _cLevel;
        skipCount = false;
        countersDone = false;

        if (runOver)
        {
            return;
        }

        hasLeveledUp = false;
        levelUpArrow.SetActive(false);
        levelUpPanel.SetActive(false);
        xpUp = _xpPointsThisRun;

        xpPointsUp = 0;
        // Counting starts from the XP already earned inside the current level.
        xpPointsUpTotal = _xpOld;

        // The wait per point is remapped from the run's XP between 0.2 and 0.004 seconds, so
        // bigger gains count faster.
        countWait = MathHelp.Remap(xpUp, 0f, 100f, 0.2f, 0.004f);

        runOver = true;

        currentLevel = _cLevel;
        gaugeTimeCounter = 0f;

        missionAttachAni.SetActive(false);

        // Starts at -1 so that the first StartTypeAnimation call plays the intro.
        countUp = -1;

        levelUpPanel.SetActive(true);

        bottomNavBar.SetActive(false);

        StartTypeAnimation();
    }

    private void EndCountXP()
    {
        if (noEndSequence)
            return;

        if (countersDone)
            return;

        countersDone = true;

        // With no level-up, the sequence finishes at once. Otherwise the panel slides down and the
        // level-up panel path finishes it.
        if (hasLeveledUp == false)
        {
            LevelUpDone();
        }
        else
        {
            Debug.Log("EndCountXP DOPlayBackwards");
            if (backTween != null)
            {
                if (backTween.IsActive())
                    backTween.Kill();
            }

            // Slides the panel to y -300 over 0.3 seconds on unscaled time.
            backTween = levelUpPanel.transform.DOLocalMoveY(-300f, 0.3f, false).SetUpdate(true).SetEase(Ease.InSine);
        }
    }

    public void SkipButtonPressed()
    {
        if (!runOver)
            return;

        if (noEndSequence)
            return;

        if (!OptionsManager.showXPSequence)
        {
            return;
        }

        // Setting skipCount stops any further type animations from starting.
        skipCount = true;
        skipButton.SetActive(false);

        // If the level changed during the run, a skip shows the level-up panel first. A second
        // skip while it is showing finishes the sequence.
        if (oldXPLevel != XPLevelManager.XPLevel)
        {
            if (xpUpPanel.activeSelf)
            {
                LevelUpDone();
            }
            else
            {
                ShowXPLeveledUpPanel();
            }
        }
        else
        {
            LevelUpDone();
        }
    }

    private void ShowXPLeveledUpPanel()
    {
        if (hideXPUPPanel)
            return;

        if (noEndSequence)
            return;

        if (!OptionsManager.showXPSequence)
        {
            return;
        }

        if (xpUpPanel.activeSelf)
            return;

        // The panel is suppressed while the player's level is below 2.
        if (XPLevelManager.XPLevel < 2)
            return;

        InGameBubbleManager.Instance.HideBubble();
        typeAni.SetActive(false);
        missionAttachAni.SetActive(false);
        xpUpPanel.SetActive(true);
        EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.xpUP);

        // Makes LevelUpDone leave ShowPostLevelUpGui to HideXPUpPanel, so the navigation appears
        // only after this panel closes.
        levelPanelRequired = true;
    }

    public bool LevelUpPanelVisible()
    {
        return levelPanelRequired;
    }

    // Legacy
    public void LevelUpDone()
    {
        LevelUpDone(false);
    }

    /// <summary>
    /// Finishes the sequence at most once per run, because xpDone is only cleared by StartGame.
    /// Without force, it does nothing unless a run is active.
    /// </summary>
    public void LevelUpDone(bool force)
    {
        if (runOver == false && force == false)
            return;

        if (xpDone)
            return;

        // Blocks the level-up panel from appearing after the sequence has finished.
        hideXPUPPanel = true;

        levelUpPanel.SetActive(false);

        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);

        xpDone = true;

        if (levelPanelRequired == false)
        {
            ShowPostLevelUpGui();
        }
    }

    public virtual void ShowPostLevelUpGui()
    {
        levelUpPanel.SetActive(false);

        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);

        // Game modes that suppress navigation skip the bottom bar, but still get the teaser
        // container.
        if (Control.Instance.gameMode.suppressNavigation == false)
        {
            bottomNavBar.SetActive(true);
            bottomNavBar.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
        }

        Control.Instance.gameMode.ShowTeaserContainer();
    }

    /// <summary>
    /// Closes the level-up panel, the sequence panels and the animations, then shows the
    /// post-level-up GUI.
    /// </summary>
    public void HideXPUpPanel()
    {
        hideXPUPPanel = true;
        xpUpPanel.SetActive(false);
        levelUpPanel.SetActive(false);
        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);
        ShowPostLevelUpGui();
    }
}
