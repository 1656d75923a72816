/*
 * Spawns traffic cars from the Assets pool at this transform, facing its direction, every waitMin
 * to waitMax seconds, about one in twenty being protesters when that prefab is set. On enable it
 * despawns old children and scatters one to three cars along the road toward myDespawner; on
 * disable it despawns them. Spawned cars are parented here so those broadcasts reach them.
 */
using UnityEngine;
using PathologicalGames;

public class TrafficSpawner : MonoBehaviour
{
	public Transform myDespawner;
	
	public Traffic[] trafficSpawns;
	public Traffic protesters;
	public float waitMin = 1f;
	public float waitMax = 4f;
	
	private float waitTime;
	private float spawnTimer;
	
	private Transform spawnee;
	private float dist;

	void Start()
	{
		SpawnTime();
	}

	void SpawnTime()
	{
		waitTime = Random.Range(waitMin, waitMax);
		spawnTimer = 0;
	}

	void OnEnable()
	{
		// No initial spawning happens while Persistence has no instance.
		if(Persistence.Instance == null)
		{
			return;
		}
		// BroadcastMessage reaches Traffic.DoDespawn even though that method is private.
		BroadcastMessage("DoDespawn", SendMessageOptions.DontRequireReceiver);
		
		InitSpawnSome();
		
		// A second car comes half the time and a third a third of the time, giving one to three.
		if(Random.Range(0, 2) == 0)
		{
			InitSpawnSome();
		}
		
		if(Random.Range(0, 3) == 0)
		{
			InitSpawnSome();
		}
	}
	
	void OnDisable()
	{
		BroadcastMessage("DoDespawn", SendMessageOptions.DontRequireReceiver);
	}

	void InitSpawnSome()
	{		
		
		Spawn();
		
		dist = (transform.position - myDespawner.position).magnitude;
		// Float Random.Range: with the despawner 40 units away, the car lands 0 to 40 units
		// forward.
		dist = Random.Range(0, dist);
		
		spawnee.position = transform.position + transform.forward * dist;		
	}

	void Spawn()
	{
		// Integer Random.Range(0, 20) returns 0 to 19, so protesters come about once in twenty
		// spawns.
		if (Random.Range(0, 20) == 0 && protesters != null)
		{
			SpawnFunction(protesters.transform);
		} else {
			SpawnFunction(trafficSpawns[Random.Range(0, trafficSpawns.Length)].transform);		
		}
		
		// Restarts the timer with a new random wait after every spawn.
		SpawnTime();
		
	}
	
	void Update()
	{
		// Debug-only: S spawns protesters at once without touching the timer.
		if(Input.GetKeyDown(KeyCode.S) && Persistence.DEBUGON)
		{
			if(protesters == null)
			{
				return ;	
			}
			SpawnFunction(protesters.transform);
		}
				
		spawnTimer += Time.deltaTime;
		if(spawnTimer >= waitTime)
		{
			Spawn();
		}
	}
	
	void SpawnFunction(Transform prefab)
	{
				
		this.spawnee = PoolManager.Pools["Assets"].Spawn(prefab);
		PoolConflictHelper.AddSpawn(this.spawnee);
		
		// Init runs before positioning so the car's state is reset before it appears on the road.
		this.spawnee.GetComponent<Traffic>().Init(this);
		
		this.spawnee.position = transform.position;
		
		// Parenting is what lets OnEnable and OnDisable broadcasts find spawned cars.
		this.spawnee.parent = transform;
		this.spawnee.eulerAngles = transform.eulerAngles;
	}			
}
