/*
 * Runs a pick-one-of-three reveal screen. On activation it deals three face-down cards that slide
 * up into place; CardSelected keeps the chosen one, sends the others away and gives the chosen
 * RevealCard to the super power message. The card prefab depends on whether any coin card has been
 * revealed before. After the chosen card's turn, OnRealTurnDone stops coin spawning, forces the
 * speech bubbles, may show a detail hint and requests an interstitial; OnDoneTurn then shows the
 * remaining GUI elements. The cards list links creation and selection and is rebuilt on every
 * activation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using is2d;
using is2d.Input;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUISingleRevealScene : MonoBehaviour
{
    public GameObject[] guiElements;
    public GameObject[] guiElementsStart;
    public GameObject revealCardPrefab;
    public GameObject revealFirstCardPrefab;
    public DOTweenAnimation flashAni;
    public GameObject detailHint;
    public GameObject superPowerUp;
    public Transform attachTo;
    private List<GameObject> cards;

    private GameObject go;

    private static GUISingleRevealScene _instance;
    private Vector3 startPos;

    public static GUISingleRevealScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUISingleRevealScene)) as GUISingleRevealScene;
            }
            return _instance;
        }
    }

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
    
    /// <summary>
    /// Hidden here and again in ActivateGui, so they start hidden both on load and on each
    /// re-entry.
    /// </summary>
    private void Awake()
    {
        detailHint.SetActive(false);
        superPowerUp.SetActive(false);
    }

    private void GuiOut()
    {
        BroadcastMessage("CoinDespawn", SendMessageOptions.DontRequireReceiver);
    }
    
    private void ActivateGui()
    {
        superPowerUp.SetActive(false);
        detailHint.SetActive(false);
        Control.SetGameGravity();
        flashAni.gameObject.SetActive(false);
        BroadcastMessage("CoinSpawn", SendMessageOptions.DontRequireReceiver);
        ScenesManager.activeGUI = gameObject;
        Persistence.Instance.SetTimeScales(1f);
        SetGameObjects(guiElements, false);
        SetGameObjects(guiElementsStart, true);
        
        CreateCards();

        AnalyticsManager.Instance.NewOnboardingSelectCardForCoins(0);
    }

    public void OnRealTurnDone()
    {
        BroadcastMessage("StopSpawning",SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("ForceShowRevealBubble", SendMessageOptions.DontRequireReceiver);
        
        // The hint appears only if the card set overlay has not been shown and more than one
        // character has been bought for coins. Index 100 moves it after its siblings so it is
        // drawn over them.
        if (!OverlayOptionsManager.cardsetOverlayShown && StatisticsManager.statsObject.totalCharactersForCoins > 1)
        {
            detailHint.SetActive(true);
            detailHint.transform.SetSiblingIndex(100);
            detailHint.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
        }

        InterstitialsManager.Instance.CoinCardRevealRequest();

        XPLevelManager.Instance.OutOfGameLevelUpCheck();
    }

    public void OnDoneTurn()
    {
        SetGameObjects(guiElements, true);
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
        
 
        InstantiateCard(1);
        InstantiateCard(2);
        InstantiateCard(3);
        
        SoundManager.Instance.BeatPlay("unlock03");
    }

    private void InstantiateCard(int which)
    {
        // Until some coin card has been revealed, the first-card prefab is used for all three
        // cards.
        if (OptionsManager.anyCoinCardRevealed)
        {
            go = Instantiate(revealCardPrefab);
        }
        else
        {
            go = Instantiate(revealFirstCardPrefab);
        }
        cards.Add(go);
        
        go.transform.SetParent(attachTo, false);
        // Rotated 180 degrees around Y so each card starts face down.
        go.transform.localEulerAngles = new Vector3(0,180,0);
        startPos = transform.Find("Attach" + which).position;
        
        go.transform.position = startPos;
        
        // From() tweens from 1000 units below up to the attach position. The delay is 0.2 + which
        // * 0.03, so cards 1, 2 and 3 start at 0.23, 0.26 and 0.29 s.
        go.transform.DOLocalMove(go.transform.localPosition + new Vector3(0,-1000,0),0.4f).From().SetEase(Ease.OutExpo).SetDelay(0.2f +which * 0.03f);
    }

    public void ClaimRewardPress()
    {
        PresentsBank.Instance.ClaimPresent();
    }

    public void CardSelected(GameObject whichCard)
    {
        SoundManager.Instance.BeatPlay("!cute_rising_sequence_04");
        flashAni.gameObject.SetActive(true);
        flashAni.DORestart();
        SoundManager.Instance.BeatPlay("endSmall02");

        SetGameObjects(guiElementsStart,false);
        
        // whichCard is compared by reference with the spawned root objects, so it must be one of
        // them for any card to be kept. Every other card is set to its remove state and slides
        // 1000 units down over 0.2 s after a random delay.
        foreach (var card in cards)
        {
            if (whichCard != card)
            {
                card.transform.Find("RevealCard").GetComponent<RevealControl>().SetRemoveState();
                card.transform.DOLocalMove(card.transform.localPosition + new Vector3(0, -1000, 0),0.2f).SetEase(Ease.InExpo).SetDelay(GRND.Range(0f,0.11f));
                card.transform.BroadcastMessage("DeactivateSelection", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                superPowerUp.GetComponent<SuperPowerMessage>().TellCard(card.transform.Find("RevealCard").GetComponent<RevealCard>());
            }
        }
        
        AnalyticsManager.Instance.NewOnboardingCardSelected(0);
    }

    public void CardRevealEnd()
    {
       
    }

    private void SetGameObjects(GameObject[] objects, bool active)
    {
        foreach (var o in objects)
        {
            o.SetActive(active);
            // Sent on both showing and hiding, so receivers get Activated on either change.
            o.SendMessage("Activated",SendMessageOptions.DontRequireReceiver);
        }
    }
}
