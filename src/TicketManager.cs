/*
 * Chooses which spawn waves swap coin pickups for pooled ticket props. StartWave runs once per
 * wave and may advance the segment threshold. It then rolls a 1-in-spawnProbablity chance to mark
 * the next spawn wave as the ticket wave, and a 1-in-30 chance for a rare all-ticket coin wave.
 * PreWaveSpawn reads those results when the coin subspawners are prepared. TicketCollected and
 * segment changes reset spawnProbablity, the denominator of that roll.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicketManager : MonoBehaviour {

	private static TicketManager _instance;
	public static TicketManager Instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(TicketManager)) as TicketManager;
			return _instance;
		}
	}
	public bool spawnTickets = false;
	private int nextWaveSegmentReset = 10; // beim ersten Mal plus 10
	private bool spawnThisSegment = true;
	private int ticketsThisRun;
	private int rnd;
	private int maxCollectedTicketsThisRun; 
	public int ticketsSpawnWave = -1;
	private int regSpawnProbablity = 3;
	private int baseRegSpawnProb = 4;
	private int lowSpawnProbablity = 40;
	private int perSegmentCount = 0;
	private int spawnProbablity = -1;
	private bool spawnedFullSlowTicketWave = false;
	private int coinwaveSpawnProp = 30;
	private bool superSpecialCoinWaveSpawn = false;


	void Awake(){
		spawnProbablity = regSpawnProbablity;
		maxCollectedTicketsThisRun = UnityEngine.Random.Range(7,13);// max 12
	}

	void NextSegment(){


		PlayerFactor ();

		perSegmentCount = 0;
		spawnProbablity = regSpawnProbablity;
		if(Control.wave<30){
			nextWaveSegmentReset += 10;
		}else if(Control.wave<100){
			nextWaveSegmentReset += 20;
		}else{
			nextWaveSegmentReset += 30;
		}
	}
	public void StartWave(){
		if(nextWaveSegmentReset==Control.wave){
			NextSegment();
		}
		// Range with int bounds excludes the maximum, so with 4 players (regular value
		// 4+ceil(4/3)=6) this hits 0 once in 6 waves.
		if(UnityEngine.Random.Range(0,spawnProbablity)==0){
			ticketsSpawnWave = Spawner.Instance.currentSpawnWaveInt+1;
		}

		superSpecialCoinWaveSpawn = false;
		rnd = UnityEngine.Random.Range(0,coinwaveSpawnProp);
		// The flag is set true only in PreWaveSpawn and is never cleared here, so after one rare
		// wave no further one is rolled.
		if(!spawnedFullSlowTicketWave && rnd==0){
			superSpecialCoinWaveSpawn=true;
		}
	}
	public void TicketCollected(){
		PlayerFactor ();
		ticketsThisRun++;
		perSegmentCount++;

		// Two tickets in one segment, or passing the per-run cap, drop the odds to 1 in 40;
		// NextSegment restores the regular value.
		if(perSegmentCount>=2 || ticketsThisRun>maxCollectedTicketsThisRun){
			spawnProbablity = lowSpawnProbablity;
		}else{
			spawnProbablity = regSpawnProbablity;

		}
		
	}

	void PlayerFactor(){
		regSpawnProbablity = baseRegSpawnProb + Mathf.CeilToInt(Control.PLAYERS/3f);
	}

	public void PreWaveSpawn(List<SubSpawner> coinSubSpawners, Spawner.SpawnMode mySpawnMode){
		if(mySpawnMode == Spawner.SpawnMode.coinWave){
		 	if(superSpecialCoinWaveSpawn){
				spawnedFullSlowTicketWave = true;
				Debug.Log("######################## RARE TICKETWAVE!!! #########################");
				foreach(SubSpawner ss in coinSubSpawners){
					ss.mySpawnObject = PoolHelper.Instance.propsGameObjects[(int)PoolHelper.Prop.ticket].transform;

				}
		 	}
		}else{
		
			if(Application.platform == RuntimePlatform.WindowsEditor && Input.GetKey(KeyCode.T)){
				ticketsSpawnWave=Spawner.Instance.currentSpawnWaveInt; 
			}
			if(Spawner.Instance.currentSpawnWaveInt==ticketsSpawnWave){
				foreach(SubSpawner ss in coinSubSpawners){
					// Each subspawner independently gets a ticket with chance one half.
					if(UnityEngine.Random.Range(0,2)==0){
						ss.mySpawnObject = PoolHelper.Instance.propsGameObjects[(int)PoolHelper.Prop.ticket].transform;
				
					}
				}
			}
			
		}
		
	}

}
