/*
 * Each pin shows one of five types by activating matching child objects, and scores when an object
 * tagged "coin" collides with it. The static score, multi and powerUp are shared by every pin, so
 * InitPachinkoCoins on any pin resets the totals for all, then turns that pin back into a plain
 * coin. Every Make method except MakeCoin calls ResetPin first, which hides all types and puts
 * each "vis" child back under the pin as static. On a hit the pin plays a sound, updates the
 * shared totals or the cart multiplier, and sends DoBounce to the vis before hiding the type
 * object.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PachinkoPin : MonoBehaviour
{
    public enum Pin { coin, cherry, shoppingCart, superCoin, card }
    public Pin pinType;

    public static ObscuredInt score;
    public static ObscuredInt multi;
    public static ObscuredInt powerUp;


    public GameObject typeRoot;

    public GameObject coin, cart, cherry, superCoin, card;
    GameObject coinVis, cherryVis, superCoinVis, cardVis;

    GameObject GetVis(GameObject go)
    {
        // Transform.Find returns null when no child is named "vis", so a missing child throws here
        // during Awake.
        return go.transform.Find("vis").gameObject;
    }

    void Awake()
    {
        coinVis = GetVis(coin);
        cherryVis = GetVis(cherry);
        superCoinVis = GetVis(superCoin);
        cardVis = GetVis(card);
    }

    public void InitPachinkoCoins()
    {
        powerUp = 0;

        score = 0;
        multi = 1;
        ResetPin();
        MakeCoin();
    }

    void ResetPin()
    {
        typeRoot.SetActive(false);
        // Marked static again here; a cart hit clears it before sending OnShowMulti.
        typeRoot.isStatic = true;

        cart.SetActive(false);

        coin.SetActive(false);
        coinVis.SetActive(false);
        // Each vis is put directly under this pin, hidden and marked static; a hit clears isStatic
        // before the bounce.
        coinVis.transform.parent = transform;
        coinVis.isStatic = true;

        cherry.SetActive(false);
        cherryVis.SetActive(false);
        cherryVis.transform.parent = transform;
        cherryVis.isStatic = true;

        superCoin.SetActive(false);
        superCoinVis.transform.parent = transform;
        superCoinVis.SetActive(false);
        superCoinVis.isStatic = true;

        card.SetActive(false);
        cardVis.transform.parent = transform;
        cardVis.SetActive(false);
        cardVis.isStatic = true;
    }

    public void MakeCoin()
    {
        // MakeCoin does not call ResetPin, so any other type object that is already showing stays
        // active.
        pinType = Pin.coin;
        coinVis.SetActive(true);
        coin.SetActive(true);
    }

    public void MakeCard()
    {
        ResetPin();
        pinType = Pin.card;
        cardVis.SetActive(true);
        card.SetActive(true);
        // Asks any DOTween animation with id "rotate" on this pin or its children to restart; a
        // missing receiver is not an error.
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void MakeShoppingCart()
    {
        ResetPin();
        cart.SetActive(true);

        pinType = Pin.shoppingCart;
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void MakeCherry()
    {
        ResetPin();
        pinType = Pin.cherry;
        cherry.SetActive(true);
        cherryVis.SetActive(true);
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void NextShoppingCart()
    {
        // Received from the machine-wide broadcast on a cart hit, so every pin hides its typeRoot,
        // not just the one that was hit.
        if (typeRoot != null)
        {
            typeRoot.SetActive(false);
        }
    }

    public void MakeSuperCoin()
    {
        ResetPin();
        superCoin.SetActive(true);
        superCoinVis.SetActive(true);
        pinType = Pin.superCoin;
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("coin"))
        {
            if (pinType == Pin.shoppingCart)
            {
                SoundManager.Instance.BeatPlay("unlock01");
                // The broadcast goes out before this pin updates its own typeRoot, so every pin
                // hides its typeRoot first, and then this pin alone clears isStatic and gets
                // OnShowMulti.
                GUIPachinko.Instance.pachinkoMachine.BroadcastMessage("NextShoppingCart", SendMessageOptions.DontRequireReceiver);
                cart.SetActive(false);

                // Each cart hit adds 2 to the shared multiplier, for example 2 becomes 4.
                PachinkoCartMultiplier.Instance.MultiplierIncrease();
                GUIPachinko.Instance.BroadcastMessage("MultiplierUpdated", SendMessageOptions.DontRequireReceiver);

                typeRoot.isStatic = false;
                typeRoot.SendMessage("OnShowMulti", SendMessageOptions.DontRequireReceiver);

            }

            if (pinType == Pin.card)
            {                
                SoundManager.Instance.BeatPlay("!powerup_17");
                GUIPachinko.Instance.PachinkoCardUnlocked();
                cardVis.isStatic = false;
                cardVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                card.SetActive(false);
            }

            if (pinType == Pin.coin)
            {
                SoundManager.Instance.BeatPlay("stunt2");
                // Only the first entry of playerAVT is checked; if it is the coin doubler class, a
                // coin is worth 2 instead of 1.
                if (GUIPachinko.playerAVT[0] == CharacterClassData.Instance.coinDoublerClass)
                {
                    score += 2;
                }
                else
                {
                    score++;
                }
                coinVis.isStatic = false;
                coinVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                coin.SetActive(false);
            }

            if (pinType == Pin.cherry)
            {
                SoundManager.Instance.BeatPlay("unlock04");
                // powerUp counts cherries hit during the run.
                powerUp++;
                cherryVis.isStatic = false;
                cherryVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                cherry.SetActive(false);
            }

            if (pinType == Pin.superCoin)
            {
                // The super coin object is hidden first, before the two sounds play.
                superCoin.SetActive(false);
                SoundManager.Instance.BeatPlay("!cute_rising_sequence_04");
                SoundManager.Instance.BeatPlay("stunt2");
                if (GUIPachinko.playerAVT[0] == CharacterClassData.Instance.coinDoublerClass)
                {
                    // With the coin doubler, a super coin adds twice
                    // GameSettings.PACHINKO_SUPERCOINVALUE.
                    score += GameSettings.PACHINKO_SUPERCOINVALUE * 2;
                }
                else
                {
                    score += GameSettings.PACHINKO_SUPERCOINVALUE;
                }
                superCoinVis.isStatic = false;
                superCoinVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

}
