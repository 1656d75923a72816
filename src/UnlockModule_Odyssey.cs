/*
 * Tracks one unlock across a game. After each wave it compares the monolith hit count with
 * setTarget, and once that count is reached it starts the monolith incident. At game end it
 * unlocks this module's class. eventHappened carries the wave result to GameEnded. When
 * ReturnClassCount(33) is above zero, nothing is unlocked and the module removes itself at game
 * start.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Unlocks this class once propsHit[monolith] reaches setTarget; the check runs after each wave, the
/// unlock happens when the game ends.
/// </summary>
public class UnlockModule_Odyssey : UnlockModule_Base
{
    bool eventHappened = false;

    int setTarget = 20;
    bool doCheck = true;

    public override void PostInit()
    {
        // Builds the displayed lock condition text with setTarget as the amount, e.g. 20.
        string lockCondition = TranslationManager.GetCharacterTranslation("class33_condition", new Dictionary<string, string>
            {
                {"amount", setTarget.ToString()}
            });

        CharacterClassData.characterClasses[classNum].lockCondition = lockCondition;
    }

    public UnlockModule_Odyssey()
    {

    }

    public override void GameEnded()
    {
        if (CharacterClassData.Instance.ReturnClassCount(33) > 0)
            return;

        if (eventHappened)
        {
            eventHappened = true;
            unlockCharacter[0] = classNum;
            // Random.Range with ints excludes the upper bound, so this picks 0 to 3.
            unlockCharacter[1] = UnityEngine.Random.Range(0, 4);
            // The obscured copy is what gets stored in ACHIEVEMENTUNLOCK and passed to
            // UnlockCharacter.
            unlockCharacterObscured = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]
            {
                unlockCharacter[0],
                unlockCharacter[1]
            };

            CharacterClassData.Instance.ConditionUnlockClass(classNum);

            CharacterBank.ACHIEVEMENTUNLOCK = unlockCharacterObscured;

            CharacterBank.Instance.UnlockCharacter(unlockCharacterObscured);

            if (!Persistence.JUMPPADS)
            {
                GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.characterUnlocked, 1f, true);

            }

            UnlockModuleManager.Instance.RemoveUnlockModule(this);
        }
    }

    public override void GameStarted()
    {
        if (CharacterClassData.Instance.ReturnClassCount(33) > 0)
        {
            UnlockModuleManager.Instance.RemoveUnlockModule(this);
            return;
        }

    }

    public override void WaveDone()
    {
        CheckUnlockConditions();
    }

    void CheckUnlockConditions()
    {
        if (!doCheck)
            return;

        if (eventHappened)
            return;

        if (StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.monolith] >= setTarget)
        {
            IncidentManager.Instance.StartIncident(IncidentManager.Incident.monolith);
            eventHappened = true;
            // Stops later waves from restarting the incident, and the return skips the ownership
            // check below.
            doCheck = false;
            return;
        }

        if (CharacterClassData.Instance.ReturnClassCount(33) > 0)
        {
            doCheck = false;
        }
    }


}
