/*
 * Runs a two-team coin race. Each coin a player catches adds one to that player's team in
 * GameRoundsManager.TEAMSCORE, and the first team to reach scoreTarget wins the game.
 * SetScoreModeTarget derives the target from the player count, and StartGame shows the team score
 * board. AllPlayersDead ends only the current round, with a plain countdown.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class GameMode_coinCupTeam : GameMode
{
    public override void Awake()
    {
        base.Awake();
        noMissionPanelLandscape = true;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        CoinCupRoundEnd();
    }

    void CoinCupRoundEnd()
    {
        // The status is set to roundOver, not gameOver, so this death ends the round and leaves
        // the team totals as they are.
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;
        Control.Instance.GameOver();
        GUIGame.Instance.bottomBarResult.SetActive(true);

        GuiMultiplayerEndMessages.Instance.ShowPanel();
        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }

    /// <summary>
    /// Only coins a player caught score in this mode; other props, and coins hit by nobody (-1, as at
    /// the game over), are ignored.
    /// </summary>
    [Skip]
    public override void Collected(PoolHelper.Prop whatProp, int plr)
    {
        if (whatProp == PoolHelper.Prop.coin && plr != -1)
        {
            CollectionEval(plr);
        }
    }

    [Skip]
    public void CollectionEval(int plr)
    {

        // Players in the lower half of the indexes form the left team and the rest the right. With
        // 4 players, 0 and 1 score for TEAMSCORE[0], and 2 and 3 for TEAMSCORE[1].
        if (plr < Control.PLAYERS / 2)
        {
            GameRoundsManager.TEAMSCORE[0]++;
        }
        else
        {
            GameRoundsManager.TEAMSCORE[1]++;
        }

        // Game over?
        if ((GameRoundsManager.TEAMSCORE[0] >= scoreTarget) || (GameRoundsManager.TEAMSCORE[1] >= scoreTarget))
        {
            // End the game
            GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver;

            // Without jump pads the level-up sequence runs here; with them, the 4,4 countdown
            // starts after the panel instead.
            if (!Persistence.JUMPPADS)
            {
                Control.Instance.StartLevelUpSequence();
            }

            Control.Instance.stopOverride = true;

            // A tie leaves gameWinner and winner as they were before this call.
            if (GameRoundsManager.TEAMSCORE[0] > GameRoundsManager.TEAMSCORE[1])
            {
                Control.Instance.gameWinner = 0;
                winner = TranslationManager.GetRandomUITranslation("generic_left");
            } else if (GameRoundsManager.TEAMSCORE[1] > GameRoundsManager.TEAMSCORE[0])
            {
                winner = TranslationManager.GetRandomUITranslation("generic_right");
                Control.Instance.gameWinner = 1;
            }

            GameMode.showLastWordsBubble = false;
            Control.Instance.GameOver();

            SoundManager.Instance.BeatPlay("!hooter_long_01");

            GuiMultiplayerEndMessages.Instance.ShowPanel();

            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            Debug.Log("WINNER LASTWORDS NEEDED");
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));

            if (Persistence.JUMPPADS)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
            }
        }
    }

    public override void StartGame()
    {     
        // The board is titled with the coins label, and its description shows the target followed
        // by the needed label, for example 10 and then that label.
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_coins"));
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", (scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed")));
    }

    public override void SetScoreModeTarget()
    {
        teamMode = true;
        // The target grows with team size: CONTROL_TEAMCOINSWIN times half the counted players,
        // with 8 players counted as 6. With a setting of 5, four players need 10 coins and eight
        // players need 15.
        playersTargets = Control.PLAYERS;
        if (Control.PLAYERS == 8)
        {
            playersTargets = 6;
        }
        scoreTarget = GameSettings.CONTROL_TEAMCOINSWIN * (playersTargets / 2);
    }
}
