/*
 * General prop hit handling: scores the hit, plays a yell, throws the prop with an off-centre
 * push, optionally spawns debris, and can tell the current wave that it was hit.
 */
using UnityEngine;
using PathologicalGames;

public class Props : ObjectsClass
{
	#region Attributes (21) 

	Transform transGo;
    /// <summary>
    /// When set, each hit calls OnCallAllHit on the spawner's current wave script.
    /// </summary>
    public bool callFullHit;

	public ParticleSystem propParticles;
    /// <summary>
    /// Chooses environment particles over the prop's own propParticles for debris.
    /// </summary>
    public bool useEnviroProps;

    private PlayerIdentifier hitPID;

    #endregion Attributes 

    #region Methods (7) 

    // Public Methods (7) 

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
        base.OnSpawned();
        // Pitch range 0.5 to 1.5 replaces the base class's 0.5 to 2.
        myPitch = GRND.Range(0.5f, 1.5f);
    }

    public override void PostBeenHit(Collider col)
	{
        if (lastCollider != null)
        {
            hitPID = col.gameObject.GetComponent<PlayerIdentifier>();
            hitPlayer = hitPID.myPlayerNum;
            lastCollider = null;
        }
        else
        {
            hitPlayer = -1;
        }
        
        // Every hit registers, whatever collectOncePerSpawn says; without a recorded player
        // collider it credits player -1.
        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);

        SoundPlay(yells, true);
        Vector3 myforce = new Vector3(GRND.Range(-10, -1), GRND.Range(-5, 5), GRND.Range(-2, 2));
        float rndFact = 5.1f;
        // Force x from -10 to -1, y from -5 to 5, z from -2 to 2, times 400, applied up to 5.1
        // units off-centre; e.g. (-4,2,0) becomes (-1600,800,0).
        rb.AddForceAtPosition(myforce * 400f, transform.position + new Vector3(GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact)));

        // With randomPropsDebris, half of hits skip debris; scoring, sound, force, the reparenting
        // and the wave's full hit happen all the same.
        if (!randomPropsDebris || UnityEngine.Random.Range(0, 2) != 0)
        {
            // Debris order: propParticles, else morePropsDebris; with useEnviroProps, the
            // environment's particles, else propsDebris.
            if (!useEnviroProps)
            {
                if (propParticles != null)
                {
                    transGo = PoolManager.Pools["Game"].Spawn(propParticles.transform);
                }
                else
                {
                    transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.morePropsDebris.transform);
                }
            }
            else
            {
                if (EnvironmentManager.Instance.currentEnviroSpawner != null)
                {
                    if (EnvironmentManager.Instance.currentEnviroSpawner.enviroParticles != null)
                    {
                        transGo = PoolManager.Pools["Game"].Spawn(EnvironmentManager.Instance.currentEnviroSpawner.enviroParticles.transform);
                    }
                    else
                    {
                        transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.propsDebris.transform);
                    }
                }
                else
                {
                    transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.propsDebris.transform);
                }
            }

			// The debris is placed 1.5 units above the prop and parented under
			// Persistence.SPAWNATTACH.
			PoolConflictHelper.AddSpawn(transGo);
			transGo.parent = Persistence.SPAWNATTACH;
			transGo.position = transform.position + new Vector3(0,1.5f,0);
        }


		transform.parent = Persistence.SPAWNATTACH;

        if (callFullHit)
            Spawner.Instance.currentWaveScript.OnCallAllHit();        
	}

    #endregion Methods 
}
