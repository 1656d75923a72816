/*
 * Ball prop whose speed is capped at 60 and which hits itself once it passes the spawner's x
 * position; a hit scores it and sets it spinning.
 */
using UnityEngine;
using PathologicalGames;

public class PropsBall : ObjectsClass
{
	#region Attributes (21) 

	Transform transGo;
    bool dropped;

	#endregion Attributes 

	#region Methods (5) 

	// Public Methods (5) 

	public override void PostAwake()
    {
        yells = new string[] { "crash", "stab" };
    }
    public override void InitPooling()
    {
        base.InitPooling();
    }

    public override void OnSpawned()
    {
        dropped = false;
        base.OnSpawned();       
        myPitch = GRND.Range(0.5f, 1.5f);
    }

    void Update()
    {
        if(rb.velocity.magnitude>60)
        {
            // Keeps the direction but limits the speed, so a speed of 90 becomes 60.
            rb.velocity = rb.velocity.normalized * 60;
        }

        if (dropped) return;

        // dropped, cleared in OnSpawned before the base call, makes this fire once per spawn.
        if(transform.position.x> Spawner.Instance.gameObject.transform.position.x)
        {
            dropped = true;
            CallBeenHit(1f);
        }

        
    }

	public override void PostBeenHit(Collider col)
	{
        if (lastCollider != null)
        {
            hitPlayer = col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum;
            lastCollider = null;
        }
        else
        {
            hitPlayer = -1;
        }
        
        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);

        SoundPlay(yells, true);

        transform.parent = Persistence.SPAWNATTACH;
        Vector3 myforce = new Vector3(GRND.Range(-10, -1), GRND.Range(1, 20), 0);
        float rndFact = 20.1f;

        // Instead of a push, the ball gets a spin of up to 20.1 radians per second on each axis.
        rb.angularVelocity = new Vector3(GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact));
    }

	#endregion Methods 
}
