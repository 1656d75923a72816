/*
 * Runs a timed basketball round. StartGame sets a 30-second clock that FixedUpdate counts down on
 * every physics step, and the clock shows in the cup score title as seconds and hundredths. When
 * the clock runs out, FixedUpdate finds the highest PLAYERSCORE. If exactly one player holds it,
 * the game ends, the score goes to UM_SocialManager and the winner panel appears. A separate short
 * timer, started by StartGame or StartWaves, broadcasts KillPlayer once 0.6 seconds have passed.
 */
using UnityEngine;
using TMPro;

public class GameMode_basketball : GameMode
{
    /// <summary>
    /// Kill delay in seconds: -1 means idle, and any value from 0 up counts upward in FixedUpdate.
    /// </summary>
    float timer = -1f;
    float gameTime = 30f;
    bool highscoreBeaten;

    bool continueUsed;
    float minutes;
    float seconds;
    /// <summary>
    /// Part of the current second, running from 100 down to 0, so it reads as hundredths.
    /// </summary>
    float miliseconds;

    public static int lastNumPlayers;

    // Singleton instance
    private static GameMode_basketball _instance;
    /// <summary>
    /// The scene is searched on first access and the result is cached; while no such component
    /// exists the search repeats and null is returned.
    /// </summary>
    public static GameMode_basketball Instance
    {
        get
        {
            if (_instance == null)
            {
                // If there is no instance already set, find it in the scene
                _instance = FindObjectOfType(typeof(GameMode_basketball)) as GameMode_basketball;
            }
            return _instance;
        }
    }

    /// <summary>
    /// An empty string means the mode is unlocked. Either the usual XP unlock or the full
    /// scientists avatar group is enough; otherwise the returned text names the requirement.
    /// </summary>
    public override string CheckLockCondition()
    {
        if (NormalXPUnlock())
        {
            return string.Empty;
        }
        if (PresentsBank.Instance.FullClassUnlocked((int)MaterialProvider.AVATARGROUPS.SCIENTISTS))
        {
            return string.Empty;
        }
        return "ALL SCIENTISTS NEED TO BE UNLOCKED";
    }

    public override void Awake()
    {
        // One player may play alone in single-player mode; otherwise at least two are needed.
        if (Persistence.SINGLEPLAYER)
        {
            minPlayers = 1;
        }
        else
        {
            minPlayers = 2;
        }
        base.Awake();
        noRevengeHint = true;
        noMissionPanelLandscape = true;
        noMissionPanel = true;
        Control.Instance.mainSpawner.SetActive(false);
        // Resetting the kill delay to idle keeps the KillPlayer broadcast from firing before a
        // game starts.
        timer = -1f;
    }

    public override void NewHighScore()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Turns off bombs and the main spawner and sets every shell wait to 0.1 seconds before the
        // hoop is shown; OnDestroy hides the hoop again.
        basketball = true;
        revengeMode = true;
        bombsAllowed = false;
        initShellSpawnWait = 0.1f;
        Control.Instance.mainSpawner.SetActive(false);
        bombsAllowed = false;
        minShellWait = 0.1f;
        maxShellWait = 0.1f;

        HoopGame.Instance.ShowHoop();
    }

    public void OnDestroy()
    {
        HoopGame.Instance.HideHoop();
    }

    /// <summary>
    /// Adds three seconds to the running clock and returns that amount; for example, 12:40 becomes
    /// 15:40.
    /// </summary>
    public int AddTimeBonus()
    {
        int bonusSeconds = 3;
        seconds = seconds + bonusSeconds;
        return bonusSeconds;
    }

    public override void StartGame()
    {
        seconds = gameTime;
        miliseconds = 0;
        // Setting timer to 0 here also starts the 0.6-second kill delay in FixedUpdate.
        timer = 0;

        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.cup);

        GUI_cupScores.Instance.title.alignment = TextAlignmentOptions.Left;
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", string.Empty, SendMessageOptions.DontRequireReceiver);
    }

    public override void StartWaves()
    {
        timer = 0;
    }

    public override void PhotoTaken()
    {
    }

    public override void ContinueTimeoutDone()
    {
    }

    private float timeval;
    private bool timeUp;
    private int winnerPlayer;

    void FixedUpdate()
    {
        if (timer >= 0)
        {
            timer += Time.deltaTime;
        }

        if (timer > 0.6f)
        {
            // Going back to idle makes the KillPlayer broadcast happen once for each start of the
            // delay.
            timer = -1;
            Control.Instance.shakeOverride = true;
            Persistence.SPAWNATTACH.BroadcastMessage("KillPlayer", SendMessageOptions.DontRequireReceiver);
        }

        // Once the game is over, the clock, the winner check and the title stop updating; the kill
        // delay above still runs.
        if (Control.Instance.mode == Control.State.gameover)
        {
            return;
        }

        if (!timeUp)
        {
            // When the hundredths reach zero, a whole second comes off and the hundredths refill
            // to 100. From StartGame's 30 and 0, the first step gives 29 seconds and 100 minus one
            // step's worth of hundredths.
            if (miliseconds <= 0)
            {
                if (seconds <= 0)
                {
                    minutes--;
                    seconds = 59;
                }
                else if (seconds >= 0)
                {
                    seconds--;
                }
                miliseconds = 100;
            }
            miliseconds -= Time.deltaTime * 100;
        }

        // The clock ends in the same step that drains the last hundredths while seconds is 0.
        // timeUp then stays set, so the winner check repeats every step until it can decide.
        if (((seconds <= 0) && (miliseconds <= 0)) || timeUp)
        {
            timeUp = true;
            seconds = 0;
            miliseconds = 0;

            int highest = 0;
            int leaders = 0;

            for (int i = 0; i < GameRoundsManager.PLAYERSCORE.Length; i++)
            {
                if (GameRoundsManager.PLAYERSCORE[i] > highest)
                {
                    winnerPlayer = i;
                    highest = GameRoundsManager.PLAYERSCORE[i];
                }
            }

            // Counts the players who share the top score; winnerPlayer is the first index that
            // reached it. If every score is 0, every entry counts as a leader.
            for (int j = 0; j < GameRoundsManager.PLAYERSCORE.Length; j++)
            {
                if (GameRoundsManager.PLAYERSCORE[j] == highest)
                {
                    leaders++;
                }
            }

            // A tie at the top does not end the game; play goes on with the clock at 0 until one
            // player pulls ahead.
            if (leaders == 1)
            {
                SoundManager.Instance.BeatPlay("!hooter_long_01");
                // End the game
                Control.Instance.GameOver();

                UM_SocialManager.WriteHoops(highest);
                GuiMultiplayerEndMessages.Instance.ShowPanel();
                GUIGame.Instance.bottomBarResult.SetActive(true);


                GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
                GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_player") + " " + (winnerPlayer + 1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));

                if (Persistence.JUMPPADS)
                {
                    GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
                }
            }
        }
        if (Control.Instance.mode == Control.State.gameplay) {
			if (GUI_cupScores.Instance != null) {
				// For example, 12 seconds and 47.8 hundredths show as 12:47.
				GUI_cupScores.Instance.title.text = TranslationManager.GetRandomUITranslation ("gameMode_scoreDisplay_basketball") + " " + string.Format ("{0}:{1}", seconds, (int)miliseconds);
			}
		}

    }

    public override void AllPlayersDead()
    {
    }

    public override void EndWaveCheck()
    {
    }

}
