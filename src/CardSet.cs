/*
 * Runs one collection room that shows up to four cards of a single character class. Start stores
 * the ground colours, binds each card to this class and picks a wall decal, and then RefreshCard
 * recolours the room and decides which of the buy, reward, condition and XP-unlock objects are
 * shown. A purchase goes from PurchaseClick to IAPManager.RequestClassPurchase, with
 * PurchaseSucceeded passed as the callback. The buy button is driven through SendMessage, so its
 * object needs receivers such as CardSetBuyButton. Entering a trigger tagged "Finish" attaches the
 * shared collection bubble to one of this room's cards.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using TMPro;
public class CardSet : MonoBehaviour {

    /// <summary>
    /// Init and RefreshAllCards replace this with the class's character count, but the card loops
    /// only ever look at four slots.
    /// </summary>
    private int cnt = 4; //How many Cards

    public int characterClass;
    public GameObject buyButton;
    public GameObject condition;
    public TextMeshProUGUI conditionText;
    /// <summary>
    /// The slot index is the character index within the class, and Init deactivates the slots at or
    /// beyond cnt.
    /// </summary>
    public CollectorsCard[] cards;
    public Color cardColor;
    public GameObject rewardButton;

    private GameObject newRibbon;
    private CardRibbons cardRibbon;
    private Rigidbody rb;
    private CharacterClassDataSet cardSet;


    public TextMeshProUGUI superPowerType;
    public TextMeshProUGUI superPower;
    public TextMeshProUGUI className;
    public Image superPowerRibbon;
    public Image classIcon;
    public GameObject powerHolder;
    public Image wallColorImage;
    public Image colorGround;
    /// <summary>
    /// Start captures this before any recolouring. When the class is unavailable, RefreshCard
    /// forces its alpha to 1 and paints it onto both colorGround and frontGround.
    /// </summary>
    public Color colorGroundStore;
    public Image frontGround;
    public Color frontGroundStore;
    public GameObject XPRewardUnlock;
    public Image undergroundWall;
    /// <summary>
    /// MyCollectionOrder sets this, and RefreshCard compares it with
    /// PlaceCardSets.Instance.groundSet to decide whether the underground wall shows.
    /// </summary>
    private int myOrder;
    /// <summary>
    /// When true, IAPConnection returns true whatever the online state. Start resets it, so a value
    /// set in the inspector does not last into play.
    /// </summary>
    public bool editorShowIAPButton = false;

    private string lockConditonText;


    private bool cullingVisibility;
    /// <summary>
    /// RefreshCard clears this whenever GRND.Range(0, 3) returns 1, and no method here sets it back
    /// to true.
    /// </summary>
    private bool bubbleVisible = true;

    private Color storeColor;

    /// <summary>
    /// RefreshCard resets this at the start of every call, and while it is true the buy button
    /// stays hidden.
    /// </summary>
    private bool xpRewardAvailable = false;
    private Color overrideColor;


    private float dist;
    private float inView;
    private int commentResult;


    private bool hasInternet;

    /// <summary>
    /// Start stores the ground colours first, because RefreshCard repaints colorGround and
    /// frontGround. Init runs before RefreshCard so the cards and the wall decal are bound before
    /// the room is coloured.
    /// </summary>
    void Start() {
        editorShowIAPButton = false;
        colorGroundStore = colorGround.color;
        frontGroundStore = frontGround.color;

        if (undergroundWall != null ) {
            undergroundWall.gameObject.SetActive(false);
        }
        rb = GetComponent<Rigidbody>();
        Init(characterClass);
        RefreshCard();
    }

    /// <summary>
    /// This only stores the order, so it takes effect at the next RefreshCard.
    /// </summary>
    public void MyCollectionOrder(int order) {
        myOrder = order;
    }

    /// <summary>
    /// The button is made non-interactive right after the request, and PurchaseSucceeded turns it
    /// back on. If the class is already fully unlocked, no request is made and nothing here turns
    /// the button back on.
    /// </summary>
    public void PurchaseClick() {
        if (!PresentsBank.Instance.FullClassUnlocked(characterClass)) {
            IAPManager.RequestClassPurchase(characterClass, PurchaseSucceeded);
        }
        buyButton.SendMessage("SetInteraction", false);
    }


    /// <summary>
    /// The button is re-enabled before the result is checked, so a failed purchase leaves it
    /// usable. A successful one unlocks the set and then changes scene.
    /// </summary>
    public void PurchaseSucceeded(bool result) {
        buyButton.SendMessage("SetInteraction", true);
        if (result == true) {
            CharacterBank.Instance.UnlockCardSet(characterClass);
            ScenesManager.Instance.ToFullSetReveal();
        }
    }

    /// <summary>
    /// Premium players never get the in-app purchase. For everyone else, the class data flag
    /// decides.
    /// </summary>
    bool IAPurchaseable() {
        if (Persistence.PREMIUM) {
            return false;
        }
        if (CharacterClassData.characterClasses[characterClass].canBeIAPurchased) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The price label is re-read each time the room is enabled, not only when RefreshCard shows
    /// the button.
    /// </summary>
    void OnEnable() {
        RefreshPriceButton();
    }

    void RefreshPriceButton() {
        if (buyButton != null) {
            // DontRequireReceiver means a missing RefreshButton handler is silently ignored.
            // CardSetBuyButton.RefreshButton takes the price string.
            buyButton.SendMessage("RefreshButton", IAPManager.Instance.GetPriceAndCurrency(characterClass), SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ClaimRewardPress() {
        PresentsBank.Instance.ClaimPresent(CharacterClassData.characterClasses[characterClass]);
    }

    bool RewardTaken() {
        if (CharacterClassData.characterClasses[characterClass].claimedSetCompleteRewards) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The ribbon is parented to the first card with worldPositionStays false, so the zero local
    /// position and rotation place it on that card. It is initialised for character 0 of this
    /// class.
    /// </summary>
    void CreateRibbon() {
        newRibbon = Instantiate(MaterialProvider.Instance.newRibbonPrefab);
        cardRibbon = newRibbon.GetComponent<CardRibbons>();
        newRibbon.transform.SetParent(cards[0].transform, false);
        newRibbon.transform.localPosition = Vector3.zero;
        newRibbon.transform.localEulerAngles = Vector3.zero;
        newRibbon.transform.localScale = new Vector3(1.523188f, 1.523188f, 1.523188f);

        cardRibbon.InitRibbon(new int[] { characterClass, 0 }, true);
        cardRibbon.RefreshRibbon();


    }

    /// <summary>
    /// Init reads the characterClass field to find the class data.
    /// </summary>
    void Init(int cClass) {
        cardSet = CharacterClassData.characterClasses[characterClass];
        cnt = CharacterClassData.characterClasses[characterClass].NumOfCharacterInClass;
        if (condition != null) {
            condition.SetActive(false);

            lockConditonText = cardSet.lockCondition;
            // An empty lock condition is filled from the translation key "class" + classId +
            // "_condition" (class 5 gives "class5_condition"). It is written back into the shared
            // class data, so later reads of that class get the translated text.
            if (lockConditonText == string.Empty) {
                cardSet.lockCondition = TranslationManager.GetCharacterTranslation("class" + cardSet.classId + "_condition");
            }
            conditionText.text = cardSet.lockCondition;
        }


        // For a class with cnt = 2, cards 0 and 1 get avt [class, 0] and [class, 1], and cards 2
        // and 3 are deactivated. Each card's own avt array is filled in place and then passed back
        // to it.
        for (int a = 0; a < 4; a++) {
            if (a < cnt) {
                cards[a].avt[0] = characterClass;
                cards[a].avt[1] = a;
                
                cards[a].InitCard(cards[a].avt, this);
            } else if (cards[a] != null) {
                cards[a].gameObject.SetActive(false);
            }
        }
        MakeRoomNice(true);
    }



    /// <summary>
    /// This is true only when the class is locked by its condition and an in-app purchase is also
    /// not allowed while it is locked.
    /// </summary>
    bool LockedByCondition() {
        if (CharacterClassData.characterClasses[characterClass].classCurrentlyLockedByCondition &&
            !CharacterClassData.characterClasses[characterClass].IAPPossibleIfLocked) {
            return true;
        }
        return false;
    }



    public void CardSetVisibility(bool which) {
    }

    /// <summary>
    /// The condition text setup is repeated here but uses the cardSet bound earlier. The active
    /// cards are refreshed before the room itself.
    /// </summary>
    public void RefreshAllCards() {


        cnt = CharacterClassData.characterClasses[characterClass].NumOfCharacterInClass;
        if (condition != null) {
            condition.SetActive(false);

            lockConditonText = cardSet.lockCondition;
            if (lockConditonText == string.Empty) {
                cardSet.lockCondition = TranslationManager.GetCharacterTranslation("class" + cardSet.classId + "_condition");
            }
            conditionText.text = cardSet.lockCondition;
        }


        for (int a = 0; a < 4; a++) {
            if (a < cnt) {
                cards[a].RefreshCard();
            }
        }
        RefreshCard();
    }

    /// <summary>
    /// Class 18 keeps whatever sprite it already has. Otherwise the decal cycles by class index:
    /// with 10 decals, class 13 gets decal 3. A specialCollectionWallDecals value other than -1
    /// picks from the special decal list instead.
    /// </summary>
    void MakeRoomNice(bool available) {


        if (characterClass == 18) {
            return;
        }

        int decalIndex = characterClass % MaterialProvider.Instance.wallDecals.Length;

        if (cardSet.specialCollectionWallDecals != -1) {

            wallColorImage.sprite = MaterialProvider.Instance.specialWallDecals[cardSet.specialCollectionWallDecals];
        }
        else {
                wallColorImage.sprite = (MaterialProvider.Instance.wallDecals[decalIndex]);

        }
    }



    /// <summary>
    /// This method is called from Start and RefreshAllCards. The XP-unlock object is hidden before
    /// the null guard, so even an early return leaves it off.
    /// </summary>
    public void RefreshCard() {
        xpRewardAvailable = false;

        if (XPRewardUnlock != null) {
            XPRewardUnlock.SetActive(false);
        }
        //accidentally called refreshcard before init as it always keeps tryng to refresh, now will be safe
        if (buyButton == null) { return; }


        cardSet = CharacterClassData.characterClasses[characterClass];
        // The class colour is copied with its alpha, while storeColor below forces the alpha to 1.
        cardColor = new Color(CharacterClassData.characterClasses[characterClass].cardColor.r,
            CharacterClassData.characterClasses[characterClass].cardColor.g,
            CharacterClassData.characterClasses[characterClass].cardColor.b,
            CharacterClassData.characterClasses[characterClass].cardColor.a);

        if (newRibbon != null) {
            cardRibbon.RefreshRibbon();
        }


        
       

        if (GRND.Range(0, 3) == 1) {
            bubbleVisible = false;
        }
        

        if (rewardButton != null) {
            if (PresentsBank.Instance.ClassCompleteRewardAvailable(characterClass) == true && CHEATER.HIDEFORCAPTURE == false) {
                rewardButton.SetActive(true);
            } else {
                rewardButton.SetActive(false);
            }
        }


        // The buy button starts hidden, so the later branches only need to show it. When none of
        // the final branches match, it stays hidden.
        buyButton.SetActive(false);





        storeColor = cardColor;
        storeColor.a = 1;
        if (wallColorImage != null) {
            superPower.color = new Color32(90, 90, 90, 255);

            // The room is unavailable when the class is locked by its condition or
            // ReturnClassCount gives zero or less. In that case the room gets the unavailable
            // palette, and both grounds are set to the stored ground colour.
            if (cardSet.classCurrentlyLockedByCondition || CharacterClassData.Instance.ReturnClassCount(cardSet.classId) <= 0) {
                wallColorImage.color = GuiColorProvider.Instance.unavailableRoomColor;


                colorGroundStore.a = 1;
                colorGround.color = colorGroundStore;
                superPower.color = new Color32(110, 110, 110, 255);
                superPowerRibbon.color = GuiColorProvider.Instance.unavailableRoomColor;


                frontGround.color = colorGroundStore;


                classIcon.color = ColorPalette.Instance.colorPalette[12];
            } else {
                // In an available room the ribbon is coloured before colorGround copies it, so
                // that order matters.
                classIcon.color = ColorHelper.ReturnBrightColor(storeColor);
                superPowerRibbon.color = ColorHelper.ReturnPanelColor(storeColor, 0.3f);
                superPower.color = Color.white;

                storeColor = new Color(CharacterClassData.characterClasses[characterClass].cardColor.r,
               CharacterClassData.characterClasses[characterClass].cardColor.g,
               CharacterClassData.characterClasses[characterClass].cardColor.b,
               CharacterClassData.characterClasses[characterClass].cardColor.a);
                storeColor.a = 1;
                // With a special decal the wall is tinted white, which leaves the sprite's own
                // colours unchanged.
                if (cardSet.specialCollectionWallDecals == -1) {
                    wallColorImage.color = storeColor;

                } else {
                    wallColorImage.color = Color.white;
                }
                frontGround.color = ColorHelper.ReturnPanelColor(storeColor, 0.2f);
                colorGround.color = superPowerRibbon.color;
            }

        }
        
       
        if (className != null) {
            
            className.text = cardSet.className;
            // Only classes of type skills show the power holder, the class icon and the superpower
            // text.
            if (cardSet.type == CharacterClassDataSet.CharacterClassType.skills) {
                powerHolder.SetActive(true);
                classIcon.sprite = MaterialProvider.Instance.classIcons[characterClass];
                superPowerType.text = TranslationManager.GetUITranslation("generic_superpower");
                superPower.text = cardSet.cardInfo;
            } else {
                powerHolder.SetActive(false);
            }

            //new consition for XP bonus class is not looked by other class condition but needs levelling and redemption:
            
        }

        // The XP unlock shows when the class needs redeeming, no cards of it are held and the
        // player's XP level has reached xpUnlockLevel. It clears the condition text and blocks the
        // buy button below.
        if (XPRewardUnlock != null && CharacterClassData.characterClasses[characterClass].needsRedeeming
               && CharacterClassData.Instance.ReturnClassCount(cardSet.classId) <= 0
               && CharacterClassData.characterClasses[characterClass].xpUnlockLevel <= XPLevelManager.XPLevel) {
            xpRewardAvailable = true;
            conditionText.text = string.Empty;
            XPRewardUnlock.SetActive(true);
          
        }

        // Class 18 for non-premium players shows the button whenever it is not fully unlocked,
        // skipping the purchasability, lock, XP and connection checks. Other classes show it only
        // after passing every exclusion and then CheckClassCompleteIndividualSettings,
        // IAPConnection and the HIDEFORCAPTURE check.
        if (characterClass == 18 && Persistence.PREMIUM == false) {

            if (PresentsBank.Instance.FullClassUnlocked(characterClass)) {
                buyButton.SetActive(false);
            } else {
                buyButton.SetActive(true);
            }
        } else if (PresentsBank.Instance.FullClassUnlocked(characterClass) || IAPurchaseable() == false || LockedByCondition() || xpRewardAvailable) {
            buyButton.SetActive(false);
        } else if (CharacterClassData.Instance.CheckClassCompleteIndividualSettings(characterClass) == true &&
            IAPConnection() && CHEATER.HIDEFORCAPTURE == false) {

            buyButton.SetActive(true);
            buyButton.SendMessage("RefreshButton", IAPManager.Instance.GetPriceAndCurrency(characterClass), SendMessageOptions.DontRequireReceiver);
        }
       


        // The condition panel shows only while the class is locked and ReturnClassCount is zero or
        // less.
        if (condition != null) {
            if (CharacterClassData.characterClasses[characterClass].classCurrentlyLockedByCondition &&
                        CharacterClassData.Instance.ReturnClassCount(characterClass) <= 0) {
                condition.SetActive(true);
            } else {
                condition.SetActive(false);
            }
        }

        if (undergroundWall != null) {
            // Rooms whose order is greater than groundSet get the underground wall.
            if (myOrder > PlaceCardSets.Instance.groundSet) {
                undergroundWall.gameObject.SetActive(true);
            } else {
                undergroundWall.gameObject.SetActive(false);
            }
        }

    }

    bool IAPConnection() {

        // This needs both IAPManager.isOnline and Persistence.internetReachable, unless
        // editorShowIAPButton is set.
        if ((IAPManager.isOnline &&
            Persistence.internetReachable) || editorShowIAPButton == true) {
            return true;
        } else {
            return false;
        }
    }

    public void ClaimXPReward() {
        UnlockModuleManager.Instance.SendRedeemEvent(cardSet.xpUnlockLevel);
    }

    /// <summary>
    /// Every card gets the clicked index, and only the card whose character index matches is
    /// enlarged.
    /// </summary>
    public void ButtonClicked(int clickedButton) {
        for (int a = 0; a < cnt; a++) {
            cards[a].SetHighlight(clickedButton);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (CHEATER.HIDEFORCAPTURE == true) { return; }
        if (col.gameObject.CompareTag("Finish")) {
            // SetBubbleComment returns either a card index for the bubble or -1, which means no
            // bubble is shown.
            commentResult = GuiCardCollection.Instance.SetBubbleComment(characterClass);

            if (commentResult != -1) {
                GuiCardCollection.Instance.BubbleTimer();
                GuiCardCollection.Instance.collectionBubble.SetActive(false);
                // Turning the bubble off and then on makes Unity run its OnDisable and OnEnable
                // again.
                GuiCardCollection.Instance.collectionBubble.SetActive(true);

                

                GuiCardCollection.Instance.collectionBubble.transform.position = Vector3.zero;
                // SetParent with false keeps local values, so the world position is set only after
                // parenting. A card at (100, 50, 0) puts the bubble at (100, 50, -10).
                GuiCardCollection.Instance.collectionBubble.transform.SetParent(transform, false);
                GuiCardCollection.Instance.collectionBubble.transform.position = cards[commentResult].transform.position + new Vector3(0, 0, -10);

            }
        }
    }


    void CheckOverrideColor() {
    }




    void Update() {

    }
}
