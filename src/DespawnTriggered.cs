/*
 * Despawns this transform from the pool named by whichPool when GameOverDespawn is called, only if
 * that pool still lists it as spawned.
 */
using UnityEngine;
using PathologicalGames;

public class DespawnTriggered : MonoBehaviour {

    public string whichPool = "Assets";

    public void GameOverDespawn()
    {
        if (PoolManager.Pools[whichPool].IsSpawned(transform))
        {
            PoolManager.Pools[whichPool].Despawn(transform);
        }
    }

}
