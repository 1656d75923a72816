using UnityEngine;

/// <summary>
/// The spawn settings of one environment, on its geometry root (EnvironmentManager.enviroGeometry).
/// The Spawner reads them each wave: the environment's own obstacles from minSpawnWave on (picked
/// when a roll in 0..maxRandom reaches treshold, or always with enviroSpawningOnly), whether slow
/// waves, spawn offsets and coins are allowed, and the debris hit props throw.
/// </summary>
public class EnviroSpawner : MonoBehaviour {

	public GameObject[] obstacles = new GameObject[0];
	public int minSpawnWave = 0;
	public float maxRandom = 10f;
	public float treshold = 8f;
	public bool enviroSpawningOnly = false;
	public bool noSlowSpawns = false;
	public bool forceSlowSpawn = false;
	public bool noSpawnOffsets = false;
	public bool noCoinSpawns = false;
	public GameObject enviroParticles;
}
