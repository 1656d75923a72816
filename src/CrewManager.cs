using UnityEngine;
using System.Collections.Generic;

public class CrewManager : MonoBehaviour {

	public List<int[]> crewList;
	/// <summary>
	/// Eight player slots, each holding a two-int character pair.
	/// </summary>
	private List<int[]> newLineup = new List<int[]>{ new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[2]};
	private bool characterPlaced = false;
	
	public bool blockRespawn = false;
	
	private static CrewManager _instance;
	public static CrewManager Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType(typeof(CrewManager)) as CrewManager;
			}
			return _instance;
		}
	}
	
	void Awake(){
		PlayersManager.useNewPlayerOnStart = false;
		// {-1,-1} marks that no character was picked from the selection menu.
		addedCharacter = new int[]{-1,-1};
	}
	
	// the player crewSelectionEvent calls this method with the char object
	public void SelectedCharacter(int[] newChara){
		characterPlaced = true;
		addedCharacter = newChara;
		addedPlayerPosition = GameCharacterSelectionManager.SELECTINGCHARACTER;
		// we have a new player so we should need to respawn
		PlayersManager.useNewPlayerOnStart = true;
	}

	bool CompareArrays(int[] a, int[] b){
		if(a[0] == b[0] && a[1] == b[1])
			return true;
		
		return false;
	}
	
	int CheckAvailableInList(List<int[]> lst, int[] whichCharacter){
		// linear search through a list
		for(int i=0;i<lst.Count;i++){
			if( lst[i][0] == whichCharacter[0] && lst[i][1] == whichCharacter[1]){
				return i;
			}
		}
		return -1;
	}
	
	string GetCharacterDebug(int[] charaInt){
		return ""+charaInt[0]+":"+charaInt[1];
	}
	
	// we reference our local lastcharacter list stored as single int array so new ones removed arent in contention
	int[] addedCharacter;
	int addedPlayerPosition;
	int insertCount;
	List<int[]> localLastCharacters;
	List<int> placementOrder;
	int[] cCharacter;
	int lastFound;
	List<int[]> availableAvatarsListCopy;
	int matchFound;
	
	int[] NewIntCharacter(int[] cha){
		return new int[]{cha[0],cha[1]};
	}
	
	/// <summary>
	/// Each player keeps their last character if it is still available, otherwise takes a random
	/// free one; no character is given twice.
	/// </summary>
	public bool ParsePlaceCrew(){
		// create new placement order for the players.
		placementOrder = new List<int>{ 0,1,2,3,4,5,6,7};
		newLineup = new List<int[]>{ new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[2]};
		
		localLastCharacters = new List<int[]>();
		insertCount = 1;
		
		CopyAvailableList();
		
		// copy stored character int to local list:
		for(int i=0;i<Control.PLAYERS;i++){
			character = PlayersManager.Instance.GetMyLastCharacter(i);
			localLastCharacters.Add( NewIntCharacter(character));
		}
		
		// if we placed a character from the selection menu
		if(characterPlaced){
			// The pick replaces that player's stored character. Moving them to the front lets them
			// claim it before another player's last character can.
			localLastCharacters[addedPlayerPosition] = addedCharacter;
			// adjust placement order so the new character is placed first
			placementOrder.Remove(addedPlayerPosition);
			placementOrder.Insert(0, addedPlayerPosition);
			// tells speech bubbles and annoucement class that there has been a change in character
			EnvironmentManager.Instance.newPlayer[0] = addedCharacter[0];
			EnvironmentManager.Instance.newPlayer[1] = addedCharacter[1];
			CreatePlayers.Instance.AnnounceSelectedCharcter(addedPlayerPosition);
		}
		// Reset so a later call without a new pick only keeps last characters.
		characterPlaced = false;
		addedCharacter = new int[]{-1,-1};
		
		// copy the local last list to the new lineup list
		for(int i=0;i<localLastCharacters.Count;i++){
			int p = placementOrder[i];
			
			// Both ints must match; removing the match stops a second player taking it.
			matchFound = CheckAvailableInList(availableAvatarsListCopy, localLastCharacters[p]);
			
			if(matchFound != -1){
				cCharacter = availableAvatarsListCopy[matchFound];
				// copy the found character to newlineup
				newLineup[p] = NewIntCharacter(cCharacter);
				availableAvatarsListCopy.RemoveAt(matchFound);
			}else{
				AddRandomAvailable(p);
			}
		}
		
		// store the new lineup
		for(int i=0;i<Control.PLAYERS;i++){
			PlayersManager.Instance.SetLastCharacter(newLineup[i], i);
		}
		
		return true;
	}
	
	/// <summary>
	/// The available list must not be empty here, so there must be at least as many avatars as
	/// players.
	/// </summary>
	void AddRandomAvailable(int pos){
		matchFound = Random.Range(0,availableAvatarsListCopy.Count);
		cCharacter = availableAvatarsListCopy[matchFound];
		newLineup[pos] = NewIntCharacter(cCharacter);
		availableAvatarsListCopy.RemoveAt(matchFound);
	}
	
	void CopyAvailableList(){
		availableAvatarsListCopy = new List<int[]>();
		// Pairs are copied so removing entries leaves AllUserAvatars untouched.
		for(int i=0;i<CharacterClassData.Instance.AllUserAvatars.Count;i++){
			availableAvatarsListCopy.Add( new int[]{ CharacterClassData.Instance.AllUserAvatars[i][0],CharacterClassData.Instance.AllUserAvatars[i][1]});
		}
	}
	
	int[] character;
	int currentSelectedPlayers;

	public void BackToGameFromControl(){
		// condition for starting game from control menu
		// we should respawn the players if:
		// we have a new character
		// we've changed the count
		// there are fewer available characters than player count
		
		if(!blockRespawn){
			// Taken before LimitPlayers because that call may lower Control.PLAYERS, and any
			// change forces a respawn.
			currentSelectedPlayers = Control.PLAYERS;
			PlayersManager.Instance.LimitPlayers();
			
			if(currentSelectedPlayers!= Control.PLAYERS){
				PlayersManager.useNewPlayerOnStart = true;
			}
			
			if(PlayersManager.Instance.CheckForReshuffle()){
				PlayersManager.useNewPlayerOnStart = true;
			}
			

			if(PlayersManager.useNewPlayerOnStart){
				Control.Instance.gameMode.RespawnPlayers();
			}
		}
		
		CreatePlayers.Instance.TellRescan();
		// blockRespawn only skips a single return to the game.
		blockRespawn = false;
	}
}
