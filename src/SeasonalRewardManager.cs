/*
 * Handles a one-time seasonal character reward on non-desktop devices. When the redeemed flag is
 * already stored, Awake destroys the object. Otherwise Update keeps trying to open the giveaway
 * panel and destroys the object once it opens. SeasonalRewardRedeemed grants the character and
 * stores the flag that later Awake calls check.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SeasonalRewardManager : MonoBehaviour
{
    public static string seasonalRewardKey = "system.newyears18Redeemed";
    // Use this for initialization
    void Awake()
    {
        // On desktop the check is skipped, and TryShowRewardPanel also returns early there, so the
        // object stays but does nothing.
        if (SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.desktop)
        {
            return;
        }

        CheckRewardRedeemed();
    }

    private void CheckRewardRedeemed()
    {
        if (PlayerPrefsX.GetBool(seasonalRewardKey, false))
        {
            Destroy(gameObject);
            return;
        }
    }

    public static void SeasonalRewardRedeemed()
    {
        int seasonalCharacter = 30;
        // The second entry comes from the integer Random.Range(0, 3), so it is 0, 1 or 2.
        ObscuredInt[] unlock = new ObscuredInt[] { seasonalCharacter, Random.Range(0, 3) };
        CharacterBank.ACHIEVEMENTUNLOCK = unlock;
        CharacterBank.Instance.UnlockCharacter(unlock, true);
        // The flag is stored after the unlock, so the next Awake on a non-desktop device destroys
        // the object.
        PlayerPrefsX.SetBool(seasonalRewardKey, true);
    }

    void TryShowRewardPanel()
    {
        if (SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.desktop)
        {
            return;
        }

        if (TutorialManager.onBoardingBlock)
        {
            return;
        }

        if (Control.Instance == null)
        {
            return;
        }

        if (Control.Instance != null && Control.Instance.mode == Control.State.gameplay)
        {
            return;
        }

        if (TransitionManager.Instance.IsTransitioning())
        {
            return;
        }

        // Destroying the object after ShowPanel returns true stops Update from opening the panel
        // again.
        if (GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.seasonalGiveAway))
        {
            Destroy(gameObject);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        TryShowRewardPanel();
    }
}
