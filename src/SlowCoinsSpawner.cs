using UnityEngine;
using PathologicalGames;

/// <summary>
/// Spawns full coin waves behind the spawner: one for a slow wave, a row of them for a special
/// coin wave. Coin waves run slow (WaveMovement, SpawnMode.coinWave) and count as elements of the
/// current wave.
/// </summary>
public class SlowCoinsSpawner : MonoBehaviour {

	private static SlowCoinsSpawner _instance;
	public static SlowCoinsSpawner Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(SlowCoinsSpawner)) as SlowCoinsSpawner;
			}
			return _instance;
		}
	}

	public GameObject fullCoinWave;
	public float coinWaveOffset = 45f;
	public float specialWaveGap = 0.4f;

	private int specialWavesLeft;
	private float specialCounter;

	public void StartSlowCoinSpawn() {
		SpawnCoinWave();
	}

	/// <summary>
	/// The given number of coin waves, one every specialWaveGap seconds.
	/// </summary>
	public void StartSpecialCoinwave(int waves) {
		specialWavesLeft = waves;
		specialCounter = specialWaveGap;
	}

	void Update() {
		if(specialWavesLeft <= 0) return;
		specialCounter += Time.deltaTime;
		if(specialCounter >= specialWaveGap) {
			specialCounter = 0;
			specialWavesLeft--;
			SpawnCoinWave();
		}
	}

	void SpawnCoinWave() {
		Transform t = PoolManager.Pools["Game"].Spawn(fullCoinWave.transform);
		PoolConflictHelper.AddSpawn(t);
		t.position = Spawner.Instance.transform.position - new Vector3(coinWaveOffset, 0, 0);
		t.GetComponent<WaveMovement>().InitCall(Spawner.SpawnMode.coinWave);
	}
}
