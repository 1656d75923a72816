using UnityEngine;

/// <summary>
/// Which player slot is picking a character in the collection (SELECTINGCHARACTER); the crew puts
/// the picked character in that slot. Starting a run ends the picking, back to the first slot.
/// </summary>
public class GameCharacterSelectionManager : MonoBehaviour {

	public static int SELECTINGCHARACTER = 0;

	private static GameCharacterSelectionManager _instance;
	public static GameCharacterSelectionManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(GameCharacterSelectionManager)) as GameCharacterSelectionManager;
			}
			return _instance;
		}
	}

	public void DisableCharacterSelectionMode() {
		SELECTINGCHARACTER = 0;
	}
}
