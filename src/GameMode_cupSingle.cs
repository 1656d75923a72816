/*
 * Runs a last-player-standing cup. At each wave end, if only one player remains, that player gains
 * a point. The round then ends, or the whole game ends once the total reaches scoreTarget. If
 * everyone dies instead, AllPlayersDead ends the round without a point. Both paths return early
 * when Control is already in the gameover state, so a round is closed once.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class GameMode_cupSingle : GameMode
{
    public override void Awake()
    {
        base.Awake();
        noMissionPanelLandscape = true;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        CheckPlayersDead();
    }

    public override void StartGame()
    {
        // The end status defaults to roundOver; only reaching the target switches it to gameOver.
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;
        GameMode.showLastWordsBubble = false;
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.cup);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", scoreTarget + " " + TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_cupSingle"), SendMessageOptions.DontRequireReceiver);
    }

    public override void EndWaveCheck()
    {
        CheckCupSingleEnd();
    }

    void CheckPlayersDead()
    {
        if (Control.Instance.mode == Control.State.gameover)
        {
            return;
        }

        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;
        GameMode.showLastWordsBubble = true;
        // KillPlayer is broadcast to the spawn object before GameOver, so any player left is
        // removed as the round closes.
        Persistence.SPAWNATTACH.BroadcastMessage("KillPlayer", SendMessageOptions.DontRequireReceiver);

        Control.Instance.GameOver();
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetScores");
        GuiMultiplayerEndMessages.Instance.ShowPanel();
        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }

    void CheckCupSingleEnd()
    {
        if (Control.Instance.mode == Control.State.gameover)
        {
            return;
        }

        // While two or more players remain nothing happens, and the next wave end checks again.
        if (Control.Instance.currentPlayers == 1)
        {
            Control.Instance.stopOverride = true;

            for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
            {
                // A value of 1 marks a player still in the game; that player becomes the round
                // winner and gains one point.
                if (Control.Instance.playersInGame[i] == 1)
                {
                    Control.Instance.roundWinner = i;
                    Control.Instance.shakeOverride = true;
                    GameRoundsManager.PLAYERSCORE[i]++;

                    // With a target of 3, a player on 2 who wins this round reaches 3 and wins the
                    // game, so the method returns before the round-over steps below.
                    if (GameRoundsManager.PLAYERSCORE[i] >= scoreTarget)
                    {
                        GameMode.showLastWordsBubble = false;

                        Control.Instance.gameWinner = i;
                        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver;

                        // The 4,4 countdown starts once either way: here, before GameOver, without
                        // jump pads, and after the panel with them.
                        if (!Persistence.JUMPPADS)
                        {
                            GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
                        }
                        Control.Instance.shakeOverride = false;

                        Control.Instance.GameOver();

                        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetScores");
                        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetWinner");
                        GuiMultiplayerEndMessages.Instance.ShowPanel();
                        SoundManager.Instance.BeatPlay("!hooter_long_01");
                        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
                        GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_player") + " " + (Control.Instance.gameWinner + 1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));

                        if (Persistence.JUMPPADS)
                        {
                            GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
                        }

                        return;
                    }
                }
            }
            // This is a round win below the target. Scores are refreshed, the shot camera is given
            // the round winner's player object, and the round-over countdown starts.
            GUIGame.Instance.bottomBarResult.SetActive(true);
            GameMode.showLastWordsBubble = false;

            Control.Instance.GameOver();
            ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetScores");

            InGameShotCam.Instance.GameOver(CreatePlayers.Instance.playersList[Control.Instance.roundWinner].gameObject);

            GuiMultiplayerEndMessages.Instance.ShowPanel();
            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
            GuiMultiplayerEndMessages.Instance.StartCountDown(4);
        }
    }

    [Skip]
    public override void SetScoreModeTarget()
    {
        // The number of round wins needed comes straight from CONTROL_CUPWINSCORE.
        scoreTarget = GameSettings.CONTROL_CUPWINSCORE;
    }
}
