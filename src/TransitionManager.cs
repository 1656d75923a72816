/*
 * Runs screen transitions as fades of a full-screen fader image. StartOut fades the fader to
 * opaque and enables the StartOut objects. When that fade completes, the MidOut objects are
 * notified and disabled. MidIn then fades back to transparent after inDelay and enables the MidIn
 * objects. When that fade completes, EndIn disables the fader, notifies its objects and clears the
 * lists. Each phase sends "TransitionCallback" with its phase name. Objects registered for MidIn
 * become the next transition's MidOut list, and the tweens run on unscaled time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TransitionManager : MonoBehaviour
{    
    /// <summary>
    /// These lists are null until ClearLists, GameReady or StartTransitionFull runs; the phase
    /// handlers skip a null list.
    /// </summary>
    List<GameObject> transitionStartOut;
    List<GameObject> transitionMidOut;
    List<GameObject> transitionMidIn;
    List<GameObject> transitionEndIn;
    
    public GameObject fader;
    private Image fadeImage;
    
    private Color faderColor;
    private Color faderColorTransparent;

    public float inDelay;

    /// <summary>
    /// Duration in seconds of each fade.
    /// </summary>
    private float regTransTime = 0.25f;
    private static TransitionManager _instance;
    
    private Tween tween;

    private float safeCounter = -1;
    private float safeWait;
    
    public static TransitionManager Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(TransitionManager)) as TransitionManager;
            return _instance;
        }
    }
    
    void Awake()
    {
        // Awake keeps the image's color in two forms, fully opaque and fully transparent, and
        // starts with the fader off.
        fadeImage = fader.GetComponent<Image>();
        fadeImage.enabled = true;
        faderColor = fadeImage.color;
        faderColor.a = 1;
       	faderColorTransparent = faderColor;
		faderColorTransparent.a = 0;
        
        SetFader(false);
    }

    //sometimes fader went stuck, this fixes it
    public void SetFaderHard()
    {
        SetFader(true);
        // Shows the fader opaque at once, with no tween.
        fadeImage.color = faderColor;
    }
    
    public void SetFader(bool faderMode)
    {
        fader.SetActive(faderMode);
    }
    
    /// <summary>
    /// MidIn registrations collect here without duplicates. At the end of MidIn this list moves to
    /// nextFadeOutGos, which ClearLists turns into the MidOut list.
    /// </summary>
    public List<GameObject> collectFadeInGOs = new List<GameObject>();
    public List<GameObject> nextFadeOutGos = new List<GameObject>();
    
    
    public void RegisterTransitionObject(string action, GameObject myGO)
    {
        switch(action)
        {
            case "transitionStartOut":
                transitionStartOut.Add(myGO);
            break;
            case "transitionMidOut":
                transitionMidOut.Add(myGO);
            break;
            case "transitionMidIn":
                transitionMidIn.Add(myGO);
                AddToFadeInList(myGO);
            break;
            case "transitionEndIn":
                transitionEndIn.Add(myGO);
            break;
            // Unknown actions are ignored; only "transitionMidIn" also feeds collectFadeInGOs.
            default:
            break;
        }
    }

    public bool IsTransitioning()
    {
        // The fader is active from the start of a fade-out until the fade-in completes.
        if(fader.activeSelf){
            return true;
        }
        return false;
    }

    void AddToFadeInList(GameObject fadeGo)
    {
        if(!collectFadeInGOs.Contains(fadeGo)){
            collectFadeInGOs.Add(fadeGo);
        }
    }
    
    public void GameReady(){
        // ClearLists runs first, so the previous fade-in objects become transitionMidOut before
        // nextFadeOutGos is replaced.
        ClearLists();
        nextFadeOutGos = new List<GameObject>();
    }
    
    //Use for manual added transitino objects, default transition time
    public void StarManualAddedTransitionFull()
    {
        if(tween!=null) {
            // A request is ignored while a tween is active and playing.
            if(tween.IsActive() && tween.IsPlaying())
            {
                return;
            }
        }

        DoTransitionStartOut();
    }
    
    public void StarManualAddedTransitionIn()
    {
        if(tween!=null) {
            if(tween.IsPlaying()){
                return;
            }
        }
        DoTransitionMidIn(regTransTime);
    }

    public void ClearLists()
    {
        transitionStartOut = new List<GameObject>();
        // This shares the list rather than copying it.
        transitionMidOut = nextFadeOutGos;
        transitionMidIn = new List<GameObject>();
        transitionEndIn = new List<GameObject>();
        collectFadeInGOs = new List<GameObject>();
    }
    
    public void StartTransitionFull(List<GameObject> transStartOut, List<GameObject> transMidOut, List<GameObject> transMidIn, List<GameObject> transEndIn)
    {
        // ClearLists still resets collectFadeInGOs; the passed lists are then used as given, and a
        // null list is allowed.
        ClearLists();
        transitionStartOut = transStartOut;
        transitionMidOut = transMidOut;
        transitionMidIn = transMidIn;
        transitionEndIn = transEndIn;
        DoTransitionStartOut();
    }

    
    void DoTransitionStartOut()
    {
        DoTransitionStartOut(false);
    }
    
    void DoTransitionStartOut(bool ending)
    {
        fader.SetActive(true);
        // The color is reset first, so every fade-out starts from zero alpha.
        fadeImage.color = faderColorTransparent;

        if(ending)
        {
            // The ending variant chains to DoTransitionMidOutEnding, which never fades back in, so
            // the fader stays opaque.
            tween = fadeImage.DOColor(faderColor, regTransTime).SetDelay(0).SetUpdate(true).OnComplete(DoTransitionMidOutEnding);
        } else {
            tween = fadeImage.DOColor(faderColor, regTransTime).SetDelay(0).SetUpdate(true).OnComplete(DoTransitionMidOut);
        }
        
        //if lists empty extensions wont get called jic to assets remain on scene 
        if(transitionStartOut==null)
        {
            return;
        }

        foreach(GameObject g in transitionStartOut){
            if(g!=null){
                // StartOut objects are activated before they are notified.
                g.SetActive(true);
                g.SendMessage("TransitionCallback", "transitionStartOut", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    
    void MidReload()
    {
        Debug.Log("TRANSITIONMANAGER MIDRELOAD");
        NavigationFunctions.Instance.ReloadGame();
    }
    
    void DoTransitionMidOutEnding()
    {    
        //if lists empty extensions wont get called jic to assets remain on scene 
        if(transitionMidOut==null)
        {
            return;
        }
        
        foreach(GameObject g in transitionMidOut){
            if(g!=null){
                // Notified first, then disabled.
                g.SendMessage("TransitionCallback", "transitionMidOut", SendMessageOptions.DontRequireReceiver);
                g.SetActive(false);
            }
        }
    }

    void DoTransitionMidOut()
    {
        //if lists empty extensions wont get called jic to assets remain on scene 
        if(transitionMidOut==null)
        {
            return;
        }

        foreach(GameObject g in transitionMidOut){
            if(g!=null){
                g.SendMessage("TransitionCallback", "transitionMidOut", SendMessageOptions.DontRequireReceiver);
                g.SetActive(false);
            }
        }
        
        // Only the normal path continues into the fade-in.
        DoTransitionMidIn(regTransTime);
    }
    
    void DoTransitionMidIn(float dur)
    {
        GuiOverlayWindowManager.Instance.HidePanels();
        fader.SetActive(true);
        // With the default 0.25 s fade, safeWait is 0.375 s.
        safeWait = dur * 1.5f;
        safeCounter = 0;
        // The fader goes opaque at once, then fades out with InExpo after inDelay.
        fadeImage.color = faderColor;
        tween = fadeImage.DOColor(faderColorTransparent, dur).SetDelay(inDelay).SetUpdate(true).SetEase(Ease.InExpo).OnComplete(DoTransitionEndIn);
        
        if(GUIGamePause.Instance != null)
        {
            GUIGamePause.Instance.ClearPause();
        }
        
        //if lists empty extensions wont get called jic to assets remain on scene 
        if(transitionMidIn==null)
        {
            return;
        }

        foreach(GameObject g in transitionMidIn){
            if(g!=null){
                g.SetActive(true);
                g.SendMessage("TransitionCallback", "transitionMidIn", SendMessageOptions.DontRequireReceiver);
            }
        }
        
        if(TeaserContainer.Instance){
            TeaserContainer.Instance.ReturnedToTeasers();
        }
        
        // Shadows are reapplied from the options on every fade-in.
        ShadowManager.Instance.SetShadows();
        // Whatever faded in now is the next transition's fade-out set; a fresh list then collects
        // new registrations.
        nextFadeOutGos = collectFadeInGOs;
        collectFadeInGOs = new List<GameObject>();
	}
    
    public void SafetyRemoveFader()
    {
    }
    
    
	void Update()
	{
	    if(safeCounter>-1){
	        safeCounter += Time.deltaTime;
	    }
	    
	    if(safeCounter>safeWait){
	        SafetyRemoveFader();
	    }
	}
    
    void DoTransitionEndIn()
    {
        // Turning the fader off ends IsTransitioning.
        fader.SetActive(false);
        
        //if lists empty extensions wont get called jic to assets remain on scene 
        if(transitionEndIn==null)
        {
            return;
        }
        
        foreach(GameObject g in transitionEndIn){
            if(g!=null){
                g.SendMessage("TransitionCallback", "transitionEndIn", SendMessageOptions.DontRequireReceiver);
            }
        }
        
        // Clearing here moves nextFadeOutGos into transitionMidOut for the next transition.
        ClearLists();
    }
}
