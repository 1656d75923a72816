/*
 * Plays this object's Animation on enable, starting each clip at StartTime and at a random speed,
 * and each frame moves the cart Rigidbody to this transform so the physics cart follows the
 * animation. Once the "stopCart" feature is unlocked, a touch or held left mouse button whose ray
 * from checkCamera hits layerMask freezes the animation while held, capped at stopTimeMax seconds
 * of held time per enable. SlowTimeCheck reports slowing changes to GUIPachinko. Nothing runs
 * while GUIPachinko.runOver is set, and PachinkoDone stops playback and turns the stop feature off
 * until the next enable.
 */
using UnityEngine;
using DG.Tweening;

public class PachinkoCartAnimationHandler : MonoBehaviour
{

    Animation ani;
    public float StartTime = 2;
    public Camera checkCamera;
    public LayerMask layerMask = 1 << 27;
    Ray ray = new Ray();
    RaycastHit rayHitInfo = new RaycastHit();
    float stopTimeMax = 1.5f;
    float stoptTimeCounter = 0;
    bool hit;
    bool isSlowing;
    float aniSpeed;
    bool unlocked;
    public Rigidbody cart;

    private void OnEnable()
    {
        // The unlock flag is only set here, never cleared, so it stays on until PachinkoDone
        // clears it.
        if (XPLevelManager.Instance.FeatureUnlocked("stopCart"))
        {
            unlocked = true;
        }
        int rnd = GRND.Range(0, 6);
        // Values below 3 give speed 1, 3 or 4 give 1.25, and anything above 4 gives 1.5.
        if (rnd < 3)
        {
            aniSpeed = 1;
        }
        else if (rnd <= 4)
        {
            aniSpeed = 1.25f;
        }
        else if (rnd > 4)
        {
            aniSpeed = 1.5f;
        }
        // Every state is rewound to StartTime with the new speed, so each enable restarts from the
        // same point of the clip.
        foreach (AnimationState item in ani)
        {
            item.time = StartTime;
            item.speed = aniSpeed;
        }
        ani.Play();
        // Resetting the counter gives each enable a fresh 1.5 second hold allowance.
        stoptTimeCounter = 0;
    }

    void Awake()
    {
        ani = GetComponent<Animation>();
    }

    public void PachinkoDone()
    {
        ani.Stop();
        unlocked = false;
    }

    void Update()
    {
        // The return comes before PositionUpdate, so once the run is over the cart Rigidbody stops
        // following the animation too.
        if (GUIPachinko.Instance.runOver) return;

        PositionUpdate();

        if (!unlocked)
        {
            return;
        }

        // hit is cleared every frame and set only by PosCheck in this frame, so letting go resumes
        // the animation on the next frame.
        hit = false;
        CheckTouches();
        CheckMouseTouch();

        SlowTimeCheck();
    }

    void PositionUpdate()
    {
        // MovePosition moves the Rigidbody to the animated position through physics rather than
        // teleporting the transform.
        cart.MovePosition(transform.position);
    }

    void SlowTimeCheck()
    {
        if (hit)
        {
            // Hold time counts in game seconds. Once it passes stopTimeMax (1.5 s) the cart moves
            // even if still held, until the next OnEnable.
            stoptTimeCounter += Time.deltaTime;
        }
        if (stoptTimeCounter <= stopTimeMax && hit)
        {
            
            GUIPachinko.Instance.SetCartSlowing(true);

            // isSlowing remembers what GUIPachinko was last told, so the else branch sends false
            // only once, on the frame the hold ends.
            if (!isSlowing)
            {
                isSlowing = true;
                GUIPachinko.Instance.SetCartSlowing(isSlowing);
            }
            foreach (AnimationState item in ani)
            {
                // Speed 0 pauses each state at its current time, which also halts the cart because
                // it tracks this transform.
                item.speed = 0;
            }
        }
        else
        {
            if (isSlowing)
            {
                isSlowing = false;
                GUIPachinko.Instance.SetCartSlowing(isSlowing);
            }
            foreach (AnimationState item in ani)
            {
                item.speed = aniSpeed;
            }
        }

    }

    void PosCheck(Vector2 pos)
    {
        ray = checkCamera.ScreenPointToRay(pos);
        
        // Casts up to 3000 units against layerMask (layer 27 by default); a hit by any one touch
        // or the mouse is enough to set hit.
        if (Physics.Raycast(ray, out rayHitInfo, 3000, layerMask))
        {
            hit = true;
        }
    }

    void CheckTouches()
    {
        foreach (Touch touch in Input.touches)
        {
            PosCheck(touch.position);
        }
    }

    void CheckMouseTouch()
    {
        if (Input.GetMouseButton(0))
        {
            PosCheck(Input.mousePosition);
        }
    }
}
