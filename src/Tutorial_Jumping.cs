/*
 * Runs a two-player jumping onboarding that starts from InitJumpingTutorial and then advances
 * through the State enum. Update polls only the hide and waitCollectCoins states; the other stages
 * run in coroutines or in the InGameBubbleManager callbacks registered by name. The path goes from
 * hiding the start screen to a festival dialogue, then waits until both players land a jump. Coins
 * are then spawned and the code waits for two coin hits before it restores the hidden objects,
 * restarts the logo and destroys the component. MyDelayMethod times every pause, and SkipBubble
 * can cut a pause short through the shared started field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_Jumping : TutorialBaseClass
{
    /// <summary>
    /// Update acts only on hide and waitCollectCoins; festival, showCoins and end are set while a
    /// coroutine or a landing callback drives the flow, and show is never assigned here.
    /// </summary>
    public enum State { hide, festival, showCoins, waitCollectCoins, show, end, done }

    State mode;

    /// <summary>
    /// Filled by DoHide with the start-screen objects it hides; CleanUp reactivates the same
    /// objects through SetHidelist(true).
    /// </summary>
    List<GameObject> hideList;

    bool activated = false;
    /// <summary>
    /// Index 0 marks a landing by the center player and index 1 by the player after it; both must
    /// be true before the coin stage starts.
    /// </summary>
    bool[] jumpArray = new bool[2];
    
    /// <summary>
    /// CountCoinJumps replaces these entries with translated lines before any of them is shown.
    /// </summary>
    string[] jumpHigherLines = new string[] { "x", "xx", "xxx" };

    bool[] coinJumpsArray = new bool[2];

    GameObject coins;
    /// <summary>
    /// Counts landings by either player while coins are out; it is reset to 0 after every third
    /// landing, on the first coin hit and on success.
    /// </summary>
    int coinJumps = 0;

    Coroutine currentCo;
    bool skip = false;

    /// <summary>
    /// Finds the instance lazily with FindObjectOfType and caches it; it is null if no such
    /// component exists in the scene.
    /// </summary>
    public static Tutorial_Jumping Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Tutorial_Jumping)) as Tutorial_Jumping;
            }

            return _instance;
        }
    }
    private static Tutorial_Jumping _instance;

    TutorialCoinController tutCoinController;

    void Awake()
    {
        myType = TutorialManager.Tutorial.Jumping;
    }

    bool initialised = false;

    /// <summary>
    /// Sets up two players and arms the state machine; Update does nothing until initialised
    /// becomes true here.
    /// </summary>
    public void InitJumpingTutorial()
    {
        // Returns without starting unless this is a touch device or Persistence.GroupJump is set.
        if (!Control.TOUCHDEVICE && !Persistence.GroupJump) return;
        Debug.Log("TRY InitJumpingTutorial");

        // Fewer than two characters means no second player can be spawned, so the back button is
        // unblocked and the tutorial is abandoned.
        if (CharacterClassData.Instance.totalCharacters < 2)
        {
            ScenesManager.BACKBLOCK = false;
            return;
        }
        //no overloading of the system...
        if (Tutorial_ToAdvancedJumping.Instance != null) Tutorial_ToAdvancedJumping.Instance.CallTutorialDone();

        Debug.Log("DO InitJumpingTutorial");

        ScenesManager.BACKBLOCK = false;

        CrewManager.Instance.blockRespawn = true;

        // Existing players are removed before PLAYERS is set to 2, so SpawnPlayers builds exactly
        // the pair the callbacks address as center and center+1.
        CreatePlayers.Instance.StartDeletePlayers();
        Control.PLAYERS = 2;
        CreatePlayers.Instance.SpawnPlayers();

        initialised = true;

        OptionsManager.advancedJumpMode = true;

        tutorialKey = this.name;
        myType = TutorialManager.Tutorial.Jumping;

        // DoHide then waits for the start screen on each frame before the festival begins.
        mode = State.hide; //before festival

        TutorialManager.Instance.SetCommentsLock(true);
        AnalyticsManager.Instance.StartOnboarding();

        ScenesManager.Instance.GlobalBack();

        // The back button is blocked only after GlobalBack runs, and ShowLogoAndStart releases it
        // again.
        ScenesManager.BACKBLOCK = true;
    }

    string myLine;

    private void Update()
    {
        if (!initialised) return;
        DoTutorial();
    }

    /// <summary>
    /// Only two states need per-frame polling; the other states are advanced by callbacks or
    /// coroutines.
    /// </summary>
    void DoTutorial()
    {
        switch (mode)
        {
            case State.hide:
                DoHide();
                break;
            case State.waitCollectCoins:
                CheckCoinsCollected();
                break;
        }
    }

    /// <summary>
    /// MyDelayMethod waits while unscaledTime &gt; started + delay is false. Setting started to 0
    /// changes that check to unscaledTime &gt; delay, which is normally already true. For example,
    /// with started = 100 and delay = 3.5, the wait would last until 103.5, but after a skip at 101
    /// it ends right away.
    /// </summary>
    public void SkipBubble()
    {
        started = 0;
    }

    /// <summary>
    /// Three timed lines pass between the players. At the end the callbacks are cleared and
    /// re-registered so that landings report progress and jumps bring cheers, each wired to the
    /// matching player index.
    /// </summary>
    IEnumerator FestivalWait()
    {
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, this.gameObject, "SkipBubble");

        yield return currentCo = StartCoroutine(MyDelayMethod(0.75f));
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);

        yield return currentCo = StartCoroutine(MyDelayMethod(3.5f));
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "JumpSuccessA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "JumpSuccessB", CreatePlayers.Instance.GetCenterPlayer() + 1);
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1, myLine);

        yield return currentCo = StartCoroutine(MyDelayMethod(3f));
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startC");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);

        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "JumpSuccessA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "JumpSuccessB", CreatePlayers.Instance.GetCenterPlayer() + 1);
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.jump, this.gameObject, "JumpHurrahA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.jump, this.gameObject, "JumpHurrahB", CreatePlayers.Instance.GetCenterPlayer() + 1);
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, this.gameObject, "SkipBubble");
    }

    public void JumpHurrahA()
    {
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_feedbackA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);
    }

    public void JumpHurrahB()
    {
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_feedbackB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1, myLine);
    }

    /// <summary>
    /// The partner is prompted only if they have not landed yet; once both have landed,
    /// CheckJumpDone moves on.
    /// </summary>
    public void JumpSuccessA()
    {
        if (!jumpArray[1])
        {
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startD");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1, myLine);
        }
        jumpArray[0] = true;
        CheckJumpDone();
    }

    public void JumpSuccessB()
    {
        if (!jumpArray[0])
        {
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startE");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);
        }

        jumpArray[1] = true;
        CheckJumpDone();
    }

    /// <summary>
    /// StopAllCoroutines ends FestivalWait and any pending delay so that its later lines and
    /// callback changes cannot overwrite the coin stage. CanYouJumpHigh is started by its string
    /// name so it can be stopped by name.
    /// </summary>
    void CheckJumpDone()
    {
        if (jumpArray[0] && jumpArray[1])
        {
            StopAllCoroutines();
            StopCoroutine("CanYouJumpHigh");
            StartCoroutine("CanYouJumpHigh");

            AnalyticsManager.Instance.MidOnboarding();
        }
    }

    /// <summary>
    /// Callbacks are cleared first so further landings no longer reach JumpSuccessA/B.
    /// </summary>
    IEnumerator CanYouJumpHigh()
    {
        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, this.gameObject, "SkipBubble");

        mode = State.showCoins;
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coinsA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);

        InGameBubbleManager.Instance.HideAfter(4f);

        yield return currentCo = StartCoroutine(MyDelayMethod(1.5f));

        // Coins spawn at the CreatePlayers object's position and rotation.
        coins = Instantiate(MaterialProvider.Instance.tutorialCoins, CreatePlayers.Instance.gameObject.transform.position, CreatePlayers.Instance.gameObject.transform.rotation);
        tutCoinController = coins.GetComponent<TutorialCoinController>();

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startX");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);

        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, this.gameObject, "SkipBubble");
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "CountCoinJumps", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "CountCoinJumps", CreatePlayers.Instance.GetCenterPlayer() + 1);

        // Set last, after tutCoinController is assigned, because CheckCoinsCollected reads that
        // controller on every frame once this state is active.
        mode = State.waitCollectCoins;
    }

    bool oneCoinHit = false;

    private float until;
    private float started;

    /// <summary>
    /// Polled on every frame. The oneCoinHit flag makes the one-coin feedback appear only once, not
    /// on every frame while coinsHit stays at 1.
    /// </summary>
    void CheckCoinsCollected()
    {
        if (tutCoinController.coinsHit == 1 && !oneCoinHit)
        {
            oneCoinHit = true;
            coinJumps = 0;
            InGameBubbleManager.Instance.ClearTimer();
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coinsFeedbackA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);
        }
        else if (tutCoinController.coinsHit == 2)
        {
            // Setting the mode to end stops the polling. Success then waits for the next landing
            // by either player.
            InGameBubbleManager.Instance.ClearTimer();
            InGameBubbleManager.Instance.SetClickHide(false);
            mode = State.end;
            InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "TwoCoinsCollected", CreatePlayers.Instance.GetCenterPlayer());
            InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, this.gameObject, "TwoCoinsCollected", CreatePlayers.Instance.GetCenterPlayer() + 1);
        }
    }

    public void TwoCoinsCollected()
    {
        // Either player's landing can trigger this, so the done check keeps the celebration from
        // running twice.
        if (mode != State.done)
        {
            mode = State.done;
            coinJumps = 0;
            InGameBubbleManager.Instance.ClearTimer();
            InGameBubbleManager.Instance.ClearCallback();
            InGameBubbleManager.Instance.SetClickHide(false);
            StopAllCoroutines();

            //do something to celebrate
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_successA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(), myLine);

            StartCoroutine("StartScreenShowWait");
        }
    }

    /// <summary>
    /// Shows the second success line and then, about half a second later (unless skipped), hands
    /// over to ShowLogoAndStart.
    /// </summary>
    IEnumerator StartScreenShowWait()
    {
        yield return currentCo = StartCoroutine(MyDelayMethod(1f));

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_successB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1, myLine);

        InGameBubbleManager.Instance.HideAfter(1.5f);

        yield return currentCo = StartCoroutine(MyDelayMethod(0.5f));

        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, this.gameObject, "SkipBubble");
        ShowLogoAndStart();
    }

    /// <summary>
    /// Example: on the third counted landing, the count is 3, so one random translated hint goes to
    /// a player picked with GRND.Range, and the count returns to 0.
    /// </summary>
    public void CountCoinJumps()
    {
        coinJumps++;

        if (coinJumps >= 3)
        {
            jumpHigherLines = new string[3];
            jumpHigherLines[0] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherA");
            jumpHigherLines[1] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherB");
            jumpHigherLines[2] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherC");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + GRND.Range(0, 2), jumpHigherLines[GRND.Range(0, jumpHigherLines.Length)]);
            coinJumps = 0;
        }
    }

    public void ShowLogoAndStart()
    {
        // DontRequireReceiver keeps the broadcast from logging an error when no child handles
        // DORestart.
        GUIGame.Instance.logoRoot.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);

        // Unity delays Destroy until the end of the frame, so the calls after CleanUp still run on
        // this component.
        CleanUp();
        TutorialDone();
        ScenesManager.BACKBLOCK = false;

        AnalyticsManager.Instance.EndOnboarding();
    }

    public void CleanUp()
    {
        SetHidelist(true);
        Destroy(this);
    }

    /// <summary>
    /// Retries on every frame until Control exists, the start screen is active and both named
    /// objects are found; only then does the festival start.
    /// </summary>
    void DoHide()
    {
        if (Control.Instance == null) return;

        if (Control.Instance.mode == Control.State.startscreen)
        {
            hideList = new List<GameObject>();
            if (GameObject.Find("Permanent") == null) return;
            if (GameObject.Find("STARTSCREEN_GROUP") == null) return;

            hideList.Add(GameObject.Find("Permanent"));
            hideList.Add(GameObject.Find("STARTSCREEN_GROUP"));

            SetHidelist(false);

            mode = State.festival;
            StartCoroutine("FestivalWait");
        }
    }

    void SetHidelist(bool active)
    {
        foreach (GameObject go in hideList)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// Uses unscaled time, so the pauses keep running when Time.timeScale is changed. started and
    /// until are fields, so SkipBubble can affect the wait that is in progress.
    /// </summary>
    IEnumerator MyDelayMethod(float delay)
    {
        started = Time.unscaledTime;
        until = delay;

        yield return new WaitUntil(() => { return Time.unscaledTime > (started + delay); });
    }

}
