/*
 * A reveal card that decides which character it shows from its cardType, draws it, and handles the
 * reveal, speech bubble, level display and clicks. Start runs InitCard, which chooses or keeps the
 * class and character pair in avt, spawns the avatar and calls RefreshCard for texts, colours,
 * icons and the duplicate corner. Screens that spawn the card set cardType, and for set cards avt,
 * before Start runs. wasRevealed gates the bubble and clicks; RevealDone or ForceShowRevealBubble
 * sets it, and RefreshLevel then shows the charge level for skill classes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using is2d.Input;
using MysterySquiggle;
using Ricimi;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class RevealCard : CollectorsCard, IPointerClickHandler
{
    public bool fixedClass;
    private int characterClass;
    public enum CardType
    {
        noDupe,
        coins,
        set,
        awarded,
        firstCard
    }
    
    public CardType cardType = CardType.coins;

    /// <summary>
    /// Static, so across all instances it holds the class of whichever card ran InitCard last.
    /// </summary>
    public static ObscuredInt revealClass;

    public GameObject fakePriceButton;
    private GameObject newRibbon;
    private CardRibbons cardRibbon;
    public bool wasRevealed;
    public GameObject speechbubble;
    public TextMeshProUGUI bubbleText;
    public Image chargeLevel;
    public bool fullReveal;
    public TextMeshProUGUI newRibbonMessage;
    private CharacterClassDataSet charClass;
    private int cardLevel;


    public void ChosenCard()
    {
    }

    /// <summary>
    /// Sets wasRevealed first so ShowRevealBubble's guard passes.
    /// </summary>
    public void ForceShowRevealBubble()
    {
        wasRevealed = true;
        ChosenCard();
        ShowRevealBubble();
        RefreshLevel();
    }
    
    /// <summary>
    /// Plain calls do nothing until the card is revealed; an empty text leaves the bubble hidden.
    /// </summary>
    public void ShowRevealBubble(){
        if (!wasRevealed)
        {
            return;        
        }
        
        var txt = RevealBubbleComments.CreateBubbleText(avt);
        
        if (txt != string.Empty)
        {
            speechbubble.SetActive(true);
            bubbleText.enabled = true;
            bubbleText.text = txt;
        }
    }


    public void HideFakePriceButton()
    {
        if (fakePriceButton != null)
        {
            fakePriceButton.SetActive(false);
        }
    }
   
    
    private void Start()
    {
        startScale = gameObject.transform.localScale;

        if (speechbubble != null)
        {
            speechbubble.SetActive(false);
        }

        
        InitCard(avt);
    }


    public virtual void OnPointerClick(PointerEventData eventData)
    {
        ClickCard();
    }

    /// <summary>
    /// Clicks before the reveal are ignored; afterwards the card collection opens on this card's
    /// avt.
    /// </summary>
    public void ClickCard()
    {
        if (wasRevealed)
        {
            AnalyticsManager.Instance.NewOnboardingCardSelected(6);
            GuiCardCollection.SetCardToShow(avt);
            OverlayOptionsManager.HideRevealHint();
            ScenesManager.Instance.ToCardCollection();
        }
    }
    

    public void RevealDone()
    {
        wasRevealed = true;
        RefreshLevel();
        
        // cardRibbon exists only after CreateRibbon has run for a skills, enviro or music class.
        if (cardRibbon != null)
        {
            newRibbon.SetActive(true);
            cardRibbon.RefreshRibbon();
        }
    }
    
    private void CreateRibbon()
    {
        if (
            CharacterClassData.characterClasses[characterClass].type == CharacterClassDataSet.CharacterClassType.skills 
            || CharacterClassData.characterClasses[characterClass].type == CharacterClassDataSet.CharacterClassType.enviro
                        || CharacterClassData.characterClasses[characterClass].type == CharacterClassDataSet.CharacterClassType.music
            
            )
        {
            // Keeps a second call from creating another ribbon.
            if (newRibbon != null)
            {
                return;
            }
        
            newRibbon = Instantiate(MaterialProvider.Instance.newRibbonPrefab);
            cardRibbon = newRibbon.GetComponent<CardRibbons>();
            newRibbon.transform.SetParent(transform, false);
            newRibbon.transform.localScale = transform.localScale;
            
            newRibbon.transform.localPosition = new Vector3(0, 0, 0);
            
            cardRibbon.InitRibbon(avt, false);
            newRibbon.SetActive(false);
        }
    }

    public void RevealClick()
    {
        GetComponent<RevealControl>().RevealClick();

        // The icon ribbon is shown for skill classes only.
        if (!(myClassSet.type == CharacterClassDataSet.CharacterClassType.skills))
        {
            iconRibbon.gameObject.SetActive(false);    
        }
        else
        {
            iconRibbon.gameObject.SetActive(true);
        }
    }

    public void InitCard(int[] initAvt)
    {
        cornerImage = corner.transform.Find("cardCorner").gameObject.GetComponent<Image>();
        corner.SetActive(false);

        // Takes the class from the incoming avt; the type branches below overwrite it when they
        // choose a new pair.
        characterClass = avt[0];
        
        if (cardType == CardType.noDupe)
        {           
            // Integer Random.Range excludes its upper bound, so the roll is 0 to 100. With a
            // TRADEINPERCENTAGE of 30, 31 of the 101 values take the no-dupe path. The other path
            // picks a coin purchase character and unlocks it at once.
            if (Random.Range(0, 101) <= CoinBank.TRADEINPERCENTAGE)               
            {
                avt = CharacterBank.Instance.SelectNoDupeCharacter();
                Debug.Log("NO DUPE");
            }
            else
            {
                avt = CharacterBank.Instance.SelectCoinPurchaseCharacter();
                CharacterBank.Instance.UnlockCharacter(new ObscuredInt[]{avt[0], avt[1]});
            }
            
            revealClass = avt[0];
            characterClass = avt[0];
            GetComponent<RevealControl>().ForceReveal();
        }

        if (cardType == CardType.coins)
        {
            // The very first coin card, when no characters have been bought for coins yet, is
            // always class 14 with a character index from 0 to 3.
            var numCharacters = StatisticsManager.statsObject.totalCharactersForCoins;

            if (numCharacters == 0)
            {
                avt = new[] {14, UnityEngine.Random.Range(0, 4)};
            }
            else
            {
                avt = CharacterBank.Instance.SelectCoinPurchaseCharacter();
            }

            revealClass = avt[0];
            characterClass = avt[0];
            StatisticsManager.WriteGameStats();
        }


        // Set cards keep the avt written by the spawning screen and are revealed straight away.
        if (cardType == CardType.set)
        {
            revealClass = avt[0];
            characterClass = avt[0];
            if (GetComponent<RevealControl>() != null)
            {
                GetComponent<RevealControl>().ForceReveal(); 
            }
            
        }

        // Awarded cards show the pair stored in CharacterBank.ACHIEVEMENTUNLOCK.
        if (cardType == CardType.awarded)
        {
            avt = new[] {(int)CharacterBank.ACHIEVEMENTUNLOCK[0], (int)CharacterBank.ACHIEVEMENTUNLOCK[1]};
            
            revealClass = avt[0];
            characterClass = avt[0];
            if (GetComponent<RevealControl>() != null)
            {
                GetComponent<RevealControl>().ForceReveal(); 
            }
        }

        // firstCard matches no branch above and keeps its avt.
        SpawnCardAvatar();

        RefreshCard();
    }

    
    public void RefreshCard()
    {
        iconRibbon.gameObject.SetActive(false);
        if (chargeLevel != null)
        {
            chargeLevel.gameObject.SetActive(false);    
        }

        
        myClassSet = CharacterClassData.characterClasses[avt[0]];
        
        classColor = myClassSet.classColor;
        cardColor = myClassSet.cardColor;
        
        myClassName.text = myClassSet.className;
        
        BroadcastMessage("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

        charClass = CharacterClassData.characterClasses[avt[0]];
        
        classIcon.color = Color.white;
        myClassSet.classColor.a = 1f;
        classIcon.sprite = MaterialProvider.Instance.classIcons[myClassSet.classId];
        iconRibbon.gameObject.SetActive(false);
        // Without superpowerType, the icon ribbon colour, character text and superpower label are
        // left untouched.
        if (superpowerType != null)
        {
            // Greyed if the class is locked by a condition or this character has no availability.
            if (myClassSet.classCurrentlyLockedByCondition || charClass.currentAvailability[avt[1]] == 0)
            {
                iconRibbon.color = GuiColorProvider.Instance.unavailableCardsColor;
            }
            else
            {
                iconRibbon.color = myClassSet.classColor;
            }
        
            // Skill classes hide the character text and show a superpower label; the icon ribbon
            // appears only while the character is available.
            if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills)
            {
                myCardChar.gameObject.SetActive(false);
                if (charClass.currentAvailability[avt[1]] > 0)
                {
                    iconRibbon.gameObject.SetActive(true);
                }
             
                superpowerType.gameObject.SetActive(true);
                superpowerType.text = TranslationManager.GetUITranslation("generic_superpower");    
            }
            else
            {
                myCardChar.gameObject.SetActive(true);
                
                myCardChar.text = myClassSet.cardCharList[avt[1]];
                // Alpha 0 makes the class icon invisible for non-skill classes.
                myClassSet.classColor.a = 0f;
                classIcon.color = myClassSet.classColor;
                superpowerType.gameObject.SetActive(false);
            }
        }

        
        
   
        // The duplicate corner is shown only for counts above one, tinted with the ribbon colour
        // derived from cardColor.
        if (CharacterClassData.characterClasses[avt[0]].currentAvailability[avt[1]] <= 1)
        {
            corner.SetActive(false);
        }
        else
        {
            corner.SetActive(true);
            cornerImage.color = ColorHelper.ReturnRibbonColor(cardColor);
            doublesType.text = CharacterClassData.characterClasses[avt[0]].currentAvailability[avt[1]].ToString();
        }

        var perkText = myClassSet.cardInfo;
        
        perkText = perkText.Replace("@value", myClassSet.perkFactor.ToString());

        // For classes named by character, the perk line shows the character's name instead of the
        // perk text.
        if (myClassSet.useNamesForClassname)
        {
            perkText = myClassSet.characterNames[avt[1]];
        }
        
        myClassPerk.text = perkText;

        if (cardRibbon != null)
        {
            cardRibbon.RefreshRibbon();
        }
        

    }

    private void RefreshLevel()
    {

        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills && chargeLevel != null)
        {
            chargeLevel.gameObject.SetActive(true);
            chargeLevel.enabled = true;
            // fullReveal always shows levels[3]. Otherwise the level is the class count minus one,
            // so a count of 2 shows levels[1], and counts outside 1 to 4 leave the sprite as it
            // was.
            if (fullReveal)
            {
                chargeLevel.sprite = MaterialProvider.Instance.levels[3];
            }
            else
            {
                cardLevel = CharacterClassData.Instance.ReturnClassCount(characterClass) - 1;
                if (cardLevel >= 0 && cardLevel < 4)
                {
                    chargeLevel.sprite = MaterialProvider.Instance.levels[cardLevel];
                }
            }
        } 
    } 




    /// <summary>
    /// Spawns the avatar for avt and then switches it to its reveal material.
    /// </summary>
    public void SpawnCardAvatar()
    {
        cardAvatar.SpawnAvatar(avt);
        cardAvatar.RevealMaterial();
    }
    

}
