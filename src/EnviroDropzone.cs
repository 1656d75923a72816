/*
 * Runs a repeating bombing episode. After an idle pause, an airplane is reset and flown along x.
 * While bombing is active, explosions are spawned from the shared pool at random points between
 * two drop markers, with camera shake and sounds. Update switches between the idle and bombing
 * phases using one pause counter. StartWeatherFX separately hides the city scenery and shows the
 * stripes and default clouds.
 */
using UnityEngine;
using PathologicalGames;

public class EnviroDropzone: MonoBehaviour {
	public Color ambient;
	public bool bombsAway;
	public Transform[] dropArea;
	public float bombMin = 0.5f;
	public float bombMax = 5.0f;
	
	private Transform explosion;
	
	private string[] sfx = {"sfx_exp_2", "sfx_exp_3"};
	
	private float bombCounter;
	private float bombWait;

	public string dropSFX = "stepped_fall_01";
	private float pauseCounter;
	private string mySound;
	private float myPitch;

	private bool dropsound;
	
	public Transform airplane;
	private Vector3 startpos;
	public float airSpeed = 3f;
	
	public void StartWeatherFX() {
		EnvironmentManager.Instance.city.SetActive(false);
		EnvironmentManager.Instance.roads.SetActive(false);
		EnvironmentManager.Instance.leftSideProps.SetActive(false);
		EnvironmentManager.Instance.hellHole.SetActive(false);
		EnvironmentManager.Instance.churchProps.SetActive(false);
		EnvironmentManager.Instance.stripes.SetActive(true);
		EnvironmentManager.Instance.defaultClouds.SetActive(true);
	}
	
	/// <summary>
	/// Picks a random sound name. When usePitch is true, the caller must set myPitch first, as
	/// DropBomb does.
	/// </summary>
	public virtual void SoundPlay(string[] mytypes, bool usePitch) {
		mySound = mytypes[GRND.Range(0, mytypes.Length)];
		if (!usePitch) myPitch = 1;
		SoundManager.Instance.BeatPlay(mySound, 0.0f, myPitch);
	}
	
	void Awake() {
		NextBombWait();
		// Stored so each new episode can restart the airplane from here.
		startpos = airplane.position;
	}
	
	void NextBombWait() {
		bombWait = Random.Range(bombMin, bombMax);
	}
	
	void Update() {
		if (airplane.gameObject.activeSelf) {
			airplane.position += new Vector3(airSpeed * Time.deltaTime, 0, 0);
			if (airplane.position.x > 150f) airplane.gameObject.SetActive(false);
		}
		
		if (bombsAway) {
			pauseCounter += Time.deltaTime;
			// The limit is redrawn every frame as an integer from 20 to 39 seconds; reaching it
			// ends bombing.
			if (pauseCounter >= UnityEngine.Random.Range(20, 40)) {
				pauseCounter = 0;
				bombsAway = false;
				Debug.Log("BOMBZONE STOPPED");
			}
			
			bombCounter += Time.deltaTime;
			if (bombCounter >= bombWait) {
				bombCounter = 0;
				NextBombWait();
				DropBomb();
			}
			
			// Plays the falling sound once, half a second before the drop; with bombWait 3.2 it
			// starts at 2.7. DropBomb clears the flag for the next bomb.
			if (bombCounter >= bombWait-0.5f && !dropsound) {
				SoundManager.Instance.BeatPlay(dropSFX, 0.0f, Random.Range(0.8f,1.2f));
				dropsound=true;
			}
			
		} else {
			pauseCounter += Time.deltaTime;
			if (pauseCounter >= UnityEngine.Random.Range(30, 90)) {
				pauseCounter = 0;
				bombsAway = true;
				airplane.position=startpos;
				airplane.gameObject.SetActive(true);
				Debug.Log("BOMBZONE STARTED");
			}
		}
	}
	
	void DropBomb() {
		dropsound=false;
		// Needs two markers: x and z fall between them, and the height comes from the first.
		Vector3 pos = new Vector3(
				Random.Range(dropArea[0].position.x, dropArea[1].position.x),
				dropArea[0].position.y,
				Random.Range(dropArea[0].position.z, dropArea[1].position.z)
				);
		
		explosion = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.dropzoneBombExplosion.transform);
		PoolConflictHelper.AddSpawn(explosion);
		
		explosion.position=pos;
		explosion.parent = Persistence.SPAWNATTACH;
		if (UnityEngine.Random.Range(0,2)==0) _c_Shake.Instance.StartSimpleShake();
		else _c_Shake.Instance.StartTinyShake();
		myPitch= UnityEngine.Random.Range(0.3f,0.7f);
		SoundPlay(sfx, true);
		SoundManager.Instance.BeatPlay("continue", 0f, Random.Range(0.8f,1f));
	}
}
