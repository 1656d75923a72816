// Not Unity: the one entry of the engine stand-in for the host (the start and the tests): register scene builders, load a scene, run frames, set input.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static bool quitRequested;
		public static bool QuitRequested => quitRequested;

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		/// <summary>Loads a scene at once (the first scene of a start); loads the game asks for happen at the end of a frame.</summary>
		public static void LoadScene(string name) { Engine.LoadSceneNow(name); }
		public static string ActiveScene => Engine.activeScene;
		public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }
		public static void Frames(int count, float deltaTime = 1 / 60f) { for (int i = 0; i < count; i++) Engine.Frame(deltaTime); }

		/// <summary>Holds a key (or a named button) down from the next frame on, until released.</summary>
		public static void SetKey(KeyCode key, bool down) { SetButton("key:" + key, down); }
		public static void SetButton(string name, bool down) { if (down) Input.held.Add(name); else Input.held.Remove(name); }
		/// <summary>A key or button down for the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.pressed.Add("key:" + key); }
		public static void PressButton(string name) { Input.pressed.Add(name); }
		public static void SetMouse(Vector2 position, bool buttonDown)
		{
			Input.mouse = position;
			SetKey(KeyCode.Mouse0, buttonDown);
		}
		/// <summary>Turns the screen: a new size, portrait when it is narrower than high.</summary>
		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.orientation = width < height ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
		}
		/// <summary>A finger held on the screen from the next frame on; setting it again moves it, until ClearTouches lifts it.</summary>
		public static void SetTouch(Vector2 position) { Input.finger = position; }
		public static void ClearTouches() { Input.finger = null; }
		/// <summary>A touch that begins at the next frame and ends the frame after.</summary>
		public static void Tap(Vector2 position)
		{
			Input.pendingTouches.Add(new Touch { fingerId = Input.pendingTouches.Count, position = position, phase = TouchPhase.Began, tapCount = 1 });
		}

		/// <summary>Ends the program as Unity does: OnApplicationQuit, and PlayerPrefs written.</summary>
		public static void Quit() { Engine.Quit(); }

		/// <summary>Destroys every object and forgets all state, as a new start of the program would (PlayerPrefs are read again from their file).</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) if (go.transform.parent == null) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.pendingScene = null;
			Engine.activeScene = "";
			Input.held.Clear();
			Input.pressed.Clear();
			Input.pendingTouches.Clear();
			Input.finger = null;
			Input.lastFinger = null;
			Time.timeScale = 1;
			SetScreen(1920, 1080);
			PlayerPrefs.Reload();
			Debug.errors.Clear();
			quitRequested = false;
		}
	}
}
