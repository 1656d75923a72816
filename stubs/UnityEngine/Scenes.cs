// Stand-in for UnityEngine.SceneManagement and Application: a scene load destroys what DontDestroyOnLoad did not keep and runs the builder the host registered for that name.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded => name != null;
		/// <summary>
		/// Always 0 in this stub. Unity gives the scene's index in the build settings.
		/// </summary>
		public int buildIndex => 0;
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
		/// <summary>Like Unity, the load happens at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		/// <summary>
		/// This stub ignores the mode, so Additive still replaces the scene as Single does. Unity
		/// adds the scene alongside the open ones.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			var op = new AsyncOperation();
			sceneLoaded += Done;
			void Done(Scene s, LoadSceneMode m) { op.isDone = true; sceneLoaded -= Done; }
			return op;
		}
		internal static void RaiseLoaded(string name)
		{
			Time.levelLoadTime = Time.time;
			sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, tvOS = 31 }
	public enum SystemLanguage { English = 10, Unknown = 43 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer; // the game is played on a phone
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
		public static string version = "1.0";
		public static string identifier = "game";
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName => Engine.activeScene;
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		/// <summary>
		/// This stub only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { EngineHost.quitRequested = true; }
	}
}
