/*
 * Spawns the player objects from one prefab, spaces them along the z axis around this object and
 * keeps their PlayerIdentifier components in playersList in slot order. SpawnPlayers first deletes
 * the current players, then spawns one per Control.PLAYERS in init mode. SpawnPlayer can also be
 * called on its own to add or replace a single slot. AnnounceSelectedCharcter arms a one-shot
 * flag, so the next spawn in the chosen slot gets a particle effect and a sound.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

public class CreatePlayers : MonoBehaviour
{
	public GameObject playerSource;
	public enum SpawnMode
	{
		init,
		selection,
		resurrect,
		continueSpawn,
		shapeshift
	};

	private GameObject go;
	private Vector3 startOffset;
	public bool useNewCharacter;
	public List<PlayerIdentifier> playersList;
	private static CreatePlayers _instance;
	private int selectedPlayerPosition;
	private bool showNewPlayer;
	private Transform particles;
	private PlayerIdentifier pID;
	private float distDiff = 2.5f;

	/// <summary>
	/// Found by scene search on first access and cached afterwards.
	/// </summary>
	public static CreatePlayers Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (CreatePlayers)FindObjectOfType(typeof(CreatePlayers));
			}
			return _instance;
		}
	}

	public void RandomizePlayers()
	{
		PlayersManager.Instance.DeleteLastCharacters();
		Control.Instance.RespawnPlayers();
	}

	public void RescanAvatarList()
	{
		Control.Instance.RespawnPlayers();
	}

	public int GetCenterPlayer()
	{		
		// Integer division: 8 players give 3, 4 give 1 and 2 give 0. A single player would give
		// -1, so that case is forced to 0.
		int centerPlayer = (Control.PLAYERS / 2) - 1;
		if (Control.PLAYERS == 1)
		{
			centerPlayer = 0;
		}
		return centerPlayer;
	}

	private void Awake()
	{
		showNewPlayer = false;
		playersList = new List<PlayerIdentifier>();
		PlayerPositionOffsets();
	}

	public void AnnounceSelectedCharcter(int which)
	{
		selectedPlayerPosition = which;
		showNewPlayer = true;
	}

	public void PlayerPositionOffsets()
	{
		// distDiff is reset first because the 8-player case halves it, and this runs before every
		// spawn. With 4 players, offset 3.75 and spacing 2.5 put the slots at z -3.75, -1.25, 1.25
		// and 3.75 relative to this object. With 8 players, offset 4.375 and spacing 1.25 run from
		// -4.375 to 4.375. Any other count leaves startOffset at its previous value.
		distDiff = 2.5f;
		
		if (Control.PLAYERS == 4)
		{
			startOffset = new Vector3(0, 0, distDiff * 1.5f);
		}
		if (Control.PLAYERS == 8)
		{
			startOffset = new Vector3(0, 0, distDiff * 1.75f);
			distDiff = distDiff * 0.5f;
		}
		if (Control.PLAYERS == 2)
		{
			startOffset = new Vector3(0, 0, distDiff * 0.5f);
		}
		
		if (Control.PLAYERS == 1)
		{
			startOffset = new Vector3(0, 0, 0 * 0);
		}
	}

	public void SpawnPlayers()
	{
		// Deleting first empties playersList, so the init spawns below append into slots 0 to
		// Control.PLAYERS-1 in order.
		StartDeletePlayers();
		CrewManager.Instance.ParsePlaceCrew();
		PlayersManager.LASTELECTEDPLAYERNUMBER = Control.PLAYERS;
		ScreenOrientationManager.Instance.ForcePlayerChange();
		CharacterClassData.Instance.CountClassAvatars();
		for (int n = 0; n < Control.PLAYERS; n++)
		{

			SpawnPlayer(n, new int[2], SpawnMode.init);
		}
		PlayersManager.useNewPlayerOnStart = false;
	}

	public void TellRescan()
	{
		for (int n = 0; n < playersList.Count; n++)
		{
			playersList[n].plc.ScanAvailableClassDudes();
		}
	}

	public void ReviveProtection()
	{
		for (int n = 0; n < playersList.Count; n++)
		{
			playersList[n].myPlayerController.SuperBoost();
		}
	}

	public void ChickenSuperPower()
	{
		for (int n = 0; n < playersList.Count; n++)
		{
			playersList[n].myPlayerController.ChickenSuperpowerStart();
		}
	}

	public GameObject SpawnPlayer(int playerNum, int[] spawnAva, SpawnMode spawnMode)
	{
		return SpawnPlayer(playerNum, spawnAva, false, spawnMode);
	}
	
	public GameObject SpawnPlayer(int playerNum, int[] spawnAva, bool atPosition, SpawnMode spawnMode)
	{
		PlayerPositionOffsets();
		
		go = Instantiate(playerSource);
		// Slot position is this object's position minus startOffset plus playerNum steps of
		// distDiff along z.
		go.transform.position = transform.position - startOffset + new Vector3(0, 0, playerNum * distDiff);
		
		pID = go.GetComponent<PlayerIdentifier>();
		pID.ReceivePlayerNum(playerNum, spawnAva, spawnMode);
		
		go.transform.parent = Persistence.SPAWNATTACH.transform;
		
		if (atPosition)
		{
			// Replacing a slot needs the list to already hold more than playerNum entries, else the
			// indexer throws.
			playersList[playerNum] = pID;
		}
		else
		{
			playersList.Add(pID);
		}
		go.GetComponent<PlayerController>().Init(playerNum);
		
		// The flag is cleared only when the announced slot spawns, so spawns of other slots leave
		// it armed.
		if (showNewPlayer == true)
		{
			if (selectedPlayerPosition == playerNum)
			{
				particles = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.playerSelectedParticles.transform);
				particles.position = go.transform.position;
				particles.parent = Persistence.SPAWNATTACH;
				particles.transform.localEulerAngles = new Vector3(270, 0, 0);
				PoolConflictHelper.AddSpawn(particles.transform);
				showNewPlayer = false;
				SoundManager.Instance.BeatPlay("resurrect08");
			}
		}
		
		return go;
	}
	
	public void StartDeletePlayers()
	{
		// With an empty list nothing runs, including the EnvironmentManager call that clears its
		// weather tally.
		if (playersList.Count > 0)
		{
			for (int n = playersList.Count - 1; n >= 0; n--)
			{
				if (playersList[n] != null && playersList[n].myPlayerController != null)
				{
					playersList[n].myPlayerController.DeletePlayers(-1);
				}
			}
			EnvironmentManager.Instance.PlayersDeleted();
			playersList = new List<PlayerIdentifier>();
		}
	}
	
	private void Update ()
	{
		// Debug shortcut: with Persistence.DEBUGON set, R on the start screen deletes the last
		// characters and respawns.
		if (Input.GetKeyDown(KeyCode.R) && Persistence.DEBUGON && Control.Instance.mode == Control.State.startscreen)
		{
			RandomizePlayers();
		}
	}
}
