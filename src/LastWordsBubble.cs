using UnityEngine;

/// <summary>
/// The speech bubble over the player who died last (Control.lastPlayer): the plea for a continue,
/// the thanks for one, and the last words. A life says its last words once; StartGame (a run or a
/// continue) starts a new life. The bubble hides after showTime real seconds.
/// </summary>
public class LastWordsBubble : MonoBehaviour {

	public enum Reason {
		death, continuePlea, continueDeath, continueThank
	};

	public GameObject bubble;
	public Vector3 offset = new Vector3(0, 3f, 0);
	public float showTime = 2.5f;
	public string lastWords = string.Empty;

	private bool finalWordsSaid = false;
	private float hideCounter = -1;

	private static LastWordsBubble _instance;
	public static LastWordsBubble Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(LastWordsBubble)) as LastWordsBubble;
			}
			return _instance;
		}
	}

	public void StartGame() {
		finalWordsSaid = false;
	}

	/// <summary>
	/// Modes that announce a winner switch the death words off (GameMode.showLastWordsBubble).
	/// </summary>
	public void ShowLastWords(Reason reason) {
		if(reason == Reason.death || reason == Reason.continueDeath) {
			if(finalWordsSaid || (reason == Reason.death && !GameMode.showLastWordsBubble)) return;
			finalWordsSaid = true;
		}
		if(Control.Instance.lastPlayer == null) return;
		lastWords = TranslationManager.GetRandomUITranslation("lastWords_" + reason);
		bubble.transform.position = Control.Instance.lastPlayer.transform.position + offset;
		bubble.SetActive(true);
		bubble.BroadcastMessage("SetText", lastWords, SendMessageOptions.DontRequireReceiver);
		hideCounter = 0;
	}

	void Update() {
		if(hideCounter < 0) return;
		hideCounter += Time.unscaledDeltaTime;
		if(hideCounter >= showTime) {
			hideCounter = -1;
			bubble.SetActive(false);
		}
	}
}
