/*
 * Each CoinSpawn call spawns one pooled coinFallWIFI at a random X between left and right, taking
 * Y and Z from left, and parents it here.
 */
using UnityEngine;
using PathologicalGames;


public class SpawnControllerCoins : MonoBehaviour
{ 
    public GameObject left;
    public GameObject right;
    private Transform transGo;

    public void CoinSpawn()
    {

        transGo = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.coinFallWIFI.transform);
        PoolConflictHelper.AddSpawn(transGo);
        
        transGo.position = GetSpawnArea();
        transGo.parent = transform;
    }
    
    public void CoinDespawn()
    {

    }
    
    Vector3 GetSpawnArea()
    {
        Vector3 coinSpawn = left.transform.position;
        coinSpawn.x = Random.Range(left.transform.position.x, right.transform.position.x);
        return coinSpawn;
    }
}
