/*
 * Runs a chain of pooled waves that starts the first time any WaveMovement raises OnWaveStart
 * while this component is enabled. SpecialWaveInit then drops that subscription, resets the
 * counter and spawns one wave, and WaveSpawn raises OnSubWaveStart for each wave spawned. Update
 * tracks the newest wave and spawns the next once it has moved far enough right, and every fifth
 * such hand-off also spawns coins and advances Control's wave count.
 */
using UnityEngine;

public class SPECIAL_SpawnController : MonoBehaviour
{
    float spawnWait = 2.7f;
    float spawnWaitMax = 3.1f;
    float spawnTimer = 0;

    public delegate void SubWaveStart();
    public static event SubWaveStart OnSubWaveStart;

    public GameObject[] spawnObjectsA;
    Rigidbody rb;

    public bool onePlayerSpawner;

    //shogunQuest
    float subSpawnPause = 0.2f;
    float subSpawnMin = 0.4f;
    float subSpawnMax = 0.5f;

    Transform spawnTrans;
    GameObject spawnPrefab;
    WaveMovement myWaveMovement;
    int countWaves;
    float subSpawnWait;

    void OnEnable()
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody>();
        }
        myWaveMovement = GetComponent<WaveMovement>();
        // Subscribed again on every enable, but SpecialWaveInit removes it, so a later OnWaveStart
        // does not restart the chain.
        WaveMovement.OnWaveStart += SpecialWaveInit;
        trans = transform;
    }

    void OnDisable()
    {
        WaveMovement.OnWaveStart -= SpecialWaveInit;
    }

    public void SpecialWaveInit()
    {
        countWaves = 0;
        WaveMovement.OnWaveStart -= SpecialWaveInit;
        if (rb != null)
        {
            // Made kinematic with gravity off so the spawner stays where it is while waves are
            // placed at its position.
            rb.isKinematic = true;
            rb.useGravity = false;
        }
        if (mainTrans == null)
        {
            mainTrans = Control.Instance.transform;
        }
        trans = transform;
        WaveSpawn();
    }

    void AddSubSpawnNextWait()
    {
        subSpawnWait += UnityEngine.Random.Range(subSpawnMin, subSpawnMax);
    }

    void WaveSpawn()
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be picked.
        spawnPrefab = spawnObjectsA[UnityEngine.Random.Range(0, spawnObjectsA.Length)];
        spawnTrans = PathologicalGames.PoolManager.Pools["Game"].Spawn(spawnPrefab);
        PoolConflictHelper.AddSpawn(spawnTrans);
        spawnTrans.position = transform.position;
        currentWave = spawnTrans.GetComponent<WaveMovement>();
        currentWave.InitCall(Spawner.SpawnMode.regular);
        // The event is null when nothing is subscribed, so it is raised only if a handler exists.
        if(OnSubWaveStart != null)
        {
            OnSubWaveStart();
        }
    }
    //shogunQuest end

    WaveMovement currentWave;
    Transform trans;
    Transform mainTrans;
    void Update()
    {
        //shogunQuest
        if (Input.GetKeyDown(KeyCode.U))
        {
            WaveSpawn();
        }

        if (currentWave != null)
        {
            if (mainTrans == null)
            {
                mainTrans = Control.Instance.transform;
            }
            // With this spawner at x = 10, the next wave spawns once the tracked wave's
            // despawnHelper passes x = 40.
            if (currentWave.despawnHelper.position.x > trans.position.x + 30)
            {
                currentWave = null;
                WaveSpawn();
                countWaves++;
                // The first wave is counted only when it passes, so the fifth hand-off spawns
                // coins and adds one wave to Control before the counter resets to 0.
                if (countWaves >= 5)
                {
                    Spawner.Instance.SpawnCoins();

                    countWaves = 0;
                    Control.Instance.AddWaves(1);
                    Control.Instance.FakeStartWave();
                }
            }
        }
        //shogunQuest end
    }
}
