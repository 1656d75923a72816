using UnityEngine;

/// <summary>
/// Who a player object is: its slot, its character {class, character}, its avatar and its
/// controller. Props read it to credit the player that hit them.
/// </summary>
public class PlayerIdentifier : MonoBehaviour {

	public int myPlayerNum;
	public int[] avt = new int[2];
	public RandomPlayerAvatar plc;
	public PlayerController myPlayerController;

	public int propsHit;
	public PoolHelper.Prop lastPropHit;

	/// <summary>
	/// A first spawn takes the slot's character from the lineup the crew just stored; respawns
	/// keep the character they are given.
	/// </summary>
	public void ReceivePlayerNum(int playerNum, int[] spawnAva, CreatePlayers.SpawnMode mode) {
		myPlayerNum = playerNum;
		avt = mode == CreatePlayers.SpawnMode.init ? PlayersManager.Instance.GetMyLastCharacter(playerNum) : new int[] { spawnAva[0], spawnAva[1] };
		myPlayerController = GetComponent<PlayerController>();
		plc = GetComponentInChildren<RandomPlayerAvatar>();
		if(plc != null) plc.SpawnAvatar(avt);
	}

	/// <summary>
	/// Special props (tickets, chicken letters) tell the player that caught them.
	/// </summary>
	public void PropHit(PoolHelper.Prop prop) {
		propsHit++;
		lastPropHit = prop;
	}

	/// <summary>
	/// Called when a selection tween has run out: the tween is removed, and with kill also the old
	/// avatar it moved.
	/// </summary>
	public void RemoveTWEENFrom(GameObject go, bool kill) {
		Destroy(go.GetComponent<DIYSelectionTween>());
		if(kill) Destroy(go);
	}
}
