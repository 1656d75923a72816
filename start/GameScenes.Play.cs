using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The run's scene part: the environments' own scripts, the chicken letters and the letters panel, a passenger
	/// on top of each wall, the basketball hoop, and the swipe scene (its phone controller and its beat).
	/// </summary>
	public static partial class GameScenes
	{
		static partial void BuildPlayContent(Transform control)
		{
			EnvironmentManager em = UnityEngine.Object.FindObjectOfType<EnvironmentManager>();
			GameObject Enviro(EnvironmentManager.Type t) => em.enviroGeometry[(int)t];
			Enviro(EnvironmentManager.Type.moon).AddComponent<NewUpdateTimer>();
			Child(Enviro(EnvironmentManager.Type.moon).AddComponent<EnviroMoon>(), "particles", typeof(ParticleSystem));
			Enviro(EnvironmentManager.Type.nightly).AddComponent<EnviroNightly>().ambient = new Color(0.2f, 0.2f, 0.35f, 1);
			Enviro(EnvironmentManager.Type.xmas).AddComponent<EnviroXmas>();
			Enviro(EnvironmentManager.Type.newyears).AddComponent<EnviroNewYears>();
			EnviroDropzone drop = Enviro(EnvironmentManager.Type.dropzone).AddComponent<EnviroDropzone>();
			drop.ambient = new Color(0.45f, 0.4f, 0.35f, 1);
			drop.airplane = Add("airplane", drop.transform).transform;
			drop.airplane.position = new Vector3(-150, 40, 0);
			drop.dropArea = new[] { Add("drop area from", drop.transform).transform, Add("drop area to", drop.transform).transform };
			drop.dropArea[0].position = new Vector3(-60, 0, -6);
			drop.dropArea[1].position = new Vector3(-10, 0, 6);

			// The letters of CHICKEN: one prop that shows one of its seven letters each spawn; the panel shows those caught.
			PoolHelper ph = PoolHelper.Instance;
			GameObject letters = Add("prop chicken letters", prefabs, typeof(Rigidbody), typeof(BoxCollider));
			letters.Get<BoxCollider>().isTrigger = true;
			letters.Get<BoxCollider>().size = new Vector3(1, 2, 1);
			ChickenCharactersProp chicken = letters.AddComponent<ChickenCharactersProp>();
			GUI_CHICKENPOWER panel = UnityEngine.Object.FindObjectOfType<GUI_CHICKENPOWER>();
			chicken.characters = new GameObject[7];
			panel.chickenchararcters = new GameObject[7];
			for (int i = 0; i < 7; i++)
			{
				string letter = ((PoolHelper.Prop)((int)PoolHelper.Prop.chicken_c + i)).ToString();
				chicken.characters[i] = Add(letter, letters.transform);
				panel.chickenchararcters[i] = Add(letter, panel.transform);
			}
			ph.propsGameObjects[(int)PoolHelper.Prop.chicken_c] = letters;

			// A passenger rides on each wall, beside the prop on top: the people the snatch mode counts.
			GameObject passenger = Add("prop people", prefabs, typeof(Rigidbody), typeof(BoxCollider));
			passenger.Get<BoxCollider>().isTrigger = true;
			passenger.Get<BoxCollider>().size = new Vector3(1, 2, 12);
			Add("dudeInner", passenger.transform, typeof(RandomAvatarViz));
			passenger.AddComponent<People>().myPropType = PoolHelper.Prop.people;
			ph.propsGameObjects[(int)PoolHelper.Prop.people] = passenger;
			ph.blood = Add("blood", prefabs, typeof(MeshRenderer));
			foreach (GameObject wave in control.GetComponentInChildren<Spawner>(true).obstacles)
			{
				Transform top = wave.transform.Find("prop slot");
				Transform seat = Add("passenger slot", wave.transform).transform;
				seat.localPosition = top.localPosition + new Vector3(1, 0, 0);
				UnityEngine.Object.Instantiate(passenger, seat).name = "passenger";
			}

			// The cup display (the cup modes and basketball) shows its scores like the team display; the incident panel waits hidden.
			ScoreTexts(ScoreDisplayManager.Instance.displays[(int)ScoreDisplayManager.ScoreModes.cup], GameRoundsManager.PLAYERSCORE.Length);
			UnityEngine.Object.FindObjectOfType<GUIIncidentPanel>().incidentPanel.SetActive(false);

			// The hoop of the basketball mode: a trigger across the players' row at the height of a jump.
			HoopGame hoop = UnityEngine.Object.FindObjectOfType<HoopGame>();
			BoxCollider ring = hoop.gameObject.AddComponent<BoxCollider>();
			ring.isTrigger = true;
			ring.center = new Vector3(0, 2.5f, 0);
			ring.size = new Vector3(1, 1, 12);
			Child(hoop, "hoop").SetActive(false);

			// The swipe scene: its players' controls, the phone's swipe controller and the scene's beat on the step sequencer.
			Enviro(EnvironmentManager.Type.swipeScene).AddComponent<SwipeSceneControls>();
			Add("PhoneControllerSwipe", Enviro(EnvironmentManager.Type.swipeScene).transform, typeof(PhoneControllerSwipe));
			Add("beat", Enviro(EnvironmentManager.Type.swipeScene).transform, typeof(_g_Entity)).Get<_g_Entity>().myPitch = 0.8f;
		}

		/// <summary>What a person sees of the run: the mode's scores and end panel, the weather, the power-up, the letters, an incident, the sounds.</summary>
		static IEnumerable<string> PlayState()
		{
			GameMode mode = Control.Instance.gameMode;
			GuiMultiplayerEndMessages end = GuiMultiplayerEndMessages.Instance;
			ScoreDisplayManager sd = ScoreDisplayManager.Instance;
			GUI_cupScores shown = sd.currentMode == ScoreDisplayManager.ScoreModes.none ? null : sd.displays[(int)sd.currentMode].GetComponent<GUI_cupScores>();
			if (mode != null && GameRoundsManager.scoreMode != GameRoundsManager.ScoreType.highscoreRun)
				yield return "scores: " + (shown == null || !shown.isActiveAndEnabled ? "(no display)" : (mode.teamMode ? "teams " : "players ") + string.Join(mode.teamMode ? " - " : " ", shown.scores.Where(t => t.gameObject.activeSelf).Select(t => t.text)))
					+ " (" + mode.scoreTarget + " wins)   round: " + GameRoundsManager.roundEndStatus + (end.panel.activeSelf ? "   " + end.title.text + " " + end.description.text + " " + end.countdown.text : "");
			yield return "weather: " + EnvironmentManager.Instance.currentEnvironment + "   power-up: " + PowerupManager.CURRENTPOWERUP
				+ "   chicken letters: " + CHICKENManager.Instance.collectedCharacters.Sum() + "/7" + (CHICKENManager.CHICKENPOWER ? " (chicken power!)" : "");
			if (GUIIncidentPanel.Instance.incidentPanel.activeSelf) yield return "incident: " + GUIIncidentPanel.Instance.title.text + " " + GUIIncidentPanel.Instance.subline.text;
			yield return "sounds played: " + SoundManager.Instance.soundsPlayed + (SoundManager.Instance.soundsPlayed > 0 ? ", the last " + SoundManager.Instance.lastPlayed + " at pitch " + SoundManager.Instance.lastPitch : "");
		}
	}
}
