/*
 * Runs a single-player wave cup. At each wave end every surviving player gains a point in
 * PLAYERSCORE, and the game ends when exactly one player has reached the current target. If
 * several reach it together, the target rises by one, so play continues until one player stands
 * alone at or above it. When all players die, only the round ends.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class GameMode_wavesCupSingle : GameMode
{
    /// <summary>
    /// Working target: reset to scoreTarget by SetScoreModeTarget and StartGame, and raised
    /// whenever the lead is shared.
    /// </summary>
    private int currentTargetScore;
    private int winnerPlayer;
    private int winners;

    [Skip]
    public override void SetScoreModeTarget()
    {
        scoreTarget = GameSettings.CONTROL_SINGLEWAVESWIN;
        currentTargetScore = scoreTarget;
    }

    [Skip]
    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        RoundOver();
    }

    [Skip]
    public override void StartGame()
    {
        currentTargetScore = scoreTarget;
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver; 
        GameMode.showLastWordsBubble = false;
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.cup);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", scoreTarget + " " + TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_wavesCupSingle"), SendMessageOptions.DontRequireReceiver);
    }

    public override void Awake()
    {
        base.Awake();
        noMissionPanelLandscape = true;
    }

    public override void EndWaveCheck()
    {
        // Survivors are the players marked 1 in playersInGame; each gains one point before the
        // scores are checked.
        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (Control.Instance.playersInGame[i] == 1)
            {
                // CUP WAVE SCORE COUNTED HERE
                GameRoundsManager.PLAYERSCORE[i]++;
            }
        }
        CheckTeamCupScores();
    }

    [Skip]
    void RoundOver()
    {
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver; 
        Control.Instance.GameOver();
        GuiMultiplayerEndMessages.Instance.ShowPanel();
        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
        GUIGame.Instance.bottomBarResult.SetActive(true);
    }

    void CheckTeamCupScores()
    {
        ScoreDisplayManager.Instance.BroadcastMessage("SetScores", SendMessageOptions.DontRequireReceiver);

        winners = 0;
        winnerPlayer = 0;

        // Counts the players at or above the working target. winnerPlayer ends as the last such
        // index, and it is used only when there is exactly one.
        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (GameRoundsManager.PLAYERSCORE[i] >= currentTargetScore)
            {
                winners++;
                winnerPlayer = i;
            }
        }

        if (winners == 0)
        {
            return;
        }

        // With a target of 5, if players 0 and 2 both reach 5, the target becomes 6. If only
        // player 2 survives the next wave, that player reaches 6 alone and wins.
        if (winners > 1)
        {
            currentTargetScore++;
        }
        else
        {
            GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 
            // The level-up sequence runs only without jump pads, and the 4,4 countdown only with
            // them.
            if (!Persistence.JUMPPADS)
            {
                Control.Instance.StartLevelUpSequence();
            }
            SoundManager.Instance.BeatPlay("!hooter_long_01");
            GameMode.showLastWordsBubble = false;
            Control.Instance.GameOver();

            GuiMultiplayerEndMessages.Instance.ShowPanel();

            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_player") + " " + (winnerPlayer + 1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));

            if (Persistence.JUMPPADS)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
            }
        }
    }
}
