using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The builders of the game's two scenes, in place of Unity's scene files: the game's real components on
	/// GameObjects, with blank placeholders for the art.
	/// </summary>
	public static partial class GameScenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("Progress", BuildProgress);
			EngineHost.RegisterScene("FIREPUNCHD", BuildGame);
		}

		/// <summary>The boot scene: the object that survives scene loads, loads the saved game and then the game scene.</summary>
		static void BuildProgress()
		{
			GameObject kept = SceneFill.Make("(kept inspector references)");
			Object.DontDestroyOnLoad(kept);
			GameObject persistence = SceneFill.Make("Persistence", null, typeof(Persistence), typeof(GameRoundsManager));
			SceneFill.FillAll(persistence, kept.transform);
			SceneFill.Make("SupersonicAds", null, typeof(SupersonicAds));
		}

		/// <summary>What a person at the screen would see: the screen, the run, the money, and the next wave's distance.</summary>
		public static IEnumerable<string> State()
		{
			if (Persistence.Instance == null) yield return "persistence: missing";
			Control c = Control.Instance;
			if (c == null) { yield return "control: not in the scene"; yield break; }
			ScenesManager sm = ScenesManager.Instance;
			GuiOverlayWindowManager ow = GuiOverlayWindowManager.Instance;
			yield return "screen: " + (sm != null ? sm.currentScene.ToString() : "-") + (TransitionManager.Instance != null && TransitionManager.Instance.IsTransitioning() ? " (transition)" : "")
				+ "   overlay: " + (ow != null && ow.panelActive && ow.window.activeSelf ? ow.currentPanel.ToString() : "none");
			yield return "mode: " + c.mode + "   game mode: " + GameRoundsManager.scoreMode + "   players: " + Control.PLAYERS
				+ "   alive: " + (c.mode == Control.State.startscreen ? CreatePlayers.Instance.playersList.Count : c.currentPlayers);
			yield return "wave: " + Control.wave + "   speed: " + Control.WAVESPEED.x.ToString("0.#") + "   time scale: " + Time.timeScale
				+ (c.isWaitingContinue && c.mode == Control.State.gameplay ? "   continue offered (no video ad to watch: it runs out in about 200 frames)" : "");
			yield return "coins: " + (int)CoinBank.COINS + "   tickets: " + (int)CoinBank.COINCHINKOTICKETS + "   run coins: " + StatisticsManager.perRunCoinsCollected
				+ "   high score: " + StatisticsManager.statsObject.highestWaveScore + "   games: " + StatisticsManager.statsObject.totalGamesStarted;
			int jump = JumpIn(out float distance, out float speed);
			if (jump >= 0 && c.mode == Control.State.gameplay) yield return "next wall: " + distance.ToString("0.#") + " units away, at " + speed.ToString("0.#") + "/s: jump in about " + jump + " frames";
			foreach (PlayerIdentifier p in CreatePlayers.Instance.playersList)
			{
				if (p == null) continue;
				Vector3 sp = sm.GameCamera.GetComponent<Camera>().WorldToScreenPoint(p.transform.position);
				yield return "player " + p.myPlayerNum + ": " + (p.myPlayerController.dead ? "dead" : p.myPlayerController.grounded ? "standing" : "jumping") + "   tap " + (int)sp.x + " " + (int)sp.y;
			}
			foreach (string s in CollectionState(sm.currentScene)) yield return s;
			foreach (string s in ScreenState(sm)) yield return s;
			foreach (string s in PachinkoState(sm.currentScene)) yield return s;
			foreach (string s in ProgressionState()) yield return s;
			foreach (string s in PlayState()) yield return s;
			foreach (string s in ServiceState()) yield return s;
			if (Debug.errors.Count > 0) yield return "errors logged: " + Debug.errors.Count;
		}

		/// <summary>
		/// Frames until the key that has the players at the top of their hop (0.3 s after it) as the middle
		/// of the next wall passes them; -1 when no wall is coming.
		/// </summary>
		public static int JumpIn() => JumpIn(out _, out _);
		static int JumpIn(out float distance, out float speed)
		{
			distance = speed = 0;
			WaveMovement next = NextWave();
			if (next == null) return -1;
			distance = CreatePlayers.Instance.transform.position.x - next.transform.position.x;
			speed = Mathf.Max(1, next.overrideMovement ? next.overrideSpeed.x : next.mySpawnMode == Spawner.SpawnMode.regular || next.mySpawnMode == Spawner.SpawnMode.slowMix ? Control.WAVESPEED.x : Control.baseSpeed.x);
			return Mathf.Max(0, (int)((distance / speed - 0.3f) * 60));
		}

		/// <summary>The closest wave with a wall (a collider that is no prop) still in front of the players.</summary>
		static WaveMovement NextWave()
		{
			WaveMovement best = null;
			float x = CreatePlayers.Instance.transform.position.x;
			foreach (WaveMovement w in Object.FindObjectsOfType<WaveMovement>())
				if (w.moving && System.Array.Exists(w.GetComponentsInChildren<Collider>(), k => k.GetComponentInParent<ObjectsClass>() == null) && w.transform.position.x < x && (best == null || w.transform.position.x > best.transform.position.x)) best = w;
			return best;
		}
	}
}
