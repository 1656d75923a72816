using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Progression's part of the game scene: the mission and XP tabs, the mission rows, the level-up
	/// sequence after a run, the groups the jumping onboarding hides, and the wave unlock signs.
	/// </summary>
	public static partial class GameScenes
	{
		static partial void BuildProgressionContent()
		{
			// The mission and XP tabs: the mission rows sit in the mission tab, the XP levels in the XP tab.
			GUIMission_XP_Menu menu = GUIMission_XP_Menu.Instance;
			GameObject missionTab = Child(menu, "missionPanel");
			MissionManager.Instance.layoutHolder.transform.SetParent(missionTab.transform, false);
			XPElementSpawner.Instance.transform.SetParent(Child(menu, "xpPanel").transform, false);
			// Each row's content (panelRoot) is what the level-up sequence lifts out to show a completed mission.
			foreach (MissionBase.MissionPanel row in MissionManager.Instance.layoutHolder.GetComponentsInChildren<MissionBase.MissionPanel>(true))
			{
				row.panelRoot = Add("panelRoot", row.transform).transform;
				foreach (string field in new[] { "missionText", "progressText", "xpText" }) Child(row, field, typeof(TextMeshProUGUI)).transform.SetParent(row.panelRoot, false);
				foreach (string field in new[] { "gauge", "completePanel", "lockedPanel", "timerPanel" }) Child(row, field).transform.SetParent(row.panelRoot, false);
				Child(row, "gaugeBar").transform.SetParent(row.gauge.transform, false);
				Child(row, "timerCounter", typeof(TextMeshProUGUI)).transform.SetParent(row.timerPanel.transform, false);
				row.skipButton.transform.SetParent(row.panelRoot, false);
				Child(row.skipButton, "videoAdButton", typeof(UnityEngine.UI.Button));
				Child(row.skipButton, "skipCoins", typeof(TextMeshProUGUI));
				Child(row.skipButton, "videoAdIcon");
			}

			// The level-up sequence: its panel types one line per XP source (the type animation tells
			// AniDone when a line is done), fills the gauge, then shows the level-up panel or the navigation bar.
			GUILevelUpSequence seq = GUILevelUpSequence.Instance;
			Transform panel = Child(seq, "levelUpPanel").transform;
			GameObject type = Child(seq, "typeAni");
			type.transform.SetParent(panel, false);
			Child(seq, "tm", typeof(TextMeshProUGUI)).transform.SetParent(type.transform, false);
			AniDoneWhenPlayed(type);
			AniDoneWhenPlayed(Child(seq, "missionAttachAni"));
			seq.missionAttachAni.transform.SetParent(panel, false);
			foreach (string field in new[] { "numbers", "typeCurrent", "typeNext" }) Child(seq, field, typeof(TextMeshProUGUI)).transform.SetParent(panel, false);
			Child(seq, "gaugeBar", typeof(RectTransform)).transform.SetParent(panel, false);
			Child(seq, "levelUpArrow").transform.SetParent(panel, false);
			Child(seq, "skipButton").transform.SetParent(panel, false);
			Child(seq, "xpUpPanel");
			Child(seq, "bottomNavBar", typeof(DOTweenAnimation));

			// What the jumping onboarding hides: the always-shown buttons and the start screen's group.
			if (GameObject.Find("Permanent") == null) Add("Permanent", GameObject.Find("Canvas").transform);
			GUIGame.Instance.startScreenGroup.name = "STARTSCREEN_GROUP";

			// Wave unlocks: the unlock status beside the wave announce, and the sign on a newly unlocked wave.
			if (Object.FindObjectOfType<AnnounceUnlock>() == null) Add("AnnounceUnlock", Object.FindObjectOfType<GuiWaveAnnounce>().transform, typeof(TextMeshProUGUI), typeof(AnnounceUnlock));
			GameObject sign = Add("newHighlight", prefabs, typeof(GUIInGameNewUnlock));
			Child(sign.Get<GUIInGameNewUnlock>(), "go");
			PoolHelper.Instance.newHighlight = sign.transform;
		}

		/// <summary>The missions, the XP level, what a player says (the onboarding talks through the players), and while they show: the level-up sequence, the wave announce, the new-obstacle sign.</summary>
		static IEnumerable<string> ProgressionState()
		{
			if (MissionManager.Instance == null || MissionManager.Instance.missionList == null) yield break;
			yield return "missions: " + string.Join("; ", MissionManager.Instance.missionList.Select(m => m.panel.missionText.text + (m.panel.progressText.text.Length > 0 ? " " + m.panel.progressText.text : "") + (m.isComplete ? " done" : "")));
			yield return "xp level: " + (int)XPLevelManager.XPLevel + "   xp: " + (int)XPLevelManager.XPPoints + "/" + XPLevelManager.Instance.GetLevelReq(XPLevelManager.XPLevel);
			InGameBubbleManager bubble = InGameBubbleManager.Instance;
			if (bubble != null && bubble.currentPlayer >= 0) yield return "player " + bubble.currentPlayer + " says: " + bubble.currentText;
			TutorialCoinController coins = Object.FindObjectOfType<TutorialCoinController>();
			if (coins != null && TutorialManager.onBoardingBlock) yield return "coins over the players: " + coins.coinsHit + " of 2 caught";
			// After a run: the typed line or the completed mission, the gauge, the level-up panel.
			GUILevelUpSequence seq = GUILevelUpSequence.Instance;
			if (seq != null && seq.levelUpPanel.activeInHierarchy)
				yield return "after the run: " + (seq.typeAni.activeSelf && seq.tm.text.Length > 0 ? System.Text.RegularExpressions.Regex.Replace(seq.tm.text, "<[^>]*>", "") + "   " : "")
					+ (seq.missionAttachAni.activeSelf ? "mission done: " + seq.missionAttachAni.GetComponentInChildren<TextMeshProUGUI>().text + "   " : "")
					+ "xp " + seq.numbers.text + "   level " + seq.typeCurrent.text + (seq.levelUpArrow.activeSelf ? " (levelled up)" : "");
			if (seq != null && seq.xpUpPanel.activeInHierarchy) yield return "level up to " + (int)XPLevelManager.XPLevel + ": close with press GUILevelUpSequence HideXPUpPanel";
			GuiWaveAnnounce announce = Object.FindObjectOfType<GuiWaveAnnounce>();
			if (announce != null && announce.announce.activeInHierarchy) yield return "wave " + announce.waveText.text + " announced: " + announce.GetComponentInChildren<AnnounceUnlock>().GetComponent<TextMeshProUGUI>().text;
			foreach (GUIInGameNewUnlock sign in Object.FindObjectsOfType<GUIInGameNewUnlock>())
				if (sign.go.activeInHierarchy) yield return "new obstacle sign on the wave " + (CreatePlayers.Instance.transform.position.x - sign.transform.position.x).ToString("0") + " units away";
		}

		/// <summary>An animation whose end calls GUILevelUpSequence.AniDone, as the scene's inspector wires it.</summary>
		static void AniDoneWhenPlayed(GameObject go)
		{
			DOTweenAnimation ani = go.AddComponent<DOTweenAnimation>();
			ani.animationType = DOTweenAnimation.AnimationType.Scale;
			ani.endValueV3 = Vector3.one;
			ani.duration = 0.5f;
			ani.autoPlay = false;
			ani.isIndependentUpdate = true;
			ani.onComplete.AddListener(GUILevelUpSequence.Instance.AniDone);
		}
	}
}
