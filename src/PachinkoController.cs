/*
 * Fills the pachinko board with specials before a run, following the static FORCEMODE.
 * PlaceSpecials shows or hides the multiplier shopping cart by XP unlock, turns a gift run into a
 * first run when fastRunCheck is off and at most one present has been received, then applies one
 * base layout plus random extras for that mode. All placement goes through create calls on the
 * PachinkoStory entries of pachinkoElements, and index 1 and the last index are used directly, so
 * the array needs at least two entries. Each extra returns early unless its XP feature is
 * unlocked, and the modes none and debug place nothing here.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using DG.Tweening;
using Rewired;

public class PachinkoController : MonoBehaviour
{
    public enum Pachinko { firstRun, gift, videoAd, setComplete, none, debug }

    public PachinkoStory[] pachinkoElements;

    public static Pachinko FORCEMODE;
    public Pachinko debugForced = Pachinko.none;

    public static bool pachinkoMode;
    public GameObject shoppingCart;

    public static ObscuredBool paidDrop = false;

    public void PlaceSpecials()
    {
        //Включить ли множитель монеты в зависимости от XP.
        if (XPLevelManager.Instance.FeatureUnlocked("multiplierCart"))
        {
            shoppingCart.SetActive(true);
        }
        else
        {
            shoppingCart.SetActive(false);
        }

        // This runs before the mode checks, so a converted gift run gets the first-run layout and
        // none of the gift extras.
        if (!GUIPachinko.Instance.fastRunCheck && PresentManager.presentsReceived <= 1 && FORCEMODE == Pachinko.gift)
        {
            FORCEMODE = Pachinko.firstRun;
        }


        //Первый запуск.
        if (FORCEMODE == Pachinko.firstRun)
        {
            // Called twice, so every element gets six first-run super coins, the last element
            // eight more and element 1 four more; with five elements the last ends with 14.
            FirstRunBase();
            FirstRunBase();
        }

        //Подарочные коллекции.
        if (FORCEMODE == Pachinko.gift)
        {
            GiftCompleteBase();
            // GetRnd has an exclusive upper bound, so this adds 1 to 3 carts.
            AddMultiCarts(GetRnd(1, 4));
            // Only a roll of 0 out of 0 to 4 adds a card, a 1 in 5 chance.
            if (GetRnd(0, 5) == 0)
            {
                AddUnlockCard();
            }
            // Adds 2 to 4 cherries.
            AddCherries(GetRnd(2, 5));
        }

        //Обеспечить комплект в игре.
        if (FORCEMODE == Pachinko.setComplete)
        {
            GiftCompleteBase();
            AddCherries(GetRnd(1, 6));
            AddMultiCarts(GetRnd(1, 4));
            // A 1 in 3 chance of a card, higher than in gift mode.
            if (GetRnd(0, 3) == 0)
            {
                AddUnlockCard();
            }
        }

        //Видеореклама.
        if (FORCEMODE == Pachinko.videoAd)
        {
            VideoAdPachinkoBase();
            AddMultiCarts(GetRnd(1, 3));
            AddCherries(GetRnd(1, 7));
            // A 1 in 7 chance of a card for video ad runs.
            if (GetRnd(0, 7) == 0)
            {
                AddUnlockCard();
            }
        }
    }

    void AddCherries(int amount)
    {
        if (!XPLevelManager.Instance.FeatureUnlocked("powerUps"))
        {
            return;
        }

        // A roll of 0 to 2 out of 0 to 3 gives a 3 in 4 chance that the last element gets one
        // cherry, which counts toward amount.
        if (GetRnd(0, 4) < 3)
        {
            pachinkoElements[pachinkoElements.Length - 1].CreateCherry();
            amount--;
        }

        for (int i = 0; i < amount; i++)
        {
            // The exclusive bound of Length - 1 leaves out the last element, so with five elements
            // random cherries land on indexes 0 to 3.
            int rnd = GetRnd(0, pachinkoElements.Length - 1);
            pachinkoElements[rnd].CreateCherry();
        }
    }

    void AddMultiCarts(int amount)
    {
        if (!XPLevelManager.Instance.FeatureUnlocked("multiMultipliers"))
        {
            return;
        }

        for (int i = 0; i < amount; i++)
        {
            int rnd = GetRnd(0, pachinkoElements.Length - 1);
            pachinkoElements[rnd].CreateCartMuliplier();
        }
    }

    void AddUnlockCard()
    {
        if (!XPLevelManager.Instance.FeatureUnlocked("coinchinkoCharacters"))
        {
            return;
        }

        int rnd = GetRnd(0, pachinkoElements.Length - 1);
        pachinkoElements[rnd].CreateCard();
    }

    void VideoAdPachinkoBase()
    {
        for (int i = 0; i < pachinkoElements.Length; i++)
        {
            // Rolls of 0 or 1 out of 0 to 2 give each element a 2 in 3 chance of a super coin.
            if (GetRnd(0, 3) <= 1)
            {
                pachinkoElements[i].CreateSuperCoin();
            }
        }
        pachinkoElements[pachinkoElements.Length - 1].CreateRandomSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateRandomSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateRandomSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateRandomSuperCoin();
        pachinkoElements[1].CreateSuperCoin();
        pachinkoElements[1].CreateSuperCoin();
    }



    //Первый запуск.
    void FirstRunBase()
    {
        for (int i = 0; i < pachinkoElements.Length; i++)
        {
            pachinkoElements[i].CreateSuperCoinFirst();
            pachinkoElements[i].CreateSuperCoinFirst();
            pachinkoElements[i].CreateSuperCoinFirst();
        }


        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoinFirst();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoinFirst();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoinFirst();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoinFirst();
        pachinkoElements[1].CreateSuperCoinFirst();
        pachinkoElements[1].CreateSuperCoinFirst();

    }

    void GiftCompleteBase()
    {
        for (int i = 0; i < pachinkoElements.Length; i++)
        {
            pachinkoElements[i].CreateSuperCoin();
            pachinkoElements[i].CreateSuperCoin();
            pachinkoElements[i].CreateRandomSuperCoin();
            pachinkoElements[i].CreateSuperCoin();
        }


        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();
        pachinkoElements[0].CreateSuperCoin();
        pachinkoElements[0].CreateRandomSuperCoin();
        pachinkoElements[1].CreateSuperCoin();
        pachinkoElements[1].CreateRandomSuperCoin();
    }

    /// <summary>
    /// Uses Unity's integer Random.Range, so to is never returned.
    /// </summary>
    int GetRnd(int from, int to)
    {
        return Random.Range(from, to);
    }
}
