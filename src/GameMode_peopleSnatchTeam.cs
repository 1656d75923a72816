/*
 * Runs a two-team passenger race. Each people prop collected adds one to the collecting player's
 * team in GameRoundsManager.TEAMSCORE, and the first team to reach scoreTarget wins the game.
 * SetScoreModeTarget derives the target from the player count, and StartGame shows the team score
 * board. AllPlayersDead ends only the current round, with a plain countdown.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class GameMode_peopleSnatchTeam : GameMode
{
    public override void Awake()
    {
        base.Awake();
        noMissionPanelLandscape = true;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        PeopleSnatchCupRoundEnd();
    }

    void PeopleSnatchCupRoundEnd()
    {
        // The status is set to roundOver, not gameOver, so this death ends the round and leaves
        // the team totals as they are.
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;
        Control.Instance.GameOver();
        GUIGame.Instance.bottomBarResult.SetActive(true);
        GuiMultiplayerEndMessages.Instance.ShowPanel();
        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);

        GUIGame.Instance.bottomBarResult.SetActive(true);
    }

    public override void StartGame()
    {
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_passengers"));
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", (scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed")));
    }

    [Skip]
    public override void Collected(PoolHelper.Prop whatProp, int plr)
    {
        // Only people props count; every other prop is ignored.
        if (whatProp == PoolHelper.Prop.people)
        {
            CollectionEval(plr);
        }
    }
    [Skip]
    public void CollectionEval(int plr)
    {
        // Players in the lower half of the indexes form the left team. With 8 players, 0 to 3
        // score for TEAMSCORE[0], and 4 to 7 for TEAMSCORE[1].
        if (plr < Control.PLAYERS / 2)
        {
            GameRoundsManager.TEAMSCORE[0]++;
        }
        else
        {
            GameRoundsManager.TEAMSCORE[1]++;
        }

        if ((GameRoundsManager.TEAMSCORE[0] >= scoreTarget) || (GameRoundsManager.TEAMSCORE[1] >= scoreTarget))
        {
            GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 
            GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 
            // Without jump pads the level-up sequence and the hooter run here. With them, no
            // hooter plays, and the 4,4 countdown starts after the panel instead.
            if (!Persistence.JUMPPADS)
            {
                Control.Instance.StartLevelUpSequence();
                SoundManager.Instance.BeatPlay("!hooter_long_01");
            }

            Control.Instance.stopOverride = true;

            // A tie leaves gameWinner and winner as they were before this call.
            if (GameRoundsManager.TEAMSCORE[0] > GameRoundsManager.TEAMSCORE[1])
            {
                Control.Instance.gameWinner = 0;
                winner = TranslationManager.GetRandomUITranslation("generic_left");
            }
            else if (GameRoundsManager.TEAMSCORE[1] > GameRoundsManager.TEAMSCORE[0])
            {
                Control.Instance.gameWinner = 1;
                winner = TranslationManager.GetRandomUITranslation("generic_right");
            }

            GameMode.showLastWordsBubble = false;
            Control.Instance.GameOver();
            GuiMultiplayerEndMessages.Instance.ShowPanel();
            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));

            if (Persistence.JUMPPADS)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
            }
        }
    }

    [Skip]
    public override void SetScoreModeTarget()
    {
        teamMode = true;
        // The target is CONTROL_TEAMPEOPLEWIN times half the counted players, with 8 players
        // counted as 6. A setting of 4 gives 8 with four players and 12 with eight.
        playersTargets = Control.PLAYERS;
        if (Control.PLAYERS == 8)
        {
            playersTargets = 6;
        }
        scoreTarget = GameSettings.CONTROL_TEAMPEOPLEWIN * (playersTargets / 2);
    }
}
