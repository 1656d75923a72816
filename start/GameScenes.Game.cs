/*
 * Builds the whole game scene from code. BuildGame makes the two static roots first, then creates
 * the managers, pools, GUI, screens, world and Control in a fixed order. Along the way it fills
 * each component's fields with new child objects, arrays and prefab templates, and then lets each
 * area's partial builder add its own content. After that, SceneFill fills every remaining
 * component: active ones one by one, and the inactive prefab root in one pass. Wave and CoinWave
 * copy prop templates through PoolHelper.Instance, so they depend on BuildPools having run first.
 */
using System;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The game scene "FIREPUNCHD". Creation order is Awake order: the managers that others reach in
	/// their Awake come first, ScenesManager before Control (Control.Awake readies the screens).
	/// </summary>
	public static partial class GameScenes
	{
		/// <summary>
		/// refs is the root of the inspector-reference objects, placed far below the scene. prefabs
		/// is an inactive root holding the templates, so their scripts don't run and their
		/// colliders stay off until a copy is placed under an active parent.
		/// </summary>
		static Transform refs, prefabs;

		/// <summary>
		/// Every object made in this file is created through this call, with the listed components
		/// added.
		/// </summary>
		static GameObject Add(string name, Transform parent, params Type[] components) => SceneFill.Make(name, parent, components);

		/// <summary>A child object of the owner with the given components, put in the owner's field of that name.</summary>
		static GameObject Child(Component owner, string field, params Type[] components)
		{
			GameObject go = Add(field, owner.transform, components);
			// GetField with only a name finds public fields only. A misspelled or non-public field
			// gives null here, and the next line then throws.
			System.Reflection.FieldInfo f = owner.GetType().GetField(field);
			// A GameObject field gets the new object itself. Any other field gets the new object's
			// component of that field's type, so that type must be among the components passed in.
			f.SetValue(owner, f.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(f.FieldType));
			return go;
		}

		/// <summary>
		/// Shorthand that lets a call chain read Add(...).Get&lt;T&gt;().
		/// </summary>
		static T Get<T>(this GameObject go) => go.GetComponent<T>();

		/// <summary>
		/// These are partial methods, so if no other file implements one, the C# compiler removes
		/// both its declaration and its call in BuildGame.
		/// </summary>
		static partial void BuildPlayContent(Transform control);
		static partial void BuildScreenContent();
		static partial void BuildProgressionContent();
		static partial void BuildCollectionContent();
		static partial void BuildPachinkoContent();
		static partial void BuildServiceContent();

		static void BuildGame()
		{
			refs = Add("(inspector references)", null).transform;
			// Anything placed under refs sits at y -1000, well away from the play area near y 0.
			refs.position = new Vector3(0, -1000, 0);
			prefabs = Add("(prefabs)", null).transform;
			// Deactivating the root makes every template under it inactive in the hierarchy. That
			// includes the props copied into wave templates.
			prefabs.gameObject.SetActive(false);

			Add("TranslationManager", null, typeof(TranslationManager));
			Add("!SOUND", null, typeof(SoundManager), typeof(MusicManager), typeof(StepSequencer));
			// This must run before BuildPlay and any Wave or CoinWave call, because those copy
			// templates out of propsGameObjects.
			BuildPools();
			Add("Progression", null, typeof(CoinBank), typeof(CollectionManager), typeof(XPLevelManager));
			BuildMissions();
			Add("Services", null, typeof(AnalyticsManager), typeof(InterstitialsManager), typeof(AdTrialManager), typeof(IAPManager));
			BuildGui();
			BuildScreens();
			BuildWorld();
			// Control comes after the screens and the world, so those already exist when BuildPlay
			// and the area builders reach them.
			GameObject control = Add("Control", null, typeof(Control), typeof(UpdateTimer));
			Add("WaveUnlocks", control.transform, typeof(WaveUnlocks), typeof(UnlockModuleManager));
			BuildPlay(control.transform);
			Add("(scene start)", null, typeof(SceneStart)).GetComponent<SceneStart>().target = control;
			// What each area adds to the scene, in its own file GameScenes.<Area>.cs.
			BuildPlayContent(control.transform);
			BuildScreenContent();
			BuildProgressionContent();
			BuildCollectionContent();
			BuildPachinkoContent();
			BuildServiceContent();

			// FindObjectsOfType returns only active objects, so the templates under the inactive
			// prefabs root are skipped here and filled on the next line. Transforms and anything
			// under refs are also skipped.
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
				if (!(o is Transform) && ((Component)o).transform.root != refs) SceneFill.Fill((Component)o, refs);
			SceneFill.FillAll(prefabs.gameObject, null);
			// Control's Awake uses what other managers set up in their Start: SceneStart switches it on.
			control.SetActive(false);
		}

		/// <summary>The pooled prefabs: players, waves, coins and the effects the play spawns.</summary>
		static void BuildPools()
		{
			GameObject pools = Add("PoolHelper", null, typeof(PoolHelper), typeof(MaterialProvider));
			PoolHelper ph = pools.GetComponent<PoolHelper>();
			// One slot per Prop enum value. The cast of i back to Prop on the next line assumes
			// the values run 0, 1, 2 and so on.
			ph.propsGameObjects = new GameObject[Enum.GetValues(typeof(PoolHelper.Prop)).Length];
			for (int i = 0; i < ph.propsGameObjects.Length; i++) ph.propsGameObjects[i] = Prop("prop " + (PoolHelper.Prop)i, (PoolHelper.Prop)i);
			// The normal and tvOS coin waves both hold 4 coins. The single wave holds one coin,
			// centred at z 0.
			ph.coinWave = CoinWave("coinWave", 4).transform;
			ph.coinWaveSingle = CoinWave("coinWaveSingle", 1).transform;
			ph.coinWaveTVOS = CoinWave("coinWaveTVOS", 4).transform;
			ph.bigHopWave = Wave("bigHopWave", 1.5f);
			ph.ghostWave = Add("ghostWave", prefabs, typeof(WaveMovement));
			MaterialProvider mp = pools.GetComponent<MaterialProvider>();
			mp.classIcons = new Sprite[Enum.GetValues(typeof(MaterialProvider.AVATARGROUPS)).Length];
			// A single empty sprite, so the decal array is not empty.
			mp.wallDecals = new Sprite[] { new Sprite() };
			// Four slots that stay null.
			mp.levels = new Sprite[4];
			mp.specialWallDecals = new Sprite[0];
			mp.tutorialCoins = Add("tutorialCoins", prefabs, typeof(TutorialCoinController));
			// Two coins at height 3. With i = 0 and 1, (i - 0.5) * 2.5 gives z = -1.25 and 1.25,
			// which are the two middle player spots used by CoinWave.
			for (int i = 0; i < 2; i++) Add("coin " + i, mp.tutorialCoins.transform).transform.localPosition = new Vector3(0, 3, (i - 0.5f) * 2.5f);
		}

		/// <summary>A prop: the trigger a player hits, on a kinematic body, in a slot of its wave.</summary>
		static GameObject Prop(string name, PoolHelper.Prop type)
		{
			GameObject p = Add(name, prefabs, typeof(Rigidbody), typeof(BoxCollider), typeof(Props));
			// The prop is a trigger 1 wide, 2 tall and 1 deep, so a player passes through it
			// rather than bouncing off.
			p.GetComponent<BoxCollider>().isTrigger = true;
			p.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
			p.GetComponent<Props>().myPropType = type;
			p.GetComponent<Props>().collectOncePerSpawn = true;
			return p;
		}

		/// <summary>A wave: a wall of height h across the players' row, moving along +x; a prop on top, in reach of a jump.</summary>
		static GameObject Wave(string name, float h, PoolHelper.Prop prop = PoolHelper.Prop.statues)
		{
			GameObject w = Add(name, prefabs, typeof(WaveMovement));
			GameObject wall = Add("wall", w.transform, typeof(BoxCollider));
			BoxCollider box = wall.GetComponent<BoxCollider>();
			// Centring the box at h/2 puts its base at local y 0 and its top at h. For h = 1.5 the
			// wall spans 0 to 1.5, is 4 thick along x and is 14 wide along z.
			box.center = new Vector3(0, h / 2, 0);
			box.size = new Vector3(4, h, 14);
			// The despawn helper is an empty child at the wave's own origin.
			w.GetComponent<WaveMovement>().despawnHelper = Add("rear", w.transform).transform;
			Transform slot = Add("prop slot", w.transform).transform;
			// The slot sits 2.5 above the wall's top, so for h = 1.5 it is at y 4.
			slot.localPosition = new Vector3(0, h + 2.5f, 0);
			// This copies the pooled prop template, so BuildPools must already have filled
			// propsGameObjects.
			GameObject onTop = UnityEngine.Object.Instantiate(PropPrefab(prop), slot);
			onTop.name = prop.ToString();
			// The prop on top is widened to 12 along z, so it covers most of the 14-wide wall.
			onTop.GetComponent<BoxCollider>().size = new Vector3(1, 2, 12);
			return w;
		}

		/// <summary>A coin wave: one coin in front of each player's spot.</summary>
		static GameObject CoinWave(string name, int coins)
		{
			GameObject w = Add(name, prefabs, typeof(WaveMovement));
			for (int i = 0; i < coins; i++)
			{
				GameObject slot = Add("slot " + i, w.transform);
				// Coins are 2.5 apart and centred on z 0. With 4 coins, (i - 1.5) * 2.5 gives
				// -3.75, -1.25, 1.25 and 3.75. With 1 coin the offset is 0.
				slot.transform.localPosition = new Vector3(0, 0, (i - (coins - 1) / 2f) * 2.5f);
				UnityEngine.Object.Instantiate(PropPrefab(PoolHelper.Prop.coin), slot.transform).name = "coin";
			}
			return w;
		}

		/// <summary>
		/// This reads the PoolHelper singleton, so it only works once that instance points at the
		/// object made in BuildPools.
		/// </summary>
		static GameObject PropPrefab(PoolHelper.Prop type) => PoolHelper.Instance.propsGameObjects[(int)type];

		static void BuildMissions()
		{
			GameObject mm = Add("MissionManager", null, typeof(MissionManager));
			GameObject layout = Add("layoutHolder", mm.transform);
			mm.GetComponent<MissionManager>().layoutHolder = layout;
			// Four mission rows. Each row is its own panel root and holds a video-ad skip button.
			for (int i = 0; i < 4; i++)
			{
				GameObject row = Add("mission " + i, layout.transform, typeof(MissionBase.MissionPanel));
				MissionBase.MissionPanel panel = row.GetComponent<MissionBase.MissionPanel>();
				panel.panelRoot = row.transform;
				panel.skipButton = Add("skipButton", row.transform, typeof(GUIButtonSkipMissionVideoAd)).GetComponent<GUIButtonSkipMissionVideoAd>();
			}
		}

		/// <summary>The always-present GUI: overlay window, pause, bubbles, messages, teasers.</summary>
		static void BuildGui()
		{
			Transform canvas = Add("Canvas", null, typeof(RectTransform), typeof(Canvas), typeof(ScreenOrientationManager)).transform;
			((RectTransform)canvas).sizeDelta = new Vector2(Screen.width, Screen.height);
			GameObject overlay = Add("GuiOverlayWindowManager", canvas, typeof(GuiOverlayWindowManager));
			var panels = new GameObject[Enum.GetValues(typeof(GuiOverlayWindowManager.Panel)).Length];
			// One child per Panel enum value, stored at that value's index. This lets the next two
			// lines pick the news and seasonal panels by enum.
			for (int i = 0; i < panels.Length; i++) panels[i] = Add("panel " + (GuiOverlayWindowManager.Panel)i, overlay.transform);
			panels[(int)GuiOverlayWindowManager.Panel.news].AddComponent<GUIOverlayWindowNEWS>();
			panels[(int)GuiOverlayWindowManager.Panel.seasonalGiveAway].AddComponent<GUIOverlayWindowSeasonalGiveAway>();
			overlay.GetComponent<GuiOverlayWindowManager>().panels = panels;
			Add("GUIGamePause", canvas, typeof(GUIGamePause));
			GameObject xp = Add("GUIMission_XP_Menu", canvas, typeof(GUIMission_XP_Menu));
			Add("XPElementSpawner", xp.transform, typeof(XPElementSpawner)).Get<XPElementSpawner>().elementPrefab = Add("xp element", prefabs, typeof(ReceiveTextMeshPro), typeof(TMPro.TextMeshProUGUI));
			Add("Colors", canvas, typeof(ColorPalette), typeof(GuiColorProvider), typeof(ClassCardColors));
			Add("GUI_BubbleTipsManager", canvas, typeof(GUI_BubbleTipsManager));
			Add("DirtyOptionsButtonManager", canvas, typeof(DirtyOptionsButtonManager));
			Add("CollectionWaitController", canvas, typeof(CollectionWaitController));
			GameObject scores = Add("ScoreDisplayManager", canvas, typeof(ScoreDisplayManager));
			var displays = new GameObject[3];
			// Three displays named after ScoreModes 0 to 2. Only display 2 gets score texts here,
			// one for each TEAMSCORE slot.
			for (int i = 0; i < 3; i++) displays[i] = Add("display " + (ScoreDisplayManager.ScoreModes)i, scores.transform, typeof(DG.Tweening.DOTweenAnimation));
			ScoreTexts(displays[2], GameRoundsManager.TEAMSCORE.Length);
			scores.GetComponent<ScoreDisplayManager>().displays = displays;
			Add("LastWordsBubble", canvas, typeof(LastWordsBubble));
			Add("InGameBubbleManager", canvas, typeof(InGameBubbleManager));
			Add("GUIMessenger", canvas, typeof(TMPro.TextMeshProUGUI), typeof(UpdateTimer), typeof(GUIMessenger));
			// Child stores the new object in the component's public field of that name, here
			// incidentPanel. The same pattern fills panel, snailSign2 and fader below.
			Child(Add("GUIIncidentPanel", canvas, typeof(GUIIncidentPanel)).Get<GUIIncidentPanel>(), "incidentPanel", typeof(DG.Tweening.DOTweenAnimation));
			Add("GUI_CHICKENPOWER", canvas, typeof(GUI_CHICKENPOWER));
			Add("TeaserContainer", canvas, typeof(TeaserContainer));
			Add("GuiMultiplayerEndMessages", canvas, typeof(GuiMultiplayerEndMessages));
			Child(Add("GuiHighscoreRunEndMessages", canvas, typeof(GuiHighscoreRunEndMessages)).Get<GuiHighscoreRunEndMessages>(), "panel", typeof(DG.Tweening.DOTweenAnimation));
			Add("GUILevelUpSequence", canvas, typeof(GUILevelUpSequence), typeof(NewUpdateTimer));
			Child(Add("SnailSignManager", canvas, typeof(SnailSignManager)).Get<SnailSignManager>(), "snailSign2", typeof(UnityEngine.UI.Image));
			Child(Add("TransitionManager", canvas, typeof(TransitionManager)).Get<TransitionManager>(), "fader", typeof(UnityEngine.UI.Image));
		}

		/// <summary>A score display: its GUI_cupScores with a score text for each slot (player slot or team).</summary>
		static void ScoreTexts(GameObject display, int slots)
		{
			GUI_cupScores d = display.AddComponent<GUI_cupScores>();
			d.scores = new TMPro.TextMeshProUGUI[slots];
			for (int i = 0; i < slots; i++) d.scores[i] = Add("score " + i, display.transform, typeof(TMPro.TextMeshProUGUI)).Get<TMPro.TextMeshProUGUI>();
		}

		/// <summary>The screens ScenesManager switches between: GUIScenes in GScenes order (game is Control's own object).</summary>
		static void BuildScreens()
		{
			// The array length is the numeric value of GScenes.none, so it has a slot for every
			// value below none. Any screen that Screen is never called for stays null.
			var s = new GameObject[(int)ScenesManager.GScenes.none];
			// The local function both names the new object after the enum value and stores it in
			// that value's slot.
			GameObject Screen(ScenesManager.GScenes which, params Type[] types) => s[(int)which] = Add(which.ToString(), null, types);
			Add("PlaceCardSets", Screen(ScenesManager.GScenes.cardCollection, typeof(GuiCardCollection)).transform, typeof(PlaceCardSets));
			Screen(ScenesManager.GScenes.doublesSelection);
			foreach (Type reveal in new[] { typeof(GUISingleRevealScene), typeof(GUIRevealSceneNoDouble), typeof(GUIRevealFullSet) })
			{
				// Maps each reveal component type to its screen. Any type other than the single
				// and full-set kinds falls through to noDoublesReveal.
				var which = reveal == typeof(GUISingleRevealScene) ? ScenesManager.GScenes.singleReveal : reveal == typeof(GUIRevealFullSet) ? ScenesManager.GScenes.fullSetReveal : ScenesManager.GScenes.noDoublesReveal;
				Child(Screen(which, reveal).GetComponent(reveal), "superPowerUp", typeof(SuperPowerMessage));
			}
			GameObject gui = Screen(ScenesManager.GScenes.gameGui, typeof(GUIGame));
			Add("GUIModeMenuManager", gui.transform, typeof(GUIModeMenuManager));
			Add("GuiWaveAnnounce", gui.transform, typeof(GuiWaveAnnounce));
			Add("StartScreenTipManager", gui.transform, typeof(StartScreenTipManager));
			Add("GameModeLogoChange", gui.transform, typeof(GameModeLogoChange));
			GUIGame game = gui.Get<GUIGame>();
			// These fields hold GameObjects, so Child stores the new objects themselves.
			foreach (string group in new[] { "startScreenGroup", "gameGroup", "gameOverGroup" }) Child(game, group);
			Child(game, "continuePanel", typeof(GUIContinueDone));
			Transform rig = Screen(ScenesManager.GScenes.gameCamera).transform;
			// The rig stands at x 22, y 12. The rotation on the next line turns it to face along
			// -x, toward the spawner at x -80, tilted 25 degrees downward.
			rig.position = new Vector3(22, 12, 0);
			rig.eulerAngles = new Vector3(25, -90, 0);
			GameObject camera = Add("GameCamera", rig, typeof(Camera));
			Screen(ScenesManager.GScenes.spawnAttach);
			Child(Screen(ScenesManager.GScenes.pachinko, typeof(GUIPachinko)).Get<GUIPachinko>(), "pachinkoMachine", typeof(PachinkoController));
			// The controller was just placed under the screen by Child, so GetComponentInChildren
			// finds that same one.
			s[(int)ScenesManager.GScenes.pachinko].Get<GUIPachinko>().pachinkoController = s[(int)ScenesManager.GScenes.pachinko].GetComponentInChildren<PachinkoController>();
			// Relies on enum order: every value from pachinkoGui up to, but not including, none
			// gets a plain screen object.
			for (var which = ScenesManager.GScenes.pachinkoGui; which < ScenesManager.GScenes.none; which++) Screen(which);
			GameObject sm = Add("ScenesManager", null, typeof(ScenesManager), typeof(Camera));
			sm.Get<ScenesManager>().GUIScenes = s;
			sm.Get<ScenesManager>().GameCamera = camera;
		}

		/// <summary>Weather, light, shadows, camera effects.</summary>
		static void BuildWorld()
		{
			Add("ShadowManager", null, typeof(ShadowManager));
			Add("Clouds", null, typeof(CloudAnimator));
			Add("CameraFX", null, typeof(CameraGlitchHandler), typeof(_c_Shake));
			GameObject env = Add("EnvironmentManager", null, typeof(EnvironmentManager));
			EnvironmentManager em = env.GetComponent<EnvironmentManager>();
			// The light, skybox and geometry arrays are all indexed by EnvironmentManager.Type,
			// one entry per value.
			int n = Enum.GetValues(typeof(EnvironmentManager.Type)).Length;
			em.enviroLighting = new Light[n];
			em.enviroSkybox = new Material[n];
			em.enviroGeometry = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				em.enviroLighting[i] = Add("light " + (EnvironmentManager.Type)i, env.transform, typeof(Light)).GetComponent<Light>();
				em.enviroSkybox[i] = new Material((Shader)null);
				em.enviroGeometry[i] = Add("enviro " + (EnvironmentManager.Type)i, env.transform, typeof(EnviroSpawner));
			}
			// Only the watery environment gets the extra EnviroWatery script.
			em.enviroGeometry[(int)EnvironmentManager.Type.watery].AddComponent<EnviroWatery>();
			Add("InGameShotCam", null, typeof(InGameShotCam), typeof(Camera));
			Add("FirstLaunchPerformanceChecker", null, typeof(FirstLaunchPerformanceChecker));
		}

		/// <summary>The run: spawner and its waves, players, modes, power-ups, tutorials.</summary>
		static void BuildPlay(Transform control)
		{
			GameObject spawner = Add("Spawner", control, typeof(Spawner));
			// Waves start at x -80. Per the Wave summary, they move along +x from there toward the
			// players.
			spawner.transform.position = new Vector3(-80, 0, 0);
			Spawner sp = spawner.GetComponent<Spawner>();
			// There is one obstacle wave per entry in WaveUnlocks' unlock order. Passing true lets
			// the search include inactive children.
			sp.obstacles = new GameObject[control.GetComponentInChildren<WaveUnlocks>(true).GetNextUnlockOrder().Count];
			// The regular props in turn on top; the monolith on the latest obstacle the spawner also draws at random (below the unlock index).
			PoolHelper.Prop[] props = { PoolHelper.Prop.barricades, PoolHelper.Prop.statues, PoolHelper.Prop.trees, PoolHelper.Prop.donuts, PoolHelper.Prop.presents };
			// With 7 obstacles, index 5 gets the monolith and the others cycle through the list:
			// barricades, statues, trees, donuts, presents, then statues again at index 6. With a
			// single obstacle, Length - 2 is -1, so no wave gets the monolith.
			for (int i = 0; i < sp.obstacles.Length; i++) sp.obstacles[i] = Wave("wave " + i, 1.5f, i == sp.obstacles.Length - 2 ? PoolHelper.Prop.monolith : props[i % props.Length]);
			// The unlock queue starts empty.
			sp.unlockQueue = new System.Collections.Generic.List<int>();
			// The slow-coins spawner's full wave is a 4-coin wave, one coin per player spot.
			Add("SlowCoinsSpawner", spawner.transform, typeof(SlowCoinsSpawner)).GetComponent<SlowCoinsSpawner>().fullCoinWave = CoinWave("fullCoinWave", 4);

			GameObject players = Add("CreatePlayers", null, typeof(CreatePlayers), typeof(CrewManager), typeof(PlayersManager), typeof(TouchRaycastManager));
			players.GetComponent<CreatePlayers>().playerSource = Player();
			Add("GameManagers", null, typeof(PowerupManager), typeof(CHICKENManager), typeof(IncidentManager), typeof(GameCharacterSelectionManager), typeof(HoopGame),
				typeof(NavigationFunctions), typeof(TogglePlayers), typeof(WIFIClientBridge));
			GameObject tm = Add("TutorialManager", null, typeof(TutorialManager));
			Add("Tutorial_Jumping", tm.transform, typeof(Tutorial_Jumping));
			Add("Tutorial_MultipleCharacters", tm.transform, typeof(Tutorial_MultipleCharacters));
			Add("Tutorial_ToAdvancedJumping", tm.transform, typeof(Tutorial_ToAdvancedJumping));
			Add("OnBoarding_Skill", tm.transform, typeof(OnBoarding_Skill));
		}

		/// <summary>The player prefab: tagged "Player", a body, a box and the player's scripts.</summary>
		static GameObject Player()
		{
			GameObject p = Add("Player", prefabs, typeof(Rigidbody), typeof(BoxCollider), typeof(PlayerIdentifier), typeof(PlayerController));
			p.tag = "Player";
			// Gravity is off on the player body, so it does not fall under the physics gravity by
			// itself.
			p.GetComponent<Rigidbody>().useGravity = false;
			return p;
		}
	}
}
