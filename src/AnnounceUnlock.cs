/*
 * Copies Control's unlock status text into a UI label when wave announcements are on and the
 * static score mode is highscoreRun or cupSingle. With announcements off it blanks the label, a
 * basketball mode on Control also blanks it, and other modes keep the previous text.
 */
using UnityEngine;

public class AnnounceUnlock : MonoBehaviour {

	TMPro.TextMeshProUGUI tm;
private string lastText;

	void Awake () {

		tm=GetComponent<TMPro.TextMeshProUGUI>();
		tm.text=string.Empty;

	}

	public void UpdateAnnounce() {

		if(Control.Instance!=null) {
			if(Control.Instance.waveAnnounce!=true) {
				tm.text=string.Empty;
				return;
			}

			if(Control.Instance.scoreMode==GameRoundsManager.ScoreType.basketball) {
				tm.text=string.Empty;
			}
			if(GameRoundsManager.scoreMode==GameRoundsManager.ScoreType.highscoreRun || 
			   GameRoundsManager.scoreMode==GameRoundsManager.ScoreType.cupSingle
			   ) {
				tm.text=Control.Instance.unlockStatusText;
			}
		}
		
	}

	public void Clear() {
		tm.text=string.Empty;
	}
}
