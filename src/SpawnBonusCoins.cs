/*
 * CoinSpawn checks whether the last bought card set is the coin doubler class. If it is, a timer
 * starts that spawns a pooled falling coin every 0.18 s at a random X between left and right.
 * Non-premium players also get a one-time coin bonus and see bonusCoinsType. CoinDespawn stops the
 * rain.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnBonusCoins : MonoBehaviour
{ 
    public GameObject left;
    public GameObject right;
    public GameObject bonusCoinsType;

    private float spawnWait = 0.18f;
    /// <summary>
    /// A negative value means idle; zero or more means the rain is running.
    /// </summary>
    private float spawnCounter = -1f;
    private Transform transGo;

    public void CoinSpawn()
    {
        bonusCoinsType.SetActive(false);
        if(CharacterBank.Instance.GetLastBoughtCardset() == CharacterClassData.Instance.coinDoublerClass)
        {
            spawnCounter = 0;
            // Premium players still get the coin rain but not the added coins or the bonus label.
            if(!Persistence.PREMIUM){
                CoinBank.Instance.AddCoins((int)GameSettings.COINSBANK_THIEF_EXTRACOINS);
                bonusCoinsType.SetActive(true);
            }
        }
        else
        {
            bonusCoinsType.SetActive(false);
        }
    }
    
    public void CoinDespawn()
    {
        spawnCounter = -1f;
    }
    
    void Update()
    {
        if(spawnCounter<0){
            return;
        }
        
        // Each spawn resets the counter to 0, so coins fall about every 0.18 s, at most one per
        // frame.
        spawnCounter += Time.deltaTime;
        if(spawnCounter >= spawnWait)
        {
            spawnCounter = 0;
 
            // Each coin is registered with PoolConflictHelper and parented to this object.
            transGo = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.coinFall.transform);
            PoolConflictHelper.AddSpawn(transGo);
            
            transGo.position = GetSpawnArea();
            transGo.parent = transform;
        }
    }

    Vector3 GetSpawnArea()
    {
        Vector3 coinSpawn = left.transform.position;
        // Y and Z come from left; only X is randomized.
        coinSpawn.x = Random.Range(left.transform.position.x, right.transform.position.x);
        return coinSpawn;
    }
}
