/*
 * Shows one character card, identified by avt as [class index, character index], either inside a
 * CardSet or on its own. InitCard stores avt and the owning set, spawns the avatar, then
 * RefreshCard reads the class data to set the texts, colours, duplicate-count corner, mission
 * progress and an optional coin buy button. A click opens the detail panel, or, with
 * CHEATER.CARDUNLOCK set, removes or unlocks the character depending on where the press landed.
 * SetHighlight enlarges and pulls forward the card whose character index matches and resets the
 * others.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine.EventSystems;
using caitos;

public class CollectorsCard : MonoBehaviour, IPointerClickHandler {

    public CharacterClassDataSet myClassSet;
    public Color classColor;
    public Color cardColor;
    public CardAvatar cardAvatar;
    public TextMeshProUGUI myClassName;
    public TextMeshProUGUI myCardChar;
    public TextMeshProUGUI myClassPerk;
    public Image classIcon;
    public TextMeshProUGUI superpowerType;
    public Image iconRibbon;
    public CardSet mother;
    public Color lastColor;
    public bool highlight;
    public Vector3 startScale;
    public bool cardAvailable;
    public GameObject corner;
    public TextMeshProUGUI doublesType;
    public TextMeshProUGUI mission;
    public GameObject missionGO;
    public Image cornerImage;
    public Transform rotateRoot;
    public bool doSlightRotations = false;
    
    public GameObject chargedIcon;

    public TextMeshProUGUI cardPrice;
    public Button buyButtonCoins;
    public Image cardImage;

    /// <summary>
    /// CardSet.Init fills this array in place and then passes the same array to InitCard.
    /// </summary>
    public int[] avt = new int[] { 1, 1 };  //store the class, individual charID

    private CharacterClassDataSet charClass;
    private bool isAvailable;

    /// <summary>
    /// startScale is captured here, so SetHighlight always scales relative to the authored size.
    /// </summary>
    void Awake()
    {
        startScale = gameObject.transform.localScale;
        corner.SetActive(false);

        SetRaycastTarget(false);

        if (doSlightRotations == true) {
            SlightRotations();
        }
        if (buyButtonCoins != null) {
            buyButtonCoins.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The rotation is reset first, then there is a 1-in-5 chance of a 30-degree tilt. Otherwise
    /// there is a 1-in-2 chance of a 15-degree tilt, each times MathHelp.RandomDirection(). Overall
    /// that is 20% at 30 degrees, 40% at 15 degrees and 40% none.
    /// </summary>
    void SlightRotations() {
        rotateRoot.transform.localEulerAngles = new Vector3(0, 0, 0);

        if (Random.Range(0, 5) == 0) {
            rotateRoot.transform.localEulerAngles += new Vector3(0, 0, 30) * MathHelp.RandomDirection();
        } else if (Random.Range(0, 2) == 0) {
            rotateRoot.transform.localEulerAngles += new Vector3(0, 0, 15) * MathHelp.RandomDirection();
        }
    }
    


    public void SetRaycastTarget(bool mode) {
        if (cardImage != null) {
            cardImage.raycastTarget = true;
        }
    }

    public void ToCardDetail() {
        OverlayOptionsManager.HideCollectionHint();
        GuiCardCollection.Instance.ShowDetailPanel(avt);
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (CHEATER.CARDUNLOCK == false) {
            ToCardDetail();
        } else {

            // A press below the card's screen-space centre removes the character, and any other
            // press unlocks it. The active view is refreshed either way.
            Vector2 myPosition = ScenesManager.GUICAMERA.WorldToScreenPoint(transform.position);

            if (eventData.pressPosition.y < myPosition.y) {
                CharacterClassData.Instance.RemoveCharacter(new ObscuredInt[] { avt[0], avt[1] });
            } else {
                CharacterClassData.Instance.DebugUnlock(avt);
            }
            
            GuiCardCollection.Instance.RefreshActiveOnly();
        }
    }

    public void BuyIndividual() {
        CoinBank.Instance.BuyIndividualCard(avt);
    }

    public void HideCards() {
        SetHighlight(-1);
    }

    /// <summary>
    /// A matching card gets 1.2× scale at z -400. The others return to startScale at z = index ×
    /// 30, so index 2 sits at z 60. Passing -1 resets every card whose index is 0 or more.
    /// </summary>
    public void SetHighlight(int which) {
        if (avt[1] == which) {
            highlight = true;
            gameObject.transform.localScale = startScale * 1.2f;
            gameObject.transform.localPosition = new Vector3(0, 0, -400);
        } else {
            gameObject.transform.localScale = startScale;
            highlight = false;
            gameObject.transform.localPosition = new Vector3(0, 0, avt[1] * 30);
        }
    }

    public void InitCard(int[] initAvt) {
        InitCard(initAvt, null);
    }

    /// <summary>
    /// avt is kept by reference, not copied. The avatar is spawned before refreshing because
    /// RefreshCard calls cardAvatar.RefreshMaterial.
    /// </summary>
    public void InitCard(int[] initAvt, CardSet mth) {
        avt = initAvt;
        mother = mth;

        SpawnCardAvatar();

        gameObject.SendMessage("RefreshCard");
        RefreshCard();

        SetHighlight(-1);
    }

    public void RefreshCard() {

        myClassSet = CharacterClassData.characterClasses[avt[0]];
        if (CharacterClassData.Instance.CheckIndividualTargetCondition(avt, myClassSet) == true) {
            missionGO.SetActive(false);
        } else {
            missionGO.SetActive(true);
        }
        // This shows progress as current/target, for example "3/10". The mission object is hidden
        // once the individual condition is met.
        mission.text = myClassSet.currentIndividualConditionValues[avt[1]] + "/" + myClassSet.individualConditionTargets[avt[1]].ToString();

            classColor = myClassSet.classColor;
        cardColor = myClassSet.cardColor;
        myClassName.text = myClassSet.className;
        charClass = CharacterClassData.characterClasses[avt[0]];
        string tmpSuperPower = myClassSet.cardInfo;
        isAvailable = CharacterClassData.Instance.CheckIndividualTargetCondition(avt);

        if (chargedIcon != null) {
            chargedIcon.SetActive(false);
        }

      

        // An availability of 0 gives the unavailable colour. A value above 1 shows that count in
        // the corner, so 3 shows "3".
        if (charClass.currentAvailability[avt[1]] == 0) {
            cardColor = GuiColorProvider.Instance.unavailableCardsColor;
            cardAvailable = false;
        } else {
            if (chargedIcon != null && myClassSet.type == CharacterClassDataSet.CharacterClassType.skills) {
                chargedIcon.SetActive(true);
            }
            cardAvailable = true;
        }
        // SetColor goes to this object and all of its children, and objects without a handler
        // ignore it.
        BroadcastMessage("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

        if (charClass.currentAvailability[avt[1]] <= 1) {
            corner.SetActive(false);
        } else {
            corner.SetActive(true);
            cornerImage.color = ColorHelper.ReturnRibbonColor(cardColor);
            doublesType.text = charClass.currentAvailability[avt[1]].ToString();
        }

        // "@value" is replaced by perkFactor, so "+@value%" with 5 becomes "+5%". For classes that
        // use names, a held card shows the character's name instead.
        tmpSuperPower = tmpSuperPower.Replace("@value", myClassSet.perkFactor.ToString());
        if (myClassSet.useNamesForClassname && charClass.currentAvailability[avt[1]] > 0) {
            tmpSuperPower = myClassSet.characterNames[avt[1]];
        }

        myClassPerk.text = tmpSuperPower;

        cardAvatar.RefreshMaterial();

        if (buyButtonCoins != null) {
            // The coin button shows only when this card is not held, the class has a count above
            // 0, the individual condition is met and coin purchase is allowed. It is interactable
            // only when the price is affordable, and "<sprite=0>" is a TextMeshPro inline sprite
            // tag.
            if (myClassSet.currentAvailability[avt[1]] == 0 && CharacterClassData.Instance.ReturnClassCount(avt[0]) > 0 && CharacterClassData.Instance.CheckIndividualTargetCondition(avt) && myClassSet.winnableViaCoinsPurchase == true) {
                cardPrice.text = CoinBank.Instance.IndividualCardCoinPrice(avt[0]) + "<sprite=0>";

                if (CoinBank.Instance.CanAffordIndividualPurchase(avt[0]) == true) {
                    buyButtonCoins.interactable = true;
                } else {
                    buyButtonCoins.interactable = false;
                }

                buyButtonCoins.gameObject.SetActive(true);

            } else {
                buyButtonCoins.interactable = false;
                buyButtonCoins.gameObject.SetActive(false);
            }
        }
    }


    private void SpawnCardAvatar() {
        cardAvatar.SpawnAvatar(avt);

    }
}
