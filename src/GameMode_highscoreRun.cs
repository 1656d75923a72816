/*
 * Runs the high-score run, where each handler that sets the end status sets it to gameOver. When
 * all players die, the run either offers one continue or ends the game with a sound and last
 * words. ContinueTimeoutDone closes an open continue offer by running the death path again and
 * then the level-up sequence. PhotoTaken chooses between the level-up sequence and a jump-pad
 * countdown.
 */
using UnityEngine;

public class GameMode_highscoreRun : GameMode
{
    bool highscoreBeaten;
    bool continueUsed;
    bool tempJmpPads;
    bool showContinue;

    public override void Awake()
    {
        showLevelUp = true;
        showTeasers = true;

        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver;

        if (Persistence.SINGLEPLAYER)
        {
            minPlayers = 1;
        }
        else
        {
            minPlayers = 2;
        }
        base.Awake();
        // revengeMode and noRevengeHint are assigned after base.Awake, so these values replace
        // whatever the base may set.
        revengeMode = false;
        noRevengeHint = true;
    }

    public override void NewHighScore()
    {
        if (!highscoreBeaten)
        {
            highscoreBeaten = true;
        }
    }

    public override void PhotoTaken()
    {
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver;

        if (!Persistence.JUMPPADS)
        {
            // The level-up sequence does not start while a continue offer is open.
            if (!Control.Instance.isWaitingContinue)
            {
                Control.Instance.StartLevelUpSequence();
            }
        }
        else
        {
            GUIGame.Instance.bottomBarResult.SetActive(true);

            if (Persistence.JUMPPADS)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(4, 2);
            }
        }
    }

    public override void ContinueTimeoutDone()
    {
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 

        // continueUsed is set before calling AllPlayersDead, so that call takes the game-over
        // branch instead of offering a continue again.
        continueUsed = true;
        AllPlayersDead();
        Control.Instance.StartLevelUpSequence();
    }

    public override void AllPlayersDead()
    {
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 

        // A continue is offered only if every check passes: at least two games started, no
        // onboarding block or run, no jump pads, not suppressed and not used yet.
        showContinue = true;
        if (StatisticsManager.statsObject.totalGamesStarted < 2)
        {
            showContinue = false;
        }

        if (TutorialManager.onBoardingBlock)
        {
            showContinue = false;
        }

        if (TutorialManager.onBoardingRun)
        {
            showContinue = false;
        }

        if (Persistence.JUMPPADS)
        {
            showContinue = false;
        }

        if (suppressContinue)
        {
            showContinue = false;
        }

        if (continueUsed)
        {
            showContinue = false;
        }

        if (showContinue)
        {
            Control.Instance.WaitForContinue();
            GUIGame.Instance.StartContinue();
            // One continue per run: the next death goes straight to game over.
            continueUsed = true;
        }
        else
        {
            Control.Instance.GameOver();
            OverlayOptionsManager.ScoreShareCheck();
            LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.death);

            if (Control.Instance.newHiScore)
            {
                // A new high score gets the big ending sound instead of the usual game-over sound.
                SoundManager.Instance.BeatPlay("endBig01");
            }
            else
            {
                SoundManager.Instance.BeatPlay("_gameOver");
            }
            if (Persistence.FASTFFORWARDTESTING)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(3, 0);
            }
        }
    }

    public override void StartGame()
    {

    }

    public override void EndWaveCheck()
    {

    }
}
