/*
 * Tracks which of seven chicken characters have been collected. It also turns some coin spawn
 * slots into chicken props and fires a one-time chicken power once all seven are held. Awake
 * clears the slots and the static CHICKENPOWER flag. CHICKENSpawnEval may swap each coin
 * sub-spawner's object for the chicken prop. CollectChickenCharacter fills a slot and calls
 * ChickenPower when the slots sum to 7.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CHICKENManager : MonoBehaviour
{
	public static CHICKENManager Instance
	{
		get
		{
			if (CHICKENManager._instance == null)
			{
				CHICKENManager._instance = FindObjectOfType(typeof(CHICKENManager)) as CHICKENManager;
			}
			return CHICKENManager._instance;
		}
	}

	private void Awake()
	{
		this.collectedCharacters = new int[7];
		CHICKENManager.CHICKENPOWER = false;
		if (GUI_CHICKENPOWER.Instance != null)
		{
			GUI_CHICKENPOWER.Instance.HideTheChicken();
		}
	}

	public void CHICKENSpawnEval(List<SubSpawner> coinSubSpawners, Spawner.SpawnMode mySpawnMode)
	{
		// No chickens spawn until at least five games have been started.
		if (StatisticsManager.statsObject.totalGamesStarted < 5)
		{
			return;
		}
		if (Control.PLAYERS == 1)
		{
			// spawnProb is the exclusive upper bound of Random.Range, so each slot becomes a
			// chicken with chance 1/spawnProb: 1 in 4, 1 in 6 when slow, and 1 in 2 or 1 in 4 with
			// the chickenCharacters powerup.
			this.spawnProb = 4;
			if (Spawner.Instance.currentSpawnMode == Spawner.SpawnMode.slow)
			{
				this.spawnProb = 6;
			}
			if (PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.chickenCharacters)
			{
				this.spawnProb -= 2;
			}
		}
		else
		{
			// With more than one player the odds are lower: 1 in 6, 1 in 10 when slow, or 1 in 2
			// or 1 in 6 with the powerup.
			this.spawnProb = 6;
			if (Spawner.Instance.currentSpawnMode == Spawner.SpawnMode.slow)
			{
				this.spawnProb = 10;
			}
			if (PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.chickenCharacters)
			{
				this.spawnProb -= 4;
			}
		}
		// While the power is active no chickens spawn, though spawnProb is still updated.
		if (CHICKENManager.CHICKENPOWER)
		{
			return;
		}
		foreach (SubSpawner subSpawner in coinSubSpawners)
		{
			if (UnityEngine.Random.Range(0, this.spawnProb) == 0)
			{
				subSpawner.mySpawnObject = PoolHelper.Instance.propsGameObjects[(int)PoolHelper.Prop.chicken_c].transform;
			}
		}
	}

	public void CollectChickenCharacter(PoolHelper.Prop proptype)
	{
		// The index is the prop's offset from chicken_c and must fall in 0–6 to fit
		// collectedCharacters.
		int index = (int)proptype - (int)PoolHelper.Prop.chicken_c;
		// Slots 0 and 3 are interchangeable: either prop fills whichever is empty, picked at
		// random if both are; if both are full, slot 3 is set and shown again.
		if (index == 0 || index == 3)
		{
			if (this.collectedCharacters[0] == 0 && this.collectedCharacters[3] == 0)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					this.collectedCharacters[0] = 1;
					GUI_CHICKENPOWER.Instance.ShowChickenCharacter(0);
				}
				else
				{
					this.collectedCharacters[3] = 1;
					GUI_CHICKENPOWER.Instance.ShowChickenCharacter(3);
				}
			}
			else if (this.collectedCharacters[0] == 1)
			{
				this.collectedCharacters[3] = 1;
				GUI_CHICKENPOWER.Instance.ShowChickenCharacter(3);
			}
			else
			{
				this.collectedCharacters[0] = 1;
				GUI_CHICKENPOWER.Instance.ShowChickenCharacter(0);
			}
		}
		else if (this.collectedCharacters[index] == 0)
		{
			this.collectedCharacters[index] = 1;
			GUI_CHICKENPOWER.Instance.ShowChickenCharacter(index);
		}
		// Each slot holds 0 or 1, so a total of 7 means every character is collected.
		int total = 0;
		foreach (int collected in this.collectedCharacters)
		{
			total += collected;
		}
		if (total == 7)
		{
			this.ChickenPower();
		}
	}

	private void ChickenPower()
	{
		// The flag makes the effects run once until Awake clears it.
		if (!CHICKENManager.CHICKENPOWER)
		{
			Debug.Log("############");
			Debug.Log("CHICKENPOWER");
			Debug.Log("############");
			CHICKENManager.CHICKENPOWER = true;
			SoundManager.Instance.BeatPlay("unlock01", 0f, 1f);
			SoundManager.Instance.BeatPlay("sfx_sounds_fanfare1_triple", 0f, 1f);
			CreatePlayers.Instance.ChickenSuperPower();
			IncidentManager.Instance.StartIncident(IncidentManager.Incident.chickenSuperpower);
			GUI_CHICKENPOWER.Instance.SetPowerMaterial(true);
		}
	}

	public static bool CHICKENPOWER = false;

	private static CHICKENManager _instance;

	public int[] collectedCharacters = new int[7];

	private int spawnProb;
}
