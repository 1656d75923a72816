/*
 * Checks an unlock condition: when a game ends with totalTicketInGame at or above the configured
 * threshold, it unlocks the class and its card set, then removes itself; PostInit removes it early
 * if FullClassUnlocked(18) already holds.
 */
using UnityEngine;

public class UnlockModule_Bankers : UnlockModule_Base
{
    int frameCounter;
    
	public UnlockModule_Bankers()
	{
		
	}
    
    public override void PostInit()
    {
        // Stores classNum in the array later published as CharacterBank.ACHIEVEMENTUNLOCK.
        unlockCharacterObscured[0] = classNum;
        
        if(PresentsBank.Instance.FullClassUnlocked(18))
        {
            UnlockModuleManager.Instance.RemoveUnlockModule(this);
        }
    }
    
    public override void GameEnded()
    {
        if(StatisticsManager.statsObject.totalTicketInGame >= GameSettings.COINSBANK_BANKERTICKETSUNLOCK)
        {
            CharacterClassData.Instance.ConditionUnlockClass(classNum);
            CharacterBank.Instance.UnlockCardSet(classNum);
            CharacterBank.ACHIEVEMENTUNLOCK = unlockCharacterObscured;
            CharacterBank.Instance.AddToNewClassesThisSession(classNum);
            if (!Persistence.JUMPPADS) GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.fullClassUnlock, 1.0f);
            // Removing the module stops the unlock from repeating after later games.
            UnlockModuleManager.Instance.RemoveUnlockModule(this);
        }
    }
}
