/*
 * Keeps one-time overlay hint flags in PlayerPrefsX and decides when to show those hints. Each
 * flag property reads its key with a default of false and writes only when the value changes.
 * ScoreShareCheck either opens the score-share panel and defers Control's PhotoTaken to the
 * panel's close, or calls PhotoTaken at once; the other methods show or hide the card collection
 * hints and the first-duplicate window.
 */
using UnityEngine;

public class OverlayOptionsManager {

	public const string hint4PlayersUnlockedPrefsKey = "overlayHint.4playersUnlocked";
	public const string hint8PlayersUnlockedPrefsKey = "overlayHint.8playersUnlocked";
	public const string firstCharacterUnlockedPrefsKey = "overlayHint.cardsetOverlayShown";
	public const string firstDuplicateUnlockedPrefsKey = "overlayHint.firstDuplicateUnlocked";
	public const string scoreShareExplainPrefsKey = "overlayHint.scoreShareExplain";
	public const string powerupCherryExplainPrefsKey = "overlayHint.powerupCherryExplain";

	public static bool powerupCherryExplain {
		get {
			return PlayerPrefsX.GetBool(powerupCherryExplainPrefsKey, false);
		}

		set {
			if (value != powerupCherryExplain) {
				PlayerPrefsX.SetBool(powerupCherryExplainPrefsKey, value);
			}
		}
	}

	public static bool scoreShareExplain {
		get {
			return PlayerPrefsX.GetBool(scoreShareExplainPrefsKey, false);
		}
		
		set {
			if (value != scoreShareExplain) {
				PlayerPrefsX.SetBool(scoreShareExplainPrefsKey, value);
			}
		}
	}

	/// <summary>
	/// Stored under firstCharacterUnlockedPrefsKey; HideCollectionHint and HideRevealHint both set
	/// it.
	/// </summary>
	public static bool cardsetOverlayShown {
		get {
			return PlayerPrefsX.GetBool(firstCharacterUnlockedPrefsKey, false);
		}
		
		set {
			if (value != cardsetOverlayShown) {
				PlayerPrefsX.SetBool(firstCharacterUnlockedPrefsKey, value);
			}
		}
	}

	public static bool firstDuplicateUnlocked {
		get {
			return PlayerPrefsX.GetBool(firstDuplicateUnlockedPrefsKey, false);
		}

		set {
			if (value != firstDuplicateUnlocked) {
				PlayerPrefsX.SetBool(firstDuplicateUnlockedPrefsKey, value);
			}
		}
	}

	public static bool hint4PlayersUnlocked {
		get {
			return PlayerPrefsX.GetBool(hint4PlayersUnlockedPrefsKey, false);
		}
		
		set {
			if (value != hint4PlayersUnlocked) {
				PlayerPrefsX.SetBool(hint4PlayersUnlockedPrefsKey, value);
			}
		}
	}
	
	public static bool hint8PlayersUnlocked {
		get {
			return PlayerPrefsX.GetBool(hint8PlayersUnlockedPrefsKey, false);
		}
		
		set {
			if (value != hint8PlayersUnlocked) {
				PlayerPrefsX.SetBool(hint8PlayersUnlockedPrefsKey, value);
			}
		}
	}

	public static void ScoreShareCheck() {
		// The panel is offered only once, after at least one present, on a new high score, on
		// touch devices, without jump pads and with sharing allowed.
		if (PresentManager.presentsReceived > 0 && !scoreShareExplain
		    && Control.Instance.newHiScore && !Persistence.JUMPPADS && Control.TOUCHDEVICE && !Persistence.NoSharing) {

			// The flag is set only when ShowPanel succeeds, so a refused attempt is retried on a
			// later high score.
			if (GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.scoreShare, 2.6f)) {
				scoreShareExplain = true;


				GUIGame.Instance.PhotoShareExplain();

				GuiOverlayWindowManager.Instance.ShowPanel (GuiOverlayWindowManager.Panel.scoreShare, 2.6f);
				// Control's PhotoTaken runs when the panel closes. Without the panel, the else
				// branches call it straight away so the flow continues.
				GuiOverlayWindowManager.Instance.SetCloseCallback (Control.Instance.gameObject, "PhotoTaken");

			} else {
				Control.Instance.gameMode.PhotoTaken();
			}
		} else {
			Control.Instance.gameMode.PhotoTaken();
		}
	}

	public static void HideCollectionHint() {
		cardsetOverlayShown = true;
		GuiCardCollection.Instance.detailHint.SetActive(false);
	}

	public static void HideRevealHint() {

		cardsetOverlayShown = true;
	}

	public static void OpenCollection () {
		if (SystemOrientation.REALDEVICE != SystemOrientation.RealDevice.mobilePhone) {
			return;
		}

		// The hint starts from the second session on; totalSessions of 1 returns here.
		if (StatisticsManager.statsObject.totalSessions < 2) {
			return;
		}

		if (!cardsetOverlayShown) {
			// Turning the hint off before turning it on makes it enable again even if it is
			// already active.
			GuiCardCollection.Instance.detailHint.SetActive(false);
			GuiCardCollection.Instance.detailHint.SetActive(true);
		}

	}

	public static void CharacterUnlocked() {

		if (Persistence.JUMPPADS) {
			return;
		}

		if (ScenesManager.Instance.currentScene == ScenesManager.GScenes.game) {
			return;
		}

		if (GuiOverlayWindowManager.Instance.panelActive) {
			return;
		}

		// lastCard[0] picks the class and lastCard[1] the character whose count is checked; a
		// count above 1 means the card was a duplicate.
		CharacterClassDataSet currentSet = CharacterClassData.characterClasses[CharacterBank.Instance.lastCard[0]];

		// The flag is set only if the generic panel actually shows, so a refused window is tried
		// again on the next unlock.
		if (!firstDuplicateUnlocked && currentSet.currentAvailability[CharacterBank.Instance.lastCard[1]] > 1) {
			string title = "modalWindow_firstDuplicate_title";
			string message = "modalWindow_firstDuplicate_msg";
		
			if (GuiOverlayWindowManager.Instance.ShowGenericPanel(2.0f, title, message)) {
				firstDuplicateUnlocked = true;
			}
		}
	}

	public static void PlayerNumberChange() {
	}

}
