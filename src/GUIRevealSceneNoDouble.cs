/*
 * Runs a reveal screen that shows a single card whose type, noDupe or awarded, comes from the
 * static RevealMode, which must be set before the transition's mid point calls ActivateGui. The
 * card chooses its character itself once its Start runs. When its turn is reported through
 * OnRealTurnDone, the screen forces the speech bubble, checks for a level-up and hands the card to
 * the super power message.
 */
using System.Collections.Generic;
using DG.Tweening;
using is2d;
using is2d.Input;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUIRevealSceneNoDouble : MonoBehaviour
{
    public GameObject[] guiElements;
    public GameObject[] guiElementsStart;
    public GameObject revealCardPrefab;
    /// <summary>
    /// Static, so it persists between activations; it is read only when a card is instantiated.
    /// </summary>
    public static Mode RevealMode;
    public enum Mode {noDupe, awarded};
    private List<GameObject> cards;
    private GameObject go;
    public GameObject superPowerUp;
    public Transform attachTo;
    private static GUIRevealSceneNoDouble _instance;
    private Vector3 startPos;
    private RevealCard revealCard;

    public static GUIRevealSceneNoDouble Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIRevealSceneNoDouble)) as GUIRevealSceneNoDouble;
            }
            return _instance;
        }
    }

    private void Awake()
    {
        superPowerUp.SetActive(false);
    }

    public void TransitionCallback(string action)
    {
        switch (action)
        {
            case "transitionMidIn":
                ActivateGui();
                break;
        }
    }

    public void OnRealTurnDone()
    {

        // Broadcast through this object's hierarchy, so it reaches the RevealCard under the
        // spawned card and marks it revealed before the bubble text is built.
        BroadcastMessage("ForceShowRevealBubble", SendMessageOptions.DontRequireReceiver);
        XPLevelManager.Instance.OutOfGameLevelUpCheck();
        superPowerUp.GetComponent<SuperPowerMessage>().TellCard(revealCard);
    }

    public void OnDoneTurn()
    {
        
    }

    private void ActivateGui()
    {
        superPowerUp.SetActive(false);
        ScenesManager.activeGUI = gameObject;
        Persistence.Instance.SetTimeScales(1f);
        SetGameObjects(guiElements, false);
        SetGameObjects(guiElementsStart, true);
        CreateCards();
        SoundManager.Instance.BeatPlay("!cute_rising_sequence_04");
    }

    private void CleanCards()
    {
        if (cards == null)
        {
            return;
        }
        
        foreach (var card in cards)
        {
            if (card != null)
            {
                Destroy(card);
            }
            
        }
    }

    private void CreateCards()
    {
        superPowerUp.SetActive(false);
        CleanCards();
        cards = new List<GameObject>();

        // Only one card is made, placed at the Attach2 point.
        InstantiateCard(2);
    
        SoundManager.Instance.BeatPlay("unlock03");
    }

    private void InstantiateCard(int which)
    {
        go = Instantiate(revealCardPrefab);
        cards.Add(go);
        revealCard = go.transform.GetChild(0).GetComponent<RevealCard>();

        // If RevealMode matches neither case, the prefab's serialized cardType is kept.
        if (RevealMode == Mode.awarded)
        {
            revealCard.cardType = RevealCard.CardType.awarded;
        }
        
        if (RevealMode == Mode.noDupe)
        {
            revealCard.cardType = RevealCard.CardType.noDupe;
        }
     
        // Parented under attachTo but placed at the world position of this object's Attach2 child.
        go.transform.SetParent(attachTo, false);
        
        startPos = transform.Find("Attach" + which).position;
        go.transform.position = startPos;
    }

    public void ClaimRewardPress()
    {
        PresentsBank.Instance.ClaimPresent();
    }

    public void CardRevealEnd()
    {
        SetGameObjects(guiElements, true);
    }

    private void SetGameObjects(GameObject[] objects, bool active)
    {
        foreach (var o in objects)
        {
            o.SetActive(active);
        }
    }
}
