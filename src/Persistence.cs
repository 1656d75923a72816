using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

/// <summary>
/// The object of the "Progress" scene that lives through every scene load. It brings up the
/// managers of the saved game (characters, card bank, presents, statistics), reads the saved
/// options, then loads the game scene. Control sends the game here when it is missing.
/// </summary>
public class Persistence : MonoBehaviour {

	private static Persistence _instance;
	public static Persistence Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(Persistence)) as Persistence;
			}
			return _instance;
		}
	}

	public enum StartMode { game }

	/// <summary>
	/// What the Progress scene loads once the saved game is read.
	/// </summary>
	public static StartMode AutoLoadGame = StartMode.game;

	public const string gameScene = "FIREPUNCHD";
	const string tvosAccelerationJumpKey = "options.tvosAccelerationJump";

	// Paid state: the free build; nothing saved turns it on.
	public static bool PREMIUM = false;
	// Build variants and debug switches, all off in this build.
	public static bool JUMPPADS = false;
	public static bool SINGLEPLAYER = false;
	public static bool FASTFFORWARDTESTING = false;
	public static bool DEBUGON = false;
	public static bool GroupJump = false;
	public static bool NoSharing = false;
	public static bool IPHONEX = false;
	public static bool HasRewardedAds = true;
	public static bool internetReachable = false;
	public static bool ADVANCEDJUMPMODE = false;
	public static bool ShowXPSEQUENCE = true;
	public static Player playerUIControl;

	/// <summary>
	/// -1 spawns waves as the spawner picks them; any other value forces that obstacle (debug).
	/// </summary>
	public int manualWaveToSpawn = -1;

	public static bool TVOSAccelerationJumpControl
	{
		get { return PlayerPrefs.GetInt(tvosAccelerationJumpKey, 0) == 1; }
		set { PlayerPrefs.SetInt(tvosAccelerationJumpKey, value ? 1 : 0); PlayerPrefs.Save(); }
	}

	private static Transform _spawnAttach;
	/// <summary>
	/// Parent of everything the game spawns: the game scene's spawnAttach object (ScenesManager's
	/// entry, else the object of that name), made anew when the scene has none.
	/// </summary>
	public static Transform SPAWNATTACH
	{
		get
		{
			if(_spawnAttach == null)
			{
				GameObject go = null;
				int slot = (int)ScenesManager.GScenes.spawnAttach;
				if(ScenesManager.Instance != null && ScenesManager.Instance.GUIScenes.Length > slot)
				{
					go = ScenesManager.Instance.GUIScenes[slot];
				}
				if(go == null)
				{
					go = GameObject.Find("spawnAttach");
				}
				if(go == null)
				{
					go = new GameObject("spawnAttach");
				}
				_spawnAttach = go.transform;
			}
			return _spawnAttach;
		}
	}

	/// <summary>
	/// A second Persistence (the Progress scene loaded again) removes itself.
	/// </summary>
	void Awake() {
		if(Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		DEBUGON = OptionsManager.debugOn;
		ADVANCEDJUMPMODE = OptionsManager.advancedJumpMode;
		ShowXPSEQUENCE = OptionsManager.showXPSequence;
		internetReachable = Application.internetReachability != NetworkReachability.NotReachable;
		// A phone is played by touch.
		Control.TOUCHDEVICE = SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.mobilePhone;
		playerUIControl = ReInput.players.GetPlayer(0);

		// The saved game: each manager reads its own part in its Awake.
		if(CharacterClassData.Instance == null) gameObject.AddComponent<CharacterClassData>();
		if(CharacterBank.Instance == null) gameObject.AddComponent<CharacterBank>();
		if(PresentsBank.Instance == null) gameObject.AddComponent<PresentsBank>();
		if(StatisticsManager.Instance == null) gameObject.AddComponent<StatisticsManager>();
	}

	void Start() {
		if(AutoLoadGame == StartMode.game)
		{
			SceneManager.LoadScene(gameScene);
		}
	}

	/// <summary>
	/// Game speed: physics steps shrink with the time scale so slow motion stays smooth.
	/// </summary>
	public void SetTimeScales(float scale) {
		Time.timeScale = scale;
		if(scale > 0)
		{
			Time.fixedDeltaTime = 0.02f * scale;
		}
	}
}
