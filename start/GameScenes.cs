using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The builders of the game's two scenes, in place of Unity's scene files: the game's real components on
	/// GameObjects, with blank placeholders for the art.
	/// </summary>
	public static class GameScenes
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
			GameObject persistence = SceneFill.Make("Persistence", null, typeof(Persistence));
			SceneFill.FillAll(persistence, kept.transform);
		}

		/// <summary>The game scene.</summary>
		static void BuildGame()
		{
			GameObject refs = SceneFill.Make("(inspector references)");
			GameObject spawnAttach = SceneFill.Make("SPAWNATTACH");
		}

		public static IEnumerable<string> State()
		{
			yield return "persistence: " + (Persistence.Instance != null ? "alive" : "missing");
		}
	}
}
