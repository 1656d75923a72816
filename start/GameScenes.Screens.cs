/*
 * Adds the game scene's HUD, pause, overlay, run-end, options and controller objects and wires the
 * manager fields that need them, then reports those screens as text lines. BuildScreenContent
 * reaches each screen's root through ScenesManager.GUIScenes and the managers through Instance or
 * FindObjectOfType, so all of those must already be in the scene when it runs. ScreenState reads
 * back what the build wired, such as the overlay's generic title and message and the option
 * switches, and names the press command that ends a pause.
 */
using UnityEngine;
using TMPro;

namespace Start
{
	public static partial class GameScenes
	{
		/// <summary>
		/// The screens' buttons and panels: the HUD's pause button, record and home buttons, the pause menu, the
		/// overlay window's frame and generic texts, the options screen with its option buttons, the controller screen.
		/// </summary>
		static partial void BuildScreenContent()
		{
			// Screen roots are picked by casting a GScenes member to an array index, so this
			// array's order has to follow the enum's.
			GameObject[] s = ScenesManager.Instance.GUIScenes;
			GUIGame game = s[(int)ScenesManager.GScenes.gameGui].Get<GUIGame>();
			Add("pauseButton", game.gameGroup.transform, typeof(GUIMissionMenuButtonInGame));
			GUIHidePauseBubble bubble = Add("pauseBubble", game.gameGroup.transform, typeof(GUIHidePauseBubble)).Get<GUIHidePauseBubble>();
			Child(bubble, "bubble");
			Child(bubble, "horizontalBubble");
			Add("record", game.gameGroup.transform, typeof(TextMeshProUGUI), typeof(GUIHighscore));
			Add("newsButton", game.startScreenGroup.transform, typeof(NEWSManager));
			Add("homeButton", game.gameOverGroup.transform, typeof(GUIHomeGameResult), typeof(ToStartScreen));
			// The home button goes under the pause menu child of the scene's GUIGamePause, so a
			// GUIGamePause must already exist.
			Add("home", Child(Object.FindObjectOfType<GUIGamePause>(), "pauseMenu").transform, typeof(GUI_PauseHomeCancel));

			GuiOverlayWindowManager overlay = GuiOverlayWindowManager.Instance;
			Child(overlay, "window", typeof(OverCloseJoypadControl));
			Child(overlay, "panelFrame");
			Child(overlay, "closeButton");
			// The generic panel is found by casting Panel.generic to an index into overlay.panels;
			// the title and message are kept in genericTitle and genericMessage, which ScreenState
			// reads back whenever that panel is open.
			Transform generic = overlay.panels[(int)GuiOverlayWindowManager.Panel.generic].transform;
			overlay.genericTitle = Add("title", generic, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>();
			overlay.genericMessage = Add("message", generic, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>();

			// Both the title and the description field each get a TextMeshProUGUI and a
			// UGUI_ImageColorFlickr.
			foreach (string field in new[] { "title", "description" })
				Child(Object.FindObjectOfType<GuiHighscoreRunEndMessages>(), field, typeof(TextMeshProUGUI), typeof(UGUI_ImageColorFlickr));

			// The option buttons sit under their manager, whose CallUpdateButtons reaches its children only.
			Transform options = Object.FindObjectOfType<DirtyOptionsButtonManager>().transform;
			// Passing false to SetParent keeps the manager's local position, rotation and scale,
			// not its world ones.
			options.SetParent(s[(int)ScenesManager.GScenes.optionsGui].transform, false);
			// Each word is parsed as an exact, case-sensitive DirtyOptionsButtonManager.Options
			// name, so "tvRemoteJumping" must match its member; a misspelt word throws and stops
			// the build.
			foreach (string o in "sound music shadows blood tips notifications jumping tvRemoteJumping credits restore".Split(' '))
				Add("option " + o, options, typeof(GuiButtonOptions)).Get<GuiButtonOptions>().option = System.Enum.Parse<DirtyOptionsButtonManager.Options>(o);
			Add("controllerButton", options, typeof(GUI_Button_OptionsToWIFIController));
			// The controller screen's root itself carries GUI_GlobalBackWIFI.
			s[(int)ScenesManager.GScenes.controllerGui].AddComponent<GUI_GlobalBackWIFI>();

			// Back on the game screen the crew rescans each player's avatar.
			Add("avatar", CreatePlayers.Instance.playerSource.transform, typeof(RandomPlayerAvatar));
			// FindObjectOfType gives null when no ShadowManager exists, and the next line would
			// then throw; miscLights is replaced by an array holding only the new light.
			ShadowManager shadows = Object.FindObjectOfType<ShadowManager>();
			shadows.miscLights = new[] { Add("misc light", shadows.transform, typeof(Light)).Get<Light>() };
			// A null parent leaves the EventSystem as a root object.
			Add("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem), typeof(CurrentSelectable));
		}

		/// <summary>The screen's turn and camera, the options' values, the pause, the mode menu's texts, an open message panel.</summary>
		static System.Collections.Generic.IEnumerable<string> ScreenState(ScenesManager sm)
		{
			// Portrait or landscape comes from ScreenOrientationManager, not from the width and
			// height; "0.#" prints a field of view of 60 as "60" and 59.94 as "59.9".
			yield return "display: " + Screen.width + "x" + Screen.height + (ScreenOrientationManager.Instance.isPortrait ? " portrait" : " landscape")
				+ "   camera fov: " + sm.GameCamera.GetComponent<Camera>().fieldOfView.ToString("0.#");
			// The switches are listed only on the options screen; the list leaves out credits,
			// which still gets a button at build time.
			if (sm.currentScene == ScenesManager.GScenes.options)
				yield return "options:" + string.Concat(System.Array.ConvertAll("sound music shadows blood tips notifications jumping tvRemoteJumping restore".Split(' '),
					o => " " + o + (DirtyOptionsButtonManager.GetBool(System.Enum.Parse<DirtyOptionsButtonManager.Options>(o)) ? " on" : " off")));
			// The hint names the press command that Program reads from standard input.
			if (GUIGamePause.Instance.isPaused) yield return "paused, the missions shown: resume with press GUIGamePause PauseGame false";
			// Mode menu texts are reported only in the game scene while Control is on the start
			// screen or in mode selection.
			if (GUIModeMenuManager.Instance != null && sm.currentScene == ScenesManager.GScenes.game && (Control.Instance.mode == Control.State.startscreen || Control.Instance.mode == Control.State.modeSelection))
				yield return "mode menu: " + GUIModeMenuManager.Instance.headline.text + ": " + GUIModeMenuManager.Instance.description.text;
			GuiOverlayWindowManager ow = GuiOverlayWindowManager.Instance;
			// Only the generic panel's texts are printed, and only while the overlay window object
			// is active.
			if (ow.window.activeSelf && ow.currentPanel == GuiOverlayWindowManager.Panel.generic) yield return "panel: " + ow.genericTitle.text + " " + ow.genericMessage.text;
		}
	}
}
