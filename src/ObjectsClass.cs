/*
 * Base behaviour for pooled props that wait as kinematic triggers until hit, then turn into free
 * physics bodies. Awake and OnSpawned put the rigidbody and child colliders into the trigger
 * state; OnTriggerEnter or CallBeenHit lead to BeenHit, which makes the colliders solid, releases
 * the rigidbody and calls the PostBeenHit hook that subclasses override for scoring, sound and
 * debris. The dead flag limits this to one hit per spawn, and FixedUpdate returns objects that
 * fall below y -4 to the Assets pool.
 */
using UnityEngine;
using PathologicalGames;
using System;

public class ObjectsClass : MonoBehaviour 
{
	#region Attributes (62) 

	public PoolHelper.Prop myPropType;
	public GameObject go;
	public Collider col;		//the trigger collider for the object
	public SphereCollider spherecol;
	public bool keepPhysicsMaterial;
	public float myPitch;
	public string mySound;
	private int frames = 0;

	public string[] yells;
	public string[] bones;

	BoxCollider boxCol;

	public bool dead = false;
	private float lifeTimeCount = 0;

	public int startlayer;
	[HideInInspector] public SubSpawner subSpawner;
	public Rigidbody rb;
    public Vector3 myforce;
    Transform[] allChildren;

	[HideInInspector] public Collider lastCollider;		//this is so I know which player hit me, this is from the ridig body's point of view
	[HideInInspector] public PlayerIdentifier hitPlayerID;			//this is from the point of view of the player getting hit
	[HideInInspector] string objectsSpawnString = string.Empty;
	public bool isSpawned = false;
	public bool isCoin;
    public bool collectOncePerSpawn;
    public bool wasCollected;
    public bool randomPropsDebris;
    public float objectChanceOfAppearance;
    public PoolHelper.Prop[] propsGroup;
    public bool usePropsGroup;
    Vector3 startScale;
    RandomAvatarViz peeps;
	public int hitPlayer;
	#endregion Attributes 

	#region Methods (16) 

	// Public Methods (11) 

	void Awake()
	{
        rb = GetComponent<Rigidbody>();
		rb.isKinematic = true;			//this should get tested out a bit more, the point is to make sure everything is off
        rb.useGravity = false;
        startlayer = gameObject.layer;
        startScale = transform.localScale;
		PostAwake();
	}
	public virtual void PostAwake()
    {

    }

	public void EditorReplaceWithPoolPrefabs()
	{

	}

    public virtual void PropsDespawn()
    {
        // OnDespawned clears isSpawned, so a call after the object is back in the pool does
        // nothing.
        if (!isSpawned)
            return;
            
            if (PoolManager.Pools["Assets"].IsSpawned(transform))
                {
                PoolManager.Pools["Assets"].Despawn(transform);
            }       
    }

	public virtual SubSpawner GetSubSpawner()
	{//so if groups are shuffles, we want objects to know where to send debris etc
		return subSpawner;
	}

	public virtual void InitPooling()
	{	
		if(myPropType == PoolHelper.Prop.coin)
		{
			isCoin = true;
		}

		// Puts every transform under this object, itself included, on the props layer and
		// registers any RandomAvatarViz found on them.
		allChildren = this.GetComponentsInChildren<Transform>(); 
		foreach(Transform  t in allChildren)
		{
			t.gameObject.layer = LayerMask.NameToLayer("props");
			peeps = t.GetComponent<RandomAvatarViz>();
			if (peeps!=null)
			{
				peeps.InitPoolingRegister();
			}
		}

		// Needs a parent: the SubSpawner goes on the parent, and subclasses such as People use
		// subSpawner right after this returns.
		subSpawner = transform.parent.gameObject.AddComponent<SubSpawner>();
		subSpawner.RegisterObject(this);
    }

	public virtual void OnSpawned()
	{
        wasCollected = false;
		isSpawned = true;
		myPitch = GRND.Range(0.5f, 2f);

		lastCollider = null;
		rb.isKinematic = true;
        rb.useGravity = false;
        if(rb!=null)
            rb.interpolation = RigidbodyInterpolation.None;
        gameObject.SetActive(true);
        gameObject.layer = startlayer;
        gameObject.tag = "Untagged";

        // dead, frames and lifeTimeCount reset so the object can be hit again and the fall check
        // restarts.
        dead = false;
		frames = 0;
		lifeTimeCount = 0;

		ActivateColliders();

	}

	public virtual void OnDespawned()
	{
        // Colliders go back to triggers here as well as on spawn, so a despawned object enters the
        // pool with trigger colliders.
        ActivateColliders();
		isSpawned = false;
    }

	void FixedUpdate()
	{
		frames++;
		// Height is checked only on frames 1, 11, 21 and so on after spawn; below y -4 the object
		// goes back to the Assets pool.
		if(frames%10==1)
		{
			if(transform.position.y< -4f)
			{
                if(PoolManager.Pools["Assets"].IsSpawned(transform))
				    PoolManager.Pools["Assets"].Despawn(transform);
			}
		}

	}

	public virtual void CallBeenHit(float chance)
	{
		// A hit started here leaves lastCollider null, so it scores for player -1.
		if(GRND.Range(0,1.001f)<chance)
		{
			BeenHit(boxCol);	//hmm it does not need to be a cube it just converts to a rigidbody and goes flyy
		}
	}

	public virtual void BeenHit(Collider col)
	{
        // Only the first hit per spawn runs; OnSpawned clears dead.
        if (dead)
            return;    

        dead = true;

        if(rb!=null)
		    rb.interpolation = RigidbodyInterpolation.Interpolate;

		allChildren = this.GetComponentsInChildren<Transform>(); 
		foreach(Transform  t in allChildren)
		{
			if(t.GetComponent<Animator>())
			{
				t.GetComponent<Animator>().enabled = false;
			}

			// Each child collider becomes solid so the object can tumble, takes the rubber
			// material unless keepPhysicsMaterial is set, and moves to layer 21.
			boxCol = t.GetComponent<BoxCollider>();
			if(boxCol != null)
			{
				boxCol.isTrigger = false;
				if (!keepPhysicsMaterial)
				{
                	boxCol.material = MaterialProvider.Instance.rubberMaterial;
				}
				boxCol.gameObject.layer = 21;
			}

			spherecol = t.GetComponent<SphereCollider>();
			if(spherecol != null)
			{
				spherecol.isTrigger = false;
				if (!keepPhysicsMaterial)
				{
                	spherecol.material = MaterialProvider.Instance.rubberMaterial;
				}
				spherecol.gameObject.layer = 21;
			}

		}

		// With kinematic off, gravity on and constraints cleared the body moves freely, and it is
		// reparented under Persistence.SPAWNATTACH.
		rb.isKinematic = false;
        rb.useGravity = true;
        gameObject.layer = 21;
		transform.parent = Persistence.SPAWNATTACH;
		rb.constraints = RigidbodyConstraints.None;

        // PostBeenHit runs after the rigidbody is no longer kinematic, so forces added there take
        // effect.
        PostBeenHit(col);
    }

	public virtual void PostBeenHit(Collider col)
	{
		// hitPlayer is -1 unless OnTriggerEnter recorded a player collider.
		hitPlayer = lastCollider != null ? col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum : -1;

        if (collectOncePerSpawn && !wasCollected)
			CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);
        
        // x from -2 to -0.5 and z from -0.5 to 0.5, scaled by 1000; for example (-1,0,0.2) gives
        // (-1000,0,200), applied at the object's own position.
        Vector3 myforce = new Vector3(GRND.Range(-2f, -.5f), 0, GRND.Range(-0.5f, 0.5f));
		rb.AddForceAtPosition(myforce * 1000, transform.position); 
	}


	void OnTriggerEnter(Collider col)
	{
		// Only Player-tagged colliders count, and the collider is stored so PostBeenHit can read
		// the player number from it.
		if(col.gameObject.CompareTag("Player") && !dead)
		{
			lastCollider = col;
			BeenHit(col);
		}
	}

    public virtual void ActivateColliders()
    {

		// Undoes BeenHit: animators back on, box and sphere colliders enabled as triggers, and
		// everything on the props layer.
		gameObject.layer = LayerMask.NameToLayer("props");
		allChildren = this.GetComponentsInChildren<Transform>(); 
		foreach(Transform  t in allChildren)
		{
			if(t.GetComponent<Animator>())
			{
				t.GetComponent<Animator>().enabled = true;
			}
			col = t.GetComponent<BoxCollider>();
			if(col != null)
			{
				col.enabled = true;
				col.isTrigger = true;
				col.gameObject.layer = startlayer;
				col.gameObject.layer = LayerMask.NameToLayer("props");
			}

			spherecol = t.GetComponent<SphereCollider>();
			if(spherecol != null)
			{
				spherecol.enabled = true;
				spherecol.isTrigger = true;
				spherecol.gameObject.layer = startlayer;
				spherecol.gameObject.layer = LayerMask.NameToLayer("props");
			}
		}
    }

	public virtual void SoundPlay(string[] mytypes, bool usePitch)
	{
		// The sound name is taken from mytypes at index GRND.Range(0, mytypes.Length); with
		// usePitch false the pitch is forced to 1 and stays 1 in myPitch.
		mySound = mytypes[GRND.Range(0,mytypes.Length)];
		if(!usePitch)
		{
			myPitch = 1;
		}
		SoundManager.Instance.BeatPlay(mySound,0f, myPitch);
	}

	#endregion Methods 
}
