using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Drives a spawned wave (obstacles or coins) along +x through the players, and reports it to
/// Control: InitCall registers it as one element of the current wave (RegisterWave), and once its
/// despawnHelper is passDistance beyond the players' line (CreatePlayers' x) it ends that element
/// (EndWave) and goes back to the "Game" pool. Regular waves move at Control.WAVESPEED, slow waves
/// and coin waves at Control.baseSpeed; a slowMix wave starts slow and speeds up after the seconds
/// of its slowdown seed (Spawner.CURRENTSLOWDOWSEED).
/// </summary>
public class WaveMovement : MonoBehaviour {

	public delegate void WaveStart();
	public static event WaveStart OnWaveStart;

	/// <summary>The wave's rear end; the wave has passed once this is beyond the players.</summary>
	public Transform despawnHelper;
	public float passDistance = 10f;
	public bool speedMixPossible = false;
	public bool overrideMovement = false;
	public Vector3 overrideSpeed;

	public Spawner.SpawnMode mySpawnMode;
	public bool moving = false;

	private bool pooled = false;
	private float movingTime;
	private float slowSeconds;
	private Rigidbody rb;
	private List<SubSpawner> subSpawners = new List<SubSpawner>();

	/// <summary>
	/// Without a rear end of its own (none, or a reference outside the wave) the wave's root is used.
	/// </summary>
	void Awake() {
		if(despawnHelper == null || !despawnHelper.IsChildOf(transform)) despawnHelper = transform;
	}

	/// <summary>
	/// Starts the wave as a new element of the current wave. The props it carries come back into
	/// their slots, the coin slots may be swapped for chicken letters or tickets, and listeners of
	/// OnWaveStart run last.
	/// </summary>
	public void InitCall(Spawner.SpawnMode mode) {
		if(!pooled) {
			pooled = true;
			foreach(ObjectsClass o in GetComponentsInChildren<ObjectsClass>(true)) o.InitPooling();
			subSpawners = new List<SubSpawner>(GetComponentsInChildren<SubSpawner>(true));
		}
		transform.parent = Persistence.SPAWNATTACH;
		mySpawnMode = mode;
		movingTime = 0;
		slowSeconds = Spawner.CURRENTSLOWDOWSEED;
		moving = true;
		rb = GetComponent<Rigidbody>();
		if(rb != null) {
			rb.isKinematic = false;
			rb.useGravity = false;
		}

		List<SubSpawner> coinSubSpawners = subSpawners.FindAll(s => s.myObject.isCoin);
		if(CHICKENManager.Instance != null) CHICKENManager.Instance.CHICKENSpawnEval(coinSubSpawners, mode);
		if(TicketManager.Instance != null) TicketManager.Instance.PreWaveSpawn(coinSubSpawners, mode);
		foreach(SubSpawner s in subSpawners) s.Spawn();

		overrideMovement = false;
		SendMessage("DoManualWavePooling", SendMessageOptions.DontRequireReceiver);

		Control.Instance.RegisterWave();
		if(OnWaveStart != null) OnWaveStart();
	}

	Vector3 CurrentSpeed() {
		if(overrideMovement) return overrideSpeed;
		if(mySpawnMode == Spawner.SpawnMode.slow || mySpawnMode == Spawner.SpawnMode.coinWave) return Control.baseSpeed;
		if(mySpawnMode == Spawner.SpawnMode.slowMix && movingTime < slowSeconds) return Control.baseSpeed;
		return Control.WAVESPEED;
	}

	void FixedUpdate() {
		if(!moving) return;
		movingTime += Time.deltaTime;
		if(rb != null) rb.velocity = CurrentSpeed();
		else transform.position += CurrentSpeed() * Time.deltaTime;

		if(despawnHelper.position.x > CreatePlayers.Instance.transform.position.x + passDistance) {
			// Back in the pool first: the wave that EndWave may start can be this very instance.
			DoDespawn();
			Control.Instance.EndWave();
		}
	}

	/// <summary>
	/// Everything the wave carries gets hit at once (game over, or a prop that takes the whole
	/// wave with it).
	/// </summary>
	public void OnCallAllHit() {
		BroadcastMessage("CallBeenHit", 1f, SendMessageOptions.DontRequireReceiver);
	}

	public void DoDespawn() {
		moving = false;
		if(rb != null) rb.velocity = Vector3.zero;
		foreach(SubSpawner s in subSpawners) s.Despawn();
		// What was spawned onto the wave (an unlock or high score sign) goes back with it.
		foreach(Transform t in PoolConflictHelper.spawns)
			if(t != null && t != transform && t.IsChildOf(transform) && PoolManager.Pools["Game"].IsSpawned(t)) PoolManager.Pools["Game"].Despawn(t);
		if(PoolManager.Pools["Game"].IsSpawned(transform)) PoolManager.Pools["Game"].Despawn(transform);
	}
}
