/*
 * Drives the collection ScrollRect toward a card set or a tracked RectTransform.
 * FindClassSetWithId and TrackObject take the target's local Y plus a one-shot manualOffset.
 * ScrollToPosition remaps that Y onto a normalized target between 0.977 and 0.001. Update then
 * eases verticalNormalizedPosition toward that target each frame, but only while the detail panel
 * is closed. StopTween cancels the ease and pins the target at the current position.
 */
using UnityEngine;
using DG.Tweening;
using ZooPartyPlatform;

public class RectTransScaler : MonoBehaviour 
{
    private Vector3 colliderScale = new Vector3(1000f, 100f, 1000f);
    public UnityEngine.UI.ScrollRect myScrollRect;
    public RectTransform scrollPanel;

    public float tweenSpeed = 0.0275f;
    /// <summary>
    /// Per-frame cap on the scroll step; OnEnable overwrites the inspector value.
    /// </summary>
    public float maxSpeedDistance = 0.001f;

    public float minRemapPos = -830;
    public float maxRemapPos = -18500;
    
    
    private RectTransform reTrans;
    private Vector3[] canvasCorners;
    public GameObject myCollider;

    private bool tweenTo;
    public float manualOffset;
    public float scrollPosition;
    
    private static RectTransScaler _instance;
    public static RectTransScaler Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(RectTransScaler)) as RectTransScaler;
            return _instance;
        }
    }

    void Awake()
    {
        reTrans = GetComponent<RectTransform>();
        canvasCorners = new Vector3[4];
    }

    void OnEnable()
    {
        // Capture mode uses a tiny cap for a slow, steady scroll. Otherwise the cap of 10 is far
        // above any step of a 0..1 normalized position, so the ease runs uncapped.
        if(CHEATER.HIDEFORCAPTURE)
        {
            maxSpeedDistance= 0.00065f;
        } else {
            maxSpeedDistance = 10;
        }

    }

    /// <summary>
    /// The first match wins; with no match nothing scrolls and manualOffset stays for the next
    /// call.
    /// </summary>
    public void FindClassSetWithId(int id)
    {
        for(int i = 0; i<PlaceCardSets.cardSetList.Count; i++){
            if(PlaceCardSets.cardSetList[i].characterClass==id){

                rctTrans = PlaceCardSets.cardSetList[i].GetComponent<RectTransform>();
                searchPos = new Vector2(rctTrans.localPosition.x, rctTrans.localPosition.y);
                searchPos.y += manualOffset;
                // The offset is consumed once, so it applies only to this scroll.
                manualOffset = 0;
                ScrollToPosition(searchPos);
                break;
            }
        }
    }

    public void TrackObject(RectTransform goRect)
    {
        rctTrans = goRect;
        searchPos = new Vector2(rctTrans.localPosition.x, rctTrans.localPosition.y);
        searchPos.y += manualOffset;
        manualOffset = 0;
        ScrollToPosition(searchPos);
    }

    //we have real world positions not relational only
    public void ScrollToPosition(Vector2 pos)
    {
        // rectHeight is stored negative, so -11280 with minRemapPos -830 gives -10450.
        // MathHelp.Remap pairs minRemapPos with 0.977 and maxRemapPos with 0.001.
        maxRemapPos = PlaceCardSets.Instance.rectHeight-minRemapPos;
        target = MathHelp.Remap(pos.y, minRemapPos, maxRemapPos, 0.977f, 0.001f);
        tweenTo = true;
    }
    
    
    //RECTTRANS
    private RectTransform rctTrans;
	private Vector2 searchPos;
    private float normalizedVertical;
    private float scrollRectHeight;

    void Update()
    {
        // Mirrored every frame, even while the detail panel blocks tweening.
        scrollPosition = myScrollRect.verticalNormalizedPosition;
        //blokker when detailpanel is active lock scroll when going to other screens
        if(GuiCardCollection.Instance.detailPanel.activeSelf)
            return;
        
        if(tweenTo){
            current = myScrollRect.verticalNormalizedPosition;
            diff = current - target;
            
            // With current 0.5 and target 0.3, diff is 0.2 and speed 0.0055, so the position moves
            // to 0.4945; the step shrinks as the gap closes.
            speed = diff * tweenSpeed;
            
            if(Mathf.Abs(speed)>maxSpeedDistance)
            {
                // Clamps the step's magnitude to maxSpeedDistance while keeping its direction.
                speed = maxSpeedDistance * (speed/Mathf.Abs(speed));
            }
            
            myScrollRect.verticalNormalizedPosition -= speed;
            
            // Tested on the diff measured before this frame's step.
            if(Mathf.Abs(diff)<0.0005f)
            {
                tweenTo = false;
            }
        }
    }
    private float target;
    private float current;
    private float diff;
    private float speed;

    public float GetPosition()
    {
        return myScrollRect.verticalNormalizedPosition;
    }
    
    public void StopTween()
    {
        tweenTo = false;
        // The target is set to the current position, so the stored goal matches where the scroll
        // stopped.
        target = myScrollRect.verticalNormalizedPosition;
    }
}
