/*
 * Prop variant whose hit registers a collection, plays a yell, spawns morePropsDebris above the
 * prop and throws the prop with an off-centre force.
 */
using UnityEngine;
using PathologicalGames;

public class MultiProps : ObjectsClass {
    private Transform transGo;
    // Use this for initialization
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
        // Replaces the base class's 0.5 to 2 pitch range with 0.5 to 1.5.
        myPitch = GRND.Range(0.5f, 1.5f);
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
        
        // Unlike the base class, this ignores collectOncePerSpawn and registers on every hit,
        // crediting player -1 when no player collider was recorded.
        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);

        SoundPlay(yells, true);

        transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.morePropsDebris.transform);
        PoolConflictHelper.AddSpawn(transGo);
        transGo.parent = Persistence.SPAWNATTACH;
        transGo.position = transform.position + new Vector3(0, 1.5f, 0);

        transform.parent = Persistence.SPAWNATTACH;

        Vector3 myforce = new Vector3(GRND.Range(-10, -1), GRND.Range(-5, 5), GRND.Range(-2, 2));
        float rndFact = 5.1f;
        // The push point is offset up to 5.1 units on each axis, so the prop also spins; a force
        // of (-5,0,1) becomes (-2000,0,400).
        rb.AddForceAtPosition(myforce * 400f, transform.position + new Vector3(GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact)));
    }


}
