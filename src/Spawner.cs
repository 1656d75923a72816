/*
 * Chooses and spawns each obstacle wave from the Game pool, together with coin waves and highlight
 * markers. SpawnNow picks the prefab from the current environment's obstacles, from the unlock
 * queue that WaveUnlocks fills through AddUnlock, or from an index bounded by WAVEUNLOCKINDEX. It
 * then lets SlowSpawnCheck decide on a slow or slowMix wave, which may swap the prefab. The chosen
 * mode goes to the wave's WaveMovement.InitCall and into static fields, while counters kept across
 * calls space out slow and coin waves.
 */
using UnityEngine;
using System.Collections.Generic;

using PathologicalGames;

using CodeStage.AntiCheat.ObscuredTypes;

public class Spawner : MonoBehaviour {

	static Spawner _instance;

	/// <summary>
	/// Looked up with FindObjectOfType on first access and cached; while no Spawner is in the scene
	/// it stays null and each access searches again.
	/// </summary>
	public static Spawner Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(Spawner)) as Spawner;
			}
			return(_instance);
		}
	}
		
	public enum SpawnMode {
		regular, slow, slowMix, coinWave
	}
		
	public GameObject[] obstacles;
	GameObject go;
	GameObject newGo;
	GameObject nextObject;
	
	public static int obstacleCount;

	/// <summary>
	/// Indexed by unlock order values, not obstacle indexes; Awake fills it, so each order value
	/// must stay below 100.
	/// </summary>
	public string[] obstacleUnlockWavesList = new string[100];
	

	public static Vector3 SPEED;

	private int spawnOffsetRandom = 12;
	public static int VEHIC_ID = 0;


	private int highValSmallHops = 4;
	/// <summary>
	/// Upper bound for the GRND.NSR roll in DoSlowMode whose 0 result picks the big-hop wave.
	/// </summary>
	private int highValSmallHopsSlowSpawn = 8;
	private float waveOffsetFactor = 0.22f;
	private ObscuredInt spawnProbCounter;
	private ObscuredInt coinSpawnCounter;
	private bool firstGo=true;
	private ObscuredBool slowMode=false;
	private ObscuredInt slowWaitCounter=0;
	private ObscuredBool forceSlowSpawn=false;
	public bool SpeedMixPossible=false;
	private float spawnOffset=0;
	
	/// <summary>
	/// SpawnNow resets both to -1 before each wave; DoSlowMode then records the slowed wave and,
	/// for slowMix only, a seed from GRND.NSR(1,3).
	/// </summary>
	public static int CURRENTSLOWDOWNWAVE=-1;
	public static int CURRENTSLOWDOWSEED=-1;
	
	public SpawnMode currentSpawnMode=SpawnMode.regular;
	
	public WaveMovement currentWaveScript;
	
	/// <summary>
	/// SpawnNow spawns the head entry first, and the first fixed spawn replaces the list with an
	/// empty one.
	/// </summary>
	public List<int> unlockQueue;

	public static string killWave;

	public static bool randomFirstSpawn=false;
	public Transform FAKER;
	private bool highscoreAnnounced=false;
	private bool celebrationShown=false;


	void Awake() {

		CURRENTSLOWDOWNWAVE=-1;
		CURRENTSLOWDOWSEED=-1;

		spawnProbCounter=GameSettings.SPAWNER_SLOWPROB;
		coinSpawnCounter=GameSettings.SPAWNER_COINPROB;

		List<int> unlck=WaveUnlocks.Instance.GetNextUnlockOrder();


		// With the order {0,2,4,…}, obstacles[1]'s name is stored at index 2; obstacles past the
		// order's length get no entry.
		for(int i=0;i<obstacles.Length;i++) {

			if(i<unlck.Count) {
				int unlockIndex=unlck[i];
				obstacleUnlockWavesList[unlockIndex]=obstacles[i].name;	
			}

		}

	}
	
	void Start() {
		
		obstacleCount=obstacles.Length;
	}
	
	public void AddUnlock(int unlck) {
		
		unlockQueue.Add(unlck);		
	}
	
	


	public void SpawnGhostWave() {

		ghost=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.ghostWave.transform).gameObject;
		PoolConflictHelper.AddSpawn(ghost.transform);
		// ghostOffset puts the ghost 100 units behind the spawner on x.
		ghost.transform.position=transform.position-ghostOffset;

		ghost.transform.parent=Persistence.SPAWNATTACH;

	}
	
	public void DespawnCurrentWave() {
		if(currentWaveScript!=null) currentWaveScript.DoDespawn();
	}

	int smallHopsChance;

	float waveWaitFactor;
	int waveInt=0;

	public int currentSpawnWaveInt;

	private void DoSlowMode() {

		CURRENTSLOWDOWNWAVE=Control.wave;

		int mixRoll=GRND.NSR(0,3);

		// With one player mixRoll is never 0, so slowMix is never chosen.
		if(Control.PLAYERS==1) {
			mixRoll=1;
		}

		if(SnailSignManager.Instance!=null)
			SnailSignManager.Instance.SetSnailSign(true);

		// A 0 here makes the big-hop wave replace the prefab SpawnNow chose; SlowSpawnCheck runs
		// before the spawn, so the swap applies to this wave.
		smallHopsChance=GRND.NSR(0,highValSmallHopsSlowSpawn);

		if(smallHopsChance==0) {
			nextObject=PoolHelper.Instance.bigHopWave;

			if(SnailSignManager.Instance!=null)
				SnailSignManager.Instance.SetSlowSpeedMode(false);
			
			MusicManager.Instance.SetPitch(1.0f);
			
			currentSpawnMode=SpawnMode.slow;


		} else {

			// SpawnNow clears SpeedMixPossible first and sets it only from a non-environment
			// prefab, so environment waves never become slowMix.
			if(SpeedMixPossible && mixRoll==0) {
				if(SnailSignManager.Instance!=null)
					SnailSignManager.Instance.SetSlowSpeedMode(true);
				
				currentSpawnMode=SpawnMode.slowMix;
				
				CURRENTSLOWDOWSEED=GRND.NSR(1,3);
				
			} else {
				if(SnailSignManager.Instance!=null)
					SnailSignManager.Instance.SetSlowSpeedMode(false);

				MusicManager.Instance.SetPitch(1.0f);
				currentSpawnMode=SpawnMode.slow;
			}
		}

		// Every slow wave, in each variant, also starts the slow coin spawner.
		SpawnFullCoinwave();

	}
		
	void Update() {
		
		
	}
	private int lastWaveSmallHops=0;

	public void SlowSpawnCheck() {



		if(PowerupManager.CURRENTPOWERUP==PowerupManager.PowerUpType.noSlowDownWaves) return;
		
		if(EnvironmentManager.Instance.currentEnviroSpawner.noSlowSpawns) return;

		if((slowMode || forceSlowSpawn) || EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn) {
			
			if(spawnProbCounter==2) spawnProbCounter=1;
			
			// Capped at 5, so the wait required between unforced slow waves never exceeds five
			// checks.
			waveWaitFactor=MathHelp.Remap(Control.wave,1,400,5,30);
			if(waveWaitFactor>=5)
				waveWaitFactor=5;
			
			int spawnEventNow=GRND.NSR(0,spawnProbCounter);
			
			// An unforced slow wave needs a 0 roll and enough waits; a forced one needs neither.
			if(	(spawnEventNow==0 && slowWaitCounter>=Mathf.FloorToInt(waveWaitFactor)) ||
			    (forceSlowSpawn || EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn)) {
				
				DoSlowMode();
				
				spawnProbCounter=GameSettings.SPAWNER_SLOWPROB;
				slowWaitCounter=0;
				
			} else {
				// After five waiting checks, each further miss lowers the roll's upper bound by
				// one.
				if(slowWaitCounter>=5) spawnProbCounter--;
				slowWaitCounter++;
			}
			
			
			
		}
	}
	
	private int checkHighScore;
	private bool enviroWave=false;

	public void SpawnNow() {

		currentSpawnWaveInt=Control.wave;


		// currentSpawnWaveInt is recorded even when the spawner is inactive and nothing spawns.
		if(!gameObject.activeSelf) return;

		EnvironmentManager.Instance.currentEnviroSpawner.gameObject.SendMessage("PreWaveSpawned",SendMessageOptions.DontRequireReceiver);


		enviroWave=false;

		SpeedMixPossible=false;

		waveInt=Control.wave;

		// Waves up to 60 get no offset; wave 110 gives (110-60)*0.22 = 11 units further back.
		waveInt=waveInt-60;

		if(waveInt<0) waveInt=0;

		spawnOffset=waveInt*waveOffsetFactor;

		if(EnvironmentManager.Instance.currentEnviroSpawner.noSpawnOffsets) spawnOffset=0;
		
		// slowMode is set true only here and never back to false, so slow checks stay on for this
		// component's lifetime.
		if(Control.wave>=GameSettings.SPAWNER_SLOWMINWAVE-1) {
			slowMode=true;
		}


		
		CURRENTSLOWDOWNWAVE=-1;
		CURRENTSLOWDOWSEED=-1;
		
		currentSpawnMode=SpawnMode.regular;
		
		VEHIC_ID=0;

		bool unlockWave=false;
		
		if(EnvironmentManager.Instance.currentEnviroSpawner.obstacles.Length>0 &&  (Control.wave>=EnvironmentManager.Instance.currentEnviroSpawner.minSpawnWave)) {
			
			// An environment wave needs the roll to reach treshold after the first spawn, or
			// enviroSpawningOnly, which also holds on the first spawn.
			if((GRND.NSR(0f,EnvironmentManager.Instance.currentEnviroSpawner.maxRandom)>=EnvironmentManager.Instance.currentEnviroSpawner.treshold && !firstGo) || 
			   (EnvironmentManager.Instance.currentEnviroSpawner.enviroSpawningOnly)) {      
				enviroWave=true;				
				nextObject=EnvironmentManager.Instance.currentEnviroSpawner.obstacles[GRND.NSR(0,EnvironmentManager.Instance.currentEnviroSpawner.obstacles.Length)];
				SlowSpawnCheck();
				
			}
		}

		// Above 30, the first spawn skips the fixed obstacles[0] and goes to the queue or the
		// unlocked range.
		if(Control.Instance.checkHighScore>30) {
			randomFirstSpawn=true;

		} else {
			randomFirstSpawn=false;

		}


		if(!enviroWave) {
			
			if(WaveUnlocks.WAVEUNLOCKINDEX>=obstacles.Length-1) {
				WaveUnlocks.WAVEUNLOCKINDEX=obstacles.Length-1;
			}
			
			if(OptionsManager.doDebugSpawn) {

				int debugWave=Control.wave;

				if(debugWave>=obstacles.Length) {
					debugWave=obstacles.Length-1;
				}

				nextObject=obstacles[debugWave];
			} else {


				// alwaysSpawnFirstOnly pins every wave to obstacles[0]; the first spawn also drops
				// any queued unlocks.
				if (((firstGo) && !(randomFirstSpawn)) || (alwaysSpawnFirstOnly)) {
					lastWaveSmallHops=highValSmallHops;
					firstGo=false;
					unlockQueue=new List<int>();
					nextObject=obstacles[0];
				} else if(unlockQueue.Count==0) {
					
					int smallHops=GRND.NSR(0,highValSmallHops);
					nextObject=obstacles[GRND.NSR(0,WaveUnlocks.WAVEUNLOCKINDEX)];
					
				} else {
					// Queued unlocks take priority; the head is removed further down when the run
					// is not a tutorial run.
					nextObject=obstacles[unlockQueue[0]];

					SoundManager.Instance.BeatPlay("_gameOver");

					unlockWave=true;
					
				}
				
				SpeedMixPossible=false;
				
				int manualWaveToSpawn=Persistence.Instance.manualWaveToSpawn;
				
				// A manual index of -1 is off; an index past the array is ignored and the earlier
				// choice stays.
				if(manualWaveToSpawn!=-1) {
					if(manualWaveToSpawn<obstacles.Length) {
						nextObject=obstacles[manualWaveToSpawn];
					}
				}
				
				// Read from the chosen prefab before a slow wave might swap it for the big-hop
				// wave.
				if(nextObject.GetComponent<WaveMovement>().speedMixPossible) {
					SpeedMixPossible=true;
				}
				
				
				SlowSpawnCheck();
				
			}
			
		}


		lastWaveSmallHops++;

		go=PoolManager.Pools["Game"].Spawn(nextObject.transform).gameObject;
		PoolConflictHelper.AddSpawn(go.transform);

		killWave=nextObject.name;
		
		go.transform.position=transform.position;
		
		// Only plain slow waves start exactly at the spawner; regular and slowMix waves are pushed
		// back by spawnOffset.
		if(currentSpawnMode!=SpawnMode.slow)
			go.transform.position-=new Vector3(spawnOffset,0,0);
		
		currentWaveScript=go.GetComponent<WaveMovement>();
		
		currentWaveScript.InitCall(currentSpawnMode);
		
		firstGo=false;
		
		if(!Control.tutorialRun) {
			// highscoreAnnounced is never reset here, so the marker and celebration appear at most
			// once per component lifetime, and only when checkHighScore exceeds 5.
			if(Control.wave+1>Control.Instance.checkHighScore && !highscoreAnnounced  && Control.Instance.checkHighScore>5) {
				highscoreAnnounced=true;

				newGo=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.newHighscoreIngame).gameObject;
				PoolConflictHelper.AddSpawn(newGo.transform);
				newGo.transform.parent=go.transform;
				newGo.transform.eulerAngles=Vector3.zero;
				newGo.transform.localPosition=Vector3.zero;
				SpawnHiscoreCoinWave();
			}
			
			if(unlockWave) {

				unlockQueue.RemoveAt(0);

				if(!TutorialManager.onBoardingBlock) {
					
					newGo=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.newHighlight).gameObject;
					PoolConflictHelper.AddSpawn(newGo.transform);
					
					newGo.transform.parent=go.transform;
					newGo.transform.localPosition=Vector3.zero;
					
				}
			}
			


		}
		
		EnvironmentManager.Instance.currentEnviroSpawner.gameObject.SendMessage("WaveSpawned",SendMessageOptions.DontRequireReceiver);		
		
		if(EnvironmentManager.Instance.currentEnviroSpawner.noCoinSpawns) {
			
			// No coins in this environment, but the banker flag is still cleared for the next
			// wave.
			bankerWaveSpawn=false;
			return;
		}
		
		int waveRandom=GRND.NSR(0,3);

		// coinSpawnCounter counts waves the roll skipped; once it is 0, the next wave reaching
		// this step gets coins and the counter is refilled.
		if(waveRandom!=0 || coinSpawnCounter==0) {
			
			// The rare full coin wave is skipped from wave 30 on or when a banker wave was already
			// spawned since the last SpawnNow.
			if(GRND.NSR(0,50)==0 && !bankerWaveSpawn && Control.wave<30) {
				SpawnFullCoinwave();
			} else {
				SpawnCoins();
			}
			coinSpawnCounter=GameSettings.SPAWNER_COINPROB;
			
		} else {
			coinSpawnCounter--;
		}

		// Clearing the flag here lets BankerCoinWaveSpawn fire again once per wave.
		bankerWaveSpawn=false;
		

	}
	
	private bool bankerWaveSpawn=false;
	
	public void SpawnFullCoinwave() {

		SlowCoinsSpawner.Instance.StartSlowCoinSpawn();
	}
	
	public void SpawnCoins() {

			if(Control.PLAYERS==1) {
				go=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.coinWaveSingle).gameObject;
			} else {

				if(Persistence.GroupJump) {
					go=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.coinWaveTVOS).gameObject;
				} else {
					go=PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.coinWave).gameObject;
				}
			}
			PoolConflictHelper.AddSpawn(go.transform);
			
			// Coins start 45 units plus the GRND.NSR(0,7) value behind the spawner on x.
			go.transform.position=transform.position-new Vector3(45+GRND.NSR(0,7),0,0);

			go.GetComponent<WaveMovement>().InitCall(currentSpawnMode);

	}
	
	public void SpawnHiscoreCoinWave() {
		
		// A recorded or a replayed test run gets no celebration.
		if(TestRecorder.isRecordedRun) return;
		if(TestRecorder.isReplayRun) return;
		
		
		// No celebration before wave 10 or in three environment types; otherwise it starts a
		// special coin wave and sets the highscoreReward weather.
		if(Control.wave>=10) {

			if(EnvironmentManager.Instance.currentEnvironment==EnvironmentManager.Type.gangBeasts)
				return;

			if(EnvironmentManager.Instance.currentEnvironment==EnvironmentManager.Type.bossfight)
				return;

			if(EnvironmentManager.Instance.currentEnvironment==EnvironmentManager.Type.glitchField) 
				return;

			celebrationShown=true;
			SlowCoinsSpawner.Instance.StartSpecialCoinwave(10);

			EnvironmentManager.Instance.HardSetWeather(EnvironmentManager.Type.highscoreReward);
		}
		
	}
	
	/// <summary>
	/// Spawns and returns true only on the first call since SpawnNow last cleared the flag; later
	/// calls return false until the next wave.
	/// </summary>
	public bool BankerCoinWaveSpawn() {
		if(!bankerWaveSpawn) {
			Instance.SpawnFullCoinwave();
			bankerWaveSpawn=true;

			return true;
		} else return false;
	}

	public bool alwaysSpawnFirstOnly=false;
	
	private GameObject ghost;
	private Vector3 ghostOffset=new Vector3(100,0,0);
}
