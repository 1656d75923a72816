using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The speech bubble over one player in the game. Others register callbacks (SendMessage to a
/// target) for a player's jump or landing, which the players report through PlayerAction, and for
/// a tap on the bubble (skip), which its button reports through BubbleClicked.
/// </summary>
public class InGameBubbleManager : MonoBehaviour {

	public enum ActionType {
		skip, land, jump
	};

	class Callback {
		public ActionType type;
		public GameObject target;
		public string methodName;
		public int playerNum;
	}

	public GameObject bubble;
	public Vector3 offset = new Vector3(0, 3f, 0);
	public int currentPlayer = -1;
	public string currentText = string.Empty;
	public bool clickHide = true;

	private List<Callback> callbacks = new List<Callback>();
	private float hideTime = -1;
	private float hideCounter;

	private static InGameBubbleManager _instance;
	public static InGameBubbleManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(InGameBubbleManager)) as InGameBubbleManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Said by a random living player (any player on the start screen) for the given seconds.
	/// </summary>
	public void ShowRandomPlayerText(string text, float seconds) {
		int player = Control.Instance.GetRandomActivePlayer();
		if(player == -1) return;
		ShowPlayerSpecificText(player, text);
		HideAfter(seconds);
	}

	public void ShowPlayerSpecificText(int playerNum, string text) {
		currentPlayer = playerNum;
		currentText = text;
		bubble.SetActive(true);
		bubble.BroadcastMessage("SetText", text, SendMessageOptions.DontRequireReceiver);
		Follow();
	}

	public void HideBubble() {
		ClearTimer();
		currentPlayer = -1;
		currentText = string.Empty;
		bubble.SetActive(false);
	}

	public void HideAfter(float seconds) {
		hideTime = seconds;
		hideCounter = 0;
	}

	public void ClearTimer() {
		hideTime = -1;
	}

	public void SetClickHide(bool hide) {
		clickHide = hide;
	}

	public void SetCallBack(ActionType type, GameObject target, string methodName) {
		SetCallBack(type, target, methodName, -1);
	}

	/// <summary>
	/// playerNum -1 answers to any player.
	/// </summary>
	public void SetCallBack(ActionType type, GameObject target, string methodName, int playerNum) {
		callbacks.Add(new Callback { type = type, target = target, methodName = methodName, playerNum = playerNum });
	}

	public void ClearCallback() {
		callbacks.Clear();
	}

	public void PlayerAction(ActionType type, int playerNum) {
		foreach(Callback c in callbacks.ToArray())
			if(c.type == type && (c.playerNum == -1 || c.playerNum == playerNum) && c.target != null)
				c.target.SendMessage(c.methodName, SendMessageOptions.DontRequireReceiver);
	}

	public void BubbleClicked() {
		PlayerAction(ActionType.skip, currentPlayer);
		if(clickHide) HideBubble();
	}

	void Follow() {
		if(currentPlayer < CreatePlayers.Instance.playersList.Count && CreatePlayers.Instance.playersList[currentPlayer] != null)
			bubble.transform.position = CreatePlayers.Instance.playersList[currentPlayer].transform.position + offset;
	}

	void LateUpdate() {
		if(currentPlayer < 0) return;
		Follow();
		if(hideTime < 0) return;
		hideCounter += Time.unscaledDeltaTime;
		if(hideCounter >= hideTime) HideBubble();
	}
}
