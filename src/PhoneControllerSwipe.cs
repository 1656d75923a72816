/*
 * Turns vertical drags of the first touch or the held left mouse button into one-frame up and down
 * presses on two WiFi buttons taken from WIFIClientBridge. Each LateUpdate first forwards the
 * flags set on the previous call, then clears them and detects again, so each swipe reaches its
 * button one frame later. After a swipe, detection pauses while the press is held, first for 0.4 s
 * and then for 0.2 s. Each check measures from the original press point, so holding a drag repeats
 * the swipe.
 */
using UnityEngine;
using DG.Tweening;

public class PhoneControllerSwipe : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares it. It is reset to None on release or when the drag is
    /// shorter than minSwipeLength.
    /// </summary>
    public static Swipe swipeDirection;
 
    //enum to represent different swipe types
    public enum Swipe { None, Up, Down, Left, Right };
     
    private Vector2 firstPressPos ;
    private Vector2 secondPressPos ;
    private Vector2 currentSwipe ;
    private Vector2 firstClickPos;
    private Vector2 secondClickPos;
 
    private bool mouseDown;
    private bool hasSwiped;
    private float mouseDownCounter;
    private bool realPress;
    public bool swipeUp;
    public bool swipeDown;
    public EasyWiFi.ClientControls.MyButtonClientController myUpController;
    public EasyWiFi.ClientControls.MyButtonClientController myDownController;
     
    //The distance that must be swiped to Register the swipe
    private float minSwipeLength = 15;
    
    /// <summary>
    /// Hold time before a detected swipe can fire again. It is set to 0.4 s on each new press and
    /// drops to 0.2 s after the first repeat.
    /// </summary>
    private float changeWait = 0.5f;

    void LateUpdate () 
    {
        DetectSwipe();
    }

    Vector2 GetTouchPosition ()
    {
        if (Control.TOUCHDEVICE)
            return Input.GetTouch(0).position;
        else
            return new Vector2(Input.mousePosition.x,Input.mousePosition.y);
    }
    
    public void DetectSwipe()
    {
        myUpController = WIFIClientBridge.Instance.button2;
        myDownController = WIFIClientBridge.Instance.button3;
        
        // Sends the flags set on the previous call before they are cleared below.
        myUpController.SetWifiButton(swipeUp);
        myDownController.SetWifiButton(swipeDown);
        
        swipeUp = false;
        swipeDown = false;
        
        realPress = false;
        if (Control.TOUCHDEVICE)
        {
            if (Input.touches.Length > 0)
                realPress = true;
        }
        else
        {
            if (Input.GetMouseButton(0))
                realPress = true;
        }

        if (realPress)
        {
            if (!mouseDown)
            {
                hasSwiped = false;
                firstClickPos = GetTouchPosition();
                mouseDown = true;
                mouseDownCounter = 0;
                changeWait = 0.4f;
            }

            // While hasSwiped is true the direction checks below wait, until the hold timer resets
            // the flag.
            if (hasSwiped)
            {
                mouseDownCounter+= Time.deltaTime;
                // At 60 fps, the first 0.4 s wait lasts about 24 frames.
                if (mouseDownCounter >= changeWait)
                {
                    changeWait = 0.2f;
                    hasSwiped = false;
                    mouseDownCounter = 0;
                }
            }
        }
        else
        {
            hasSwiped = false;
            swipeDirection = Swipe.None;
            mouseDown = false;
        }
         
        if (mouseDown == true && !hasSwiped)
        {
            secondClickPos = GetTouchPosition();
            currentSwipe = new Vector3(secondClickPos.x - firstClickPos.x, secondClickPos.y - firstClickPos.y);
             
            //Too short swipe
            if (currentSwipe.magnitude < minSwipeLength) 
            {
                swipeDirection = Swipe.None;
                return;
            }
             
            currentSwipe.Normalize();
 
            //Swipe up
            if(currentSwipe.y > 0f && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) 
            {
                hasSwiped = true;
                swipeDirection = Swipe.Up;
                swipeUp = true;
            }
            //Swipe down
            else if(currentSwipe.y <0f && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) 
            {
                hasSwiped = true;
                swipeDirection = Swipe.Down;
                swipeDown = true;

            }
        }
    }
}
