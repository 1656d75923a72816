/*
 * Runs the screen that reveals a whole card set. When a scene transition reaches its mid point, it
 * resets the GUI and starts a coroutine that spawns four reveal cards for the last bought card
 * set, one every 0.45 seconds. Each card gets its class and character index before its own Start
 * runs, so it initialises from that pair. Cards report each finished turn through OnDoneTurn,
 * whose counter drives the speech bubble, the super power message and the level-up check.
 * cardsDone, bubbleCard and the cards list are shared by these steps and reset on each activation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using DG.Tweening;
using is2d;
using is2d.Input;
using MysterySquiggle;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUIRevealFullSet : MonoBehaviour
{
    public GameObject[] guiElements;
    public GameObject[] guiElementsStart;
    public GameObject revealCardPrefab;
    public GameObject cardSet;
    private List<GameObject> cards;
    private GameObject go;
    private int cardsDone;
    public int currentClass;
    private int bubbleCard;
    public GameObject superPowerUp;
    /// <summary>
    /// Cached on first access to Instance. If no such component is loaded, FindObjectOfType gives
    /// null and the lookup repeats on the next access.
    /// </summary>
    private static GUIRevealFullSet _instance;
    private Vector3 startPos;
    private RevealCard revealCard;

    public static GUIRevealFullSet Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIRevealFullSet)) as GUIRevealFullSet;
            }
            return _instance;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Only the two transition action strings below do anything; any other value is ignored.
    /// </summary>
    public void TransitionCallback(string action)
    {
        switch (action)
        {
            case "transitionMidOut":
                GuiOut();
                break;
            case "transitionMidIn":
                ActivateGui();
                break;
        }
    }

    private void GuiOut()
    {
        BroadcastMessage("CoinDespawn", SendMessageOptions.DontRequireReceiver);
    }

    private void ActivateGui()
    {
        BroadcastMessage("CoinSpawn", SendMessageOptions.DontRequireReceiver);
        cardsDone = 0;
        CleanCards();
        Persistence.Instance.SetTimeScales(1f);
        ScenesManager.activeGUI = gameObject;
        SetGameObjects(guiElements, false);
        SetGameObjects(guiElementsStart, true);
        // Picks which turn shows the speech bubble, with a smaller upper bound on narrower
        // screens. Both aspect checks can pass, so at aspect 0.4 the last one (bound 2) wins.
        bubbleCard = GRND.Range(0, 4);

        if (ScreenOrientationManager.aspect <= 0.9f)
        {
            bubbleCard = GRND.Range(0, 3);
        }

        if (ScreenOrientationManager.aspect <= 0.5f)
        {
            bubbleCard = GRND.Range(0, 2);
        }

        CreateCards();
        SoundManager.Instance.BeatPlay("!cute_rising_sequence_04");
    }

    /// <summary>
    /// cardsDone is compared before it is incremented. With bubbleCard 1 the bubble is sent on the
    /// second turn to cards[1], which is the card at attach3, because cards fill in spawn order 4,
    /// 3, 2, 1.
    /// </summary>
    public void OnDoneTurn()
    {
        if (cardsDone == bubbleCard)
        {
            cards[bubbleCard].BroadcastMessage("ShowRevealBubble", SendMessageOptions.DontRequireReceiver);
        }

        cardsDone++;

        // After the second turn the super power message gets revealCard, the most recently spawned
        // card, which is attach1 once spawning has finished.
        if (cardsDone == 2)
        {
            superPowerUp.GetComponent<SuperPowerMessage>().TellCard(revealCard);
        }
        
        // Runs on the fourth turn and again on any later one.
        if (cardsDone >= 4)
        {
            XPLevelManager.Instance.OutOfGameLevelUpCheck();
        }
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
        currentClass = CharacterBank.Instance.GetLastBoughtCardset();
        SoundManager.Instance.BeatPlay("unlock03");
        StartCoroutine("SpawnCards");
    }

    IEnumerator SpawnCards()
    {
        float myWait = 0.45f;
        // Waits 0.225 s before card 4, then 0.45 s between cards, so card 1 appears about 1.58 s
        // after the start.
        yield return StartCoroutine("MyDelayMethod", myWait * 0.5f);
        
        InstantiateCard(4);
        yield return StartCoroutine("MyDelayMethod", myWait);

        InstantiateCard(3);
        yield return StartCoroutine("MyDelayMethod", myWait);

        InstantiateCard(2);
        yield return StartCoroutine("MyDelayMethod", myWait);

        InstantiateCard(1);
        OverlayOptionsManager.PlayerNumberChange();
    }
    
    IEnumerator MyDelayMethod(float delay) {
        yield return new WaitForSeconds(delay);
    }

    private void InstantiateCard(int which)
    {
        go = Instantiate(revealCardPrefab);
        revealCard = go.transform.GetChild(0).GetComponent<RevealCard>();
        revealCard.cardType = RevealCard.CardType.set;
        // Written before the card's Start runs, which Unity calls later, so RevealCard.InitCard
        // sees this class; which 4 gives character index 3.
        revealCard.avt = new int[2] {currentClass, which - 1};
        
        cards.Add(go);
        Transform at = cardSet.transform.Find("attach" + which);
        // Parented without keeping its world position, then moved onto the attach point's world
        // position.
        go.transform.SetParent(at, false);
        
        startPos = at.position;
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
