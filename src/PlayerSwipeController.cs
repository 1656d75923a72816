/*
 * Moves a player's rigidbody along the world Z axis from touch input and keeps it within maxOffset
 * of the Spawner's Z. Init swaps in an ice material and freezes X movement and rotation, saving
 * the old constraints that OnDestroy restores. Each Update reads this player's touch ray hit from
 * TouchRaycastManager and, depending on controllerType, either sets a Z velocity directly or
 * stores a target in tempPos. FixedUpdate then clamps and applies that target, or pulls an
 * out-of-range body back to the bound.
 */
using System;
using UnityEngine;

public class PlayerSwipeController : MonoBehaviour
{
    private PlayerIdentifier pID;

    private Vector3 startPos;

    private Vector3 velocity;

    private Rigidbody rb;

    private Transform trans;

    private Vector3 tempPos;

    private float target;

    private float offset;

    /// <summary>
    /// Half-width of the allowed Z band around the Spawner's Z: with the Spawner at z 10 the body
    /// stays between 7.45 and 12.55.
    /// </summary>
    private float maxOffset = 2.55f;

    public float moveVelocity = 55f;

    /// <summary>
    /// Fraction of the remaining Z distance to the touch point that mode 2 covers in each Update.
    /// </summary>
    private float acc = 0.2f;

    /// <summary>
    /// Selects the input mode read by Update and FixedUpdate: 0 is drag-delta velocity, 1 is
    /// velocity toward the touch point, 2 is an eased and clamped position.
    /// </summary>
    private int controllerType = 2;

    private RigidbodyConstraints constraints;

    /// <summary>
    /// The zero vector marks that no touch is in progress, so a hit exactly at the world origin
    /// reads as no touch.
    /// </summary>
    private Vector3 firstTouchPos = new Vector3(0f, 0f, 0f);

    public void Init(PlayerIdentifier _pID)
    {
        EnvironmentManager.Instance.HardSetWeather(EnvironmentManager.Type.swipeScene);
        this.pID = _pID;
        Debug.Log("Init PlayerSwipeController");
        this.startPos = transform.position;
        this.rb = GetComponent<Rigidbody>();
        this.trans = transform;
        GetComponent<BoxCollider>().material = MaterialProvider.Instance.iceMaterial;
        // Saved before being overwritten so OnDestroy can restore the body's original constraints.
        this.constraints = this.rb.constraints;
        this.rb.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation);
    }

    public void OnDespawned()
    {
        Destroy(this);
    }

    private void OnDestroy()
    {
        Debug.Log("Destroy PlayerSwipeController");
        // Clears the ice material and gives back the body's constraints, so neither persists after this component is removed.
        GetComponent<BoxCollider>().material = null;
        this.rb.constraints = this.constraints;
    }

    private void FixedUpdate()
    {
        // Mode 2 moves the body only while a touch is in progress; tempPos, set in Update, is
        // clamped to the band before MovePosition.
        if (this.controllerType == 2 && this.firstTouchPos.magnitude != 0f)
        {
            if (this.tempPos.z < Spawner.Instance.transform.position.z - this.maxOffset)
            {
                this.tempPos.z = Spawner.Instance.transform.position.z - this.maxOffset;
            }
            if (this.tempPos.z > Spawner.Instance.transform.position.z + this.maxOffset)
            {
                this.tempPos.z = Spawner.Instance.transform.position.z + this.maxOffset;
            }
            this.rb.MovePosition(this.tempPos);
        }
        // Mode 0 moves by velocity, so this only corrects: a body past either bound is placed back
        // on that bound.
        if (this.controllerType == 0)
        {
            this.tempPos = this.trans.position;
            if (this.trans.position.z < Spawner.Instance.transform.position.z - this.maxOffset)
            {
                this.tempPos.z = Spawner.Instance.transform.position.z - this.maxOffset;
                this.rb.MovePosition(this.tempPos);
            }
            if (this.trans.position.z > Spawner.Instance.transform.position.z + this.maxOffset)
            {
                this.tempPos.z = Spawner.Instance.transform.position.z + this.maxOffset;
                this.rb.MovePosition(this.tempPos);
            }
        }
    }

    private void Update()
    {
        this.velocity = this.rb.velocity;
        this.tempPos = transform.position;
        switch (this.controllerType)
        {
            case 0:
                this.moveVelocity = 55f;
                if (TouchRaycastManager.isTouching[this.pID.myPlayerNum])
                {
                    if (this.firstTouchPos.magnitude == 0f)
                    {
                        this.firstTouchPos = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum];
                    }
                    this.target = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum].z;
                    // firstTouchPos is reset to the current hit below, so offset is the touch's Z
                    // travel since the previous frame; 0.1 units of travel gives a Z velocity of
                    // 5.5.
                    this.offset = this.target - this.firstTouchPos.z;
                    // Past a bound, motion further outward is cancelled while motion back toward
                    // the band is kept.
                    if (this.trans.position.z < Spawner.Instance.transform.position.z - this.maxOffset && this.offset < 0f)
                    {
                        this.offset = 0f;
                    }
                    if (this.trans.position.z > Spawner.Instance.transform.position.z + this.maxOffset && this.offset > 0f)
                    {
                        this.offset = 0f;
                    }
                    this.velocity.z = this.offset * this.moveVelocity;
                    this.firstTouchPos = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum];
                    this.rb.velocity = this.velocity;
                    return;
                }
                // Releasing the touch stops Z motion and clears the marker, so the next touch
                // starts a fresh delta.
                this.velocity.z = 0f;
                this.firstTouchPos = new Vector3(0f, 0f, 0f);
                this.rb.velocity = this.velocity;
                return;
            case 1:
                // A zero hit position counts as no input and leaves the current velocity
                // unchanged.
                if (TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum].magnitude == 0f)
                {
                    return;
                }
                // Velocity scales with distance: a touch 0.5 units ahead of the body gives a Z
                // velocity of 27.5.
                this.target = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum].z - this.trans.position.z;
                this.velocity.z = this.target * this.moveVelocity;
                this.rb.velocity = this.velocity;
                return;
            case 2:
                if (TouchRaycastManager.isTouching[this.pID.myPlayerNum])
                {
                    if (this.firstTouchPos.magnitude == 0f)
                    {
                        this.firstTouchPos = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum];
                    }
                    this.tempPos = this.trans.position;
                    if (this.firstTouchPos.magnitude == 0f)
                    {
                        this.firstTouchPos = TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum];
                    }
                    this.tempPos = this.trans.position;
                    // Covers acc of the gap each frame: with the body at z 0 and the touch at z 1,
                    // tempPos.z is 0.2, then 0.36 on the next frame if the body followed.
                    this.offset = (TouchRaycastManager.worldRayHitPos[this.pID.myPlayerNum].z - this.trans.position.z) * this.acc;
                    this.tempPos.z = this.tempPos.z + this.offset;
                    return;
                }
                // Without a touch, the zero marker stops FixedUpdate from moving the body.
                this.tempPos = this.trans.position;
                this.firstTouchPos = new Vector3(0f, 0f, 0f);
                return;
            default:
                return;
        }
    }
}
