/*
 * Runs a four-player team wave cup. The player count is forced to 4, and the players are deleted
 * and rebuilt whenever the mode changes or players respawn. At each wave end every surviving
 * player adds one to its team's TEAMSCORE, and the game ends once a team reaches scoreTarget while
 * strictly ahead. When all players die, only the round ends, and its winner is the team flagged in
 * bestTeamWaves at the last wave check.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class GameMode_wavesCupGO8BIT : GameMode
{
    int numPlayers;

    public override void Awake()
    {
        minPlayers = 4;
        base.Awake();
        noMissionPanelLandscape = true;
        allowCharacterChange = false;
    }

    public override void GameModeChange()
    {
        // PLAYERS is first raised to at least minPlayers, then PrepareGo8Bit sets it to exactly 4,
        // so a start at 2 or at 8 both end at 4.
        if (Control.PLAYERS < minPlayers)
        {
            Control.PLAYERS = minPlayers;
        }
        myMode = GameRoundsManager.scoreMode;
        PrepareGo8Bit();
    }

    public override void RespawnPlayers()
    {
        PrepareGo8Bit();
    }

    [Skip]
    void PrepareGo8Bit()
    {
        // The count is fixed at 4 before the current players are deleted, and then SpawnGo8BIT is
        // called.
        Control.PLAYERS = 4;
        CreatePlayers.Instance.StartDeletePlayers();
        SpawnGo8BIT();
    }

    public override void CleanUp()
    {
        // Deletes the players when the mode is cleaned up.
        CreatePlayers.Instance.StartDeletePlayers();
    }


    public void SpawnGo8BIT()
    {
    }


    [Skip]
    public override void SetScoreModeTarget()
    {
        teamMode = true;
        // The wave target is read from OptionsManager.GO8BITWAVES.
        scoreTarget = OptionsManager.GO8BITWAVES;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        CheckTeamCupEnd();
    }

    [Skip]
    public override void StartGame()
    {
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_waves"));
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", (scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed")));
    }

    public override void EndWaveCheck()
    {
        // The flags are cleared every wave, then each survivor scores for its team. With 4
        // players, two survivors on the left and one on the right add 2 and 1 and set both flags.
        bestTeamWaves[0] = 0;
        bestTeamWaves[1] = 0;
        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (Control.Instance.playersInGame[i] == 1)
            {
                if (i < Control.PLAYERS / 2)
                {
                    // CUP WAVE SCORE COUNTED HERE
                    GameRoundsManager.TEAMSCORE[0]++;
                    bestTeamWaves[0] = 1;
                }
                else
                {
                    // CUP WAVE SCORE COUNTED HERE
                    GameRoundsManager.TEAMSCORE[1]++;
                    bestTeamWaves[1] = 1;
                }
            }
        }
        CheckTeamCupScores();
    }

    void CheckTeamCupEnd()
    {
        GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.roundOver;

        // Uses the survival flags from the last wave check; if both teams or neither team survived
        // it, roundWinner and winner keep their previous values.
        if (bestTeamWaves[0] > bestTeamWaves[1])
        {
            Control.Instance.roundWinner = 0;
            winner = TranslationManager.GetRandomUITranslation("generic_left");
        }
        else if (bestTeamWaves[1] > bestTeamWaves[0])
        {
            Control.Instance.roundWinner = 1;
            winner = TranslationManager.GetRandomUITranslation("generic_right");
        }

        Control.Instance.GameOver();

        GuiMultiplayerEndMessages.Instance.ShowPanel();
        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }


    void CheckTeamCupScores()
    {
        // A tie at or above the target returns without ending, so play continues until a later
        // wave breaks it. For example, 5 to 5 with a target of 5 goes on, while 7 to 6 ends with
        // the left team winning.
        if ((GameRoundsManager.TEAMSCORE[0] >= scoreTarget) || (GameRoundsManager.TEAMSCORE[1] >= scoreTarget))
        {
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
            else
            {
                return;
            }
            GameRoundsManager.roundEndStatus = GameRoundsManager.StatusType.gameOver; 
            // The level-up sequence and the 4,4 countdown both run here, whether or not jump pads
            // are on.
            Control.Instance.StartLevelUpSequence();
            GameMode.showLastWordsBubble = false;
            Debug.Log("WINNER LASTWORDS NEEDED");

            Control.Instance.GameOver();
            GuiMultiplayerEndMessages.Instance.ShowPanel();
            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
            GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4);
        }
    }
}
