/*
 * Fills a card with a randomly chosen duplicate character. InitCard picks a class and character
 * pair from the available duplicates, or falls back to class 1, character 1 when there are none.
 * It then spawns the avatar for that pair and fills in the texts, colours and duplicate counter.
 * avt carries the pair between these steps: avt[0] indexes the class and avt[1] the character
 * within it.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using MysterySquiggle;
using SoftMasking;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RandomDouble : MonoBehaviour
{
    public CharacterClassDataSet myClassSet;
    public Color classColor;
    public Color cardColor;
    public CardAvatar cardAvatar;
    public TextMeshProUGUI myClassName;
    public TextMeshProUGUI myCardChar;
    public TextMeshProUGUI myClassPerk;
    public CardSet mother;
    public Color lastColor;
    public bool highlight;
    public Vector3 startScale;
    public bool cardAvailable;
    public int[] avt = {1, 1};

    public GameObject corner;

    public TextMeshProUGUI doublesType;
    
    private int duplicateIndex;

    private ObscuredInt[] duplicateCharacter = new ObscuredInt[2];

    private CharacterClassDataSet charClass;

    private void Start()
    {
        avt[0] = 1;
        avt[1] = 1;
        InitCard(avt);
    }

    public void InitCard(int[] initAvt)
    {  
        // Each list entry is a two-element class and character pair; a random position in the list
        // picks one.
        if (CharacterClassData.Instance.AvailableDuplicates.Count > 0)
        {
            duplicateIndex = GRND.Range(0, CharacterClassData.Instance.AvailableDuplicates.Count);
            
            duplicateCharacter = CharacterClassData.Instance.AvailableDuplicates[duplicateIndex];
        }
        else
        {
            duplicateCharacter[0] = 1;
            duplicateCharacter[1] = 1;
        }
        
        
        avt[0] = duplicateCharacter[0];
        avt[1] = duplicateCharacter[1];
        
        SpawnCardAvatar();

        OnlyRefreshCard();
    }


    private void RefreshCard()
    {
        InitCard(new int[2]);
    }

    private void OnlyRefreshCard()
    {
        myClassSet = CharacterClassData.characterClasses[avt[0]];

        classColor = myClassSet.classColor;
        cardColor = myClassSet.cardColor;

        myClassName.text = myClassSet.className;

        myCardChar.text = myClassSet.cardCharList[avt[1]];
        charClass = CharacterClassData.characterClasses[avt[0]];
        var perkText = myClassSet.cardInfo;

        var tooMany = true;

        for (var q = 0; q < 4; q++)
        {
            if (charClass.currentAvailability[q] > 0)
            {
                tooMany = false;
                break;
            }
        }

        // A character with zero availability is drawn in the unavailable colour and flagged as not
        // available.
        if (charClass.currentAvailability[avt[1]] == 0)
        {
            cardColor = GuiColorProvider.Instance.unavailableCardsColor;
            cardAvailable = false;
        }
        else
        {
            cardAvailable = true;
        }

        // For classes named by character, the class name slot shows the character's name and the
        // character slot shows a translated label.
        if (myClassSet.useNamesForClassname)
        {
            myCardChar.text = TranslationManager.GetRandomUITranslation("card_specialClassCharacter");
            myClassName.text = myClassSet.characterNames[avt[1]];
        }
        else
        {
            myCardChar.text = myClassSet.cardCharList[avt[1]];
        }
        
        BroadcastMessage("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

        
        // The corner badge appears only for counts above one; a count of 3 shows "3".
        if (charClass.currentAvailability[avt[1]] <= 1)
        {
            corner.SetActive(false);
        }
        else
        {
            corner.SetActive(true);
            doublesType.text = charClass.currentAvailability[avt[1]].ToString();
        }
        
        // @value in the class's card info is replaced by perkFactor.
        perkText = perkText.Replace("@value", myClassSet.perkFactor.ToString());
        myClassPerk.text = perkText;
        
        cardAvatar.RefreshMaterial();
    }

    private void SpawnCardAvatar()
    {
        cardAvatar.SpawnAvatar(avt);
    }
}
