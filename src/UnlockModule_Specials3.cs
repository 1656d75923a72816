/// <summary>
/// Unlocks up to four characters of this module's class at game end, each when its own statistic
/// reaches its individual target, and grants a matching achievement. Index 0 uses presents hit, 1
/// uses completed snow missions, 2 uses power-ups used and 3 uses whole seconds played. At init,
/// the module removes itself if the full class is already unlocked.
/// </summary>
public class UnlockModule_Specials3 : UnlockModule_Base
{
    public override void PostInit()
    {
        if (CharacterClassData.Instance.FullClassUnlocked(this.classNum))
            UnlockModuleManager.Instance.RemoveUnlockModule(this);
    }

    public UnlockModule_Specials3()
    {

    }

    public override void GameEnded()
    {
        this.CheckUnlockConditions();
    }

    void CheckCharacter(int cCharacter, int value)
    {
        SetCharacter(cCharacter);
        if (this.CharacterUnlocked())
            return;

        this.SyncConditions(value);

        // Values are still synced during an onboarding run, but no unlock happens then.
        if (TutorialManager.onBoardingRun)
            return;

        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {
            if (currentCharacter == 0)
                UnlockAndAchievement("achievement_collect_parcels");
            if (currentCharacter == 1)
                UnlockAndAchievement("achievement_snowMissions");
            if (currentCharacter == 2)
                UnlockAndAchievement("achievement_powerupsUsed");
            if (currentCharacter == 3)
                UnlockAndAchievement("achievement_secondsPlayed");
        }
    }

    void CheckUnlockConditions()
    {
        #region singleCharacters

        CheckCharacter(0, StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.presents]);
        CheckCharacter(1, MissionManager.Instance.SnowMissionsCompleted);
        CheckCharacter(2, StatisticsManager.statsObject.powerUpsUsed);
        CheckCharacter(3, (int)StatisticsManager.statsObject.totalTimePlayedSeconds);


        #endregion

    }
}
