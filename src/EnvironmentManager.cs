/*
 * Switches the scene's weather look. Each Type value indexes one light, one skybox material and
 * one geometry root in the three enviro arrays. SetWeather hides all geometry, shows the chosen
 * root and tweens the single game light and the shared skybox material towards that entry's
 * values. Fog colour copies the skybox's _Color2 every frame while those tweens run, and is
 * resynced about every two seconds. On the start and mode screens each spawned player reports a
 * weather through ChangePlayerWeatherTo, and once all of Control.PLAYERS have reported, one is
 * chosen; PlayersDeleted clears that tally. ChangeWeatherTo is the guarded route, while
 * ResetWeather and HardSetWeather apply directly.
 */
using UnityEngine;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using System.Collections.Generic;
using PathologicalGames;
using System.Linq;

public class EnvironmentManager : MonoBehaviour
{
	public enum Type
	{
		sunny,
		snowy,
		eerie,
		violetDusk,
		sandy,
		city,
		arcady,
		alien,
		faith,
		glitchField,
		testBed,
		bossfight,
		bossreward,
		tutorial,
		travel,
		xpUP,
		prairie,
		GO8BIT,
		gangBeasts,
		highscoreReward,
		xmas,
		nightly,
		dropzone,
		newyears,
		watery,
		moon,
		swipeScene,
		none,
	}

	/// <summary>
	/// Static, so it outlives this component. StartGame stores the weather in effect when a game
	/// starts, and the next player tally keeps it if any player reported it.
	/// </summary>
	public static Type lastStartWeather;

	public Type debugMood = Type.none;

	[Header("Environment Setup")]
	public Light[] enviroLighting;
	public Material[] enviroSkybox;
	public GameObject[] enviroGeometry;

	[Header("City gameObjects")]
	public GameObject leftSideProps;
	public GameObject churchProps;
	public GameObject defaultClouds;
	public Material skyBox;
	public Light gameLight;
	public GameObject hellHole;
	public GameObject city;
	public GameObject roads;
	public GameObject stripes;
	public GameObject groundPhysics;
	
	[HideInInspector]
	public Camera gameCamera;
	[HideInInspector]
	public GameObject tutorialSpawner;
	private float changeTime = 1.5f;
	private Vector3 targetLightRotation;
	private Color targetLightColor;
	private float targetLightIntensity;
	private Color targetSkyColor1;
	private Color targetSkyColor2;
	private Color targetSkyColor3;
	private Color myAmbientIntensity;
	private bool fogChanging;
	private int firstWeatherCount;
	[Header("Runtime")]
	public List<Type> firstStartWeather = new List<Type>();
	[HideInInspector]
	public EnviroSpawner currentEnviroSpawner;
	private Tween tween;
	public Type currentEnvironment;
	private float fogCounter;
	private bool blockWeather;
	public bool weatherblock;
	
	private List<GameObject> trollUpdateEnviros= new List<GameObject>();
	
	[HideInInspector]
	public int[] newPlayer;
	
	[HideInInspector]
	public WeatherMode selectMode;
	
	[HideInInspector]
	public Type defaultWeatherType;
	
	public enum WeatherMode
	{
		none,
		lastWeather,
		forceSelected,
		playerChange,
		randomInitial
	}
	
	private Color defaultAmbientColor;
	private static EnvironmentManager _instance;
	
	private Type lastWeather;
	private Type forceWeather;
	private bool blockAfterNextChange;
	public static List<string> cameraFX;


	
	public static EnvironmentManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (EnvironmentManager)FindObjectOfType(typeof(EnvironmentManager));
			}
			return _instance;
		}
	}
	
	public void ChangeBlock(bool mode)
	{
		weatherblock = mode;
	}
	
	public void PlayersDeleted()
	{
		firstStartWeather = new List<Type>();
		firstWeatherCount = 0;
		newPlayer = new int[2];
		selectMode = WeatherMode.none;
	}

	public void ForcePlayerWeather(int[] avt)
	{
		newPlayer = avt;
	}
	
	public void StartGame()
	{
		lastStartWeather = currentEnvironment;
	}
	
	private void OnEnable()
	{
		if (ShadowManager.Instance != null)
		{
			SetLightsShadows(ShadowManager.Instance.shadowMode);
		}
		gameLight.enabled = true;
		gameLight.gameObject.SetActive(true);
	}
	
	public void DoLastWeather()
	{
		currentEnvironment = lastWeather;
		SetWeather();
	}
	
	private void Awake()
	{
		// cameraFX is static, so component names recorded by any instance stay listed until
		// RemovedAllWeatherCameraFX clears them.
		if (cameraFX == null)
		{
			cameraFX = new List<string>();
		}
		newPlayer = new int[2];
		newPlayer = new int[2];
		gameLight.gameObject.SetActive(true);
		defaultWeatherType = Type.watery;
		currentEnvironment = defaultWeatherType;
		lastWeather = currentEnvironment;
		defaultAmbientColor = new Color(0.5f, 0.5f, 0.5f, 1);
		RenderSettings.ambientLight = defaultAmbientColor;
		RenderSettings.skybox = skyBox;
		// DoDebugEnviro runs before gameCamera is assigned below, so its camera FX cleanup has to
		// look the camera up itself. The light it enables is switched off again by the loop that
		// follows.
		DoDebugEnviro();
		
		foreach (Light lg in enviroLighting)
		{
			lg.enabled = false;
		}
		
		gameCamera = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
		ResetWeather();
		SetStartWeather();
	}

	private void SetStartWeather()
	{
		// Copies the default weather's two sky colours straight onto the shared skybox material,
		// without a tween.
		skyBox.SetColor("_Color1", enviroSkybox[(int)defaultWeatherType].GetColor("_Color1"));
		skyBox.SetColor("_Color2", enviroSkybox[(int)defaultWeatherType].GetColor("_Color2"));

	}
	
	public void SetLightsShadows(LightShadows sMode)
	{
		gameLight.shadows = sMode;
	}
	
	private void DoFogUpdate()
	{
		
		// fogCounter grows by scaled deltaTime, and scaling the threshold too gives roughly two
		// real seconds at any nonzero timeScale; at 0.5 it fires after 1 scaled second. Each
		// firing also clears both weather block flags.
		if (fogCounter > 2 * Time.timeScale)
		{
			fogCounter = 0;
			blockWeather = false;
			blockAfterNextChange = false;
			if (RenderSettings.fogColor != skyBox.GetColor("_Color2"))
			{
				RenderSettings.fogColor = skyBox.GetColor("_Color2");
			}
		}
		// Between firings, the fog follows the sky only while a weather tween is running;
		// WeatherChangeDone ends that.
		if (!fogChanging)
		{
			return;
		}
		RenderSettings.fogColor = skyBox.GetColor("_Color2");
		
	}
	
	private void Update()
	{
		DoFogUpdate();
		fogCounter += Time.deltaTime;
	}
	
	public void DoDebugEnviro()
	{
		lastWeather = currentEnvironment;
		currentEnvironment = debugMood;
		SetWeather();
		
		// Unlike SetWeather, which eases over changeTime, this applies light colour, intensity,
		// rotation and sky colours immediately. Colour and intensity come from the targets
		// SetWeather has just filled in.
		int n = (int)currentEnvironment;
		gameLight.color = targetLightColor;
		gameLight.intensity = targetLightIntensity;
		gameLight.transform.eulerAngles = enviroLighting[n].transform.eulerAngles;
		targetSkyColor1 = enviroSkybox[n].GetColor("_Color1");
		targetSkyColor2 = enviroSkybox[n].GetColor("_Color2");
		skyBox.SetColor("_Color1", targetSkyColor1);
		skyBox.SetColor("_Color2", targetSkyColor2);
		enviroGeometry[n].SetActive(true);
		enviroGeometry[n].SendMessage("StartWeatherFX", SendMessageOptions.DontRequireReceiver);
		RenderSettings.fogColor = skyBox.GetColor("_Color2");
		RenderSettings.skybox = skyBox;
		gameLight.gameObject.SetActive(true);
		gameLight.enabled = false;
		enviroLighting[n].enabled = true;
	}
	
	public void SetEnviroSpawner(int weather)
	{
		// The FX messages go out only in play mode; the spawner lookup below runs in either case.
		if (Application.isPlaying)
		{
			enviroGeometry[weather].BroadcastMessage("StartWeatherFX", SendMessageOptions.DontRequireReceiver);
			enviroGeometry[weather].BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		currentEnviroSpawner = enviroGeometry[weather].GetComponent<EnviroSpawner>();
		if (currentEnviroSpawner != null)
		{
		}
		else
		{
			Debug.Log("ERROR - NO ENVIROSPAWNER FOUND");
		}
	}

	public void HardSetWeather(Type which)
	{
		lastWeather = currentEnvironment;
		currentEnvironment = which;
		SetWeather();
	}
	
	private void SetWeather()
	{
		Control.SetGameGravity();
		HideAllWeather();
		RenderSettings.ambientLight = defaultAmbientColor;
		// All three enviro arrays are indexed by the enum's numeric value, so each needs an entry
		// at that index. With the enum order shown, snowy is index 1 and none is index 27.
		int l = (int)currentEnvironment;
		targetLightRotation = enviroLighting[l].transform.eulerAngles;
		targetLightColor = enviroLighting[l].color;
		targetLightIntensity = enviroLighting[l].intensity;
		targetSkyColor1 = enviroSkybox[l].GetColor("_Color1");
		targetSkyColor2 = enviroSkybox[l].GetColor("_Color2");
		enviroGeometry[l].SetActive(true);
		SetEnviroSpawner(l);
		// SetUpdate(true) makes these tweens ignore Time.timeScale, and every weather tween shares
		// id 666.
		gameLight.DOColor(targetLightColor, changeTime).SetId(666).SetUpdate(true);
		gameLight.DOIntensity(targetLightIntensity, changeTime).SetId(666).SetUpdate(true);
		
		// Killing the running rotation tween skips its OnComplete, so a superseded change cannot
		// end fog syncing; the new rotation tween's completion does that instead.
		if (tween != null && tween.IsActive())
		{
			tween.Kill();
		}
		
		tween = gameLight.transform.DORotate(enviroLighting[l].transform.eulerAngles, changeTime).OnComplete(WeatherChangeDone).SetId(666).SetUpdate(true);
		skyBox.DOColor(targetSkyColor1, "_Color1", changeTime).SetId(666).SetUpdate(true);
		skyBox.DOColor(targetSkyColor2, "_Color2", changeTime).SetId(666).SetUpdate(true);
		fogChanging = true;

		if (ShadowManager.Instance != null)
		{
			ShadowManager.Instance.SetShadows();
		}


	}
	
	private void WeatherChangeDone()
	{
		fogChanging = false;
	}
	
	/// <summary>
	/// Restores the shared city props, restarting some of them by message when they had been
	/// hidden, and resets clouds, shake and glitch. It then deactivates every weather geometry root
	/// so that SetWeather can show only the chosen one.
	/// </summary>
	private void HideAllWeather()
	{
		RemovedAllWeatherCameraFX();
		if (Control.Instance != null)
		{
			
			// Camera shake is left running during mode selection.
			if (Control.Instance.mode != Control.State.modeSelection)
			{
				if (_c_Shake.Instance != null)
				{
					_c_Shake.Instance.KillShake();
				}
			}
		}
		if (CameraGlitchHandler.Instance != null)
		{
			CameraGlitchHandler.Instance.KillGlitch();
		}
		if (CloudAnimator.Instance != null)
		{
			CloudAnimator.Instance.baseSpeed = .5f;
			CloudAnimator.Instance.direction = -1;
			CloudAnimator.Instance.CallCloudReset();
			CloudAnimator.Instance.CallCloudScale(1);
		}
		if(!hellHole.activeSelf) 
		{
			hellHole.SetActive(true);
			hellHole.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		if(!churchProps.activeSelf)
		{
			churchProps.SetActive(true);
			churchProps.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		if(!leftSideProps.activeSelf)
		{
			leftSideProps.SetActive(true);
			leftSideProps.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		if(!roads.activeSelf) 
		{
			roads.SetActive(true);
		}
		if(!city.activeSelf) 
		{
			city.SetActive(true);
		}
		if(!defaultClouds.activeSelf) 
		{
			defaultClouds.SetActive(true);
		}
		if (!stripes.activeSelf)
		{
			stripes.SetActive(true);
		}
		if (!groundPhysics.activeSelf)
		{
			groundPhysics.SetActive(true);
		}
		
		foreach (GameObject go in enviroGeometry)
		{
			go.SetActive(false);
		}
	}

	public void ChangePlayerWeatherTo(Type whichWeather, int playerNumber, int[] avt)
	{

		if (Control.Instance.mode != Control.State.startscreen && Control.Instance.mode != Control.State.modeSelection)
		{
			return;
		}

		// A pending forced player is matched by both avatar values: its weather is stored and the
		// pending pair cleared. While selectMode stays forceSelected, reports are not added to
		// firstStartWeather.
		if (newPlayer[0] != 0)
		{
			if (newPlayer[0] == avt[0] && newPlayer[1] == avt[1])
			{
				selectMode = WeatherMode.forceSelected;
				forceWeather = whichWeather;
				newPlayer = new int[2];
			}
		}
		
		if (selectMode != WeatherMode.forceSelected)
		{
			if (whichWeather != Type.none)
			{
				firstStartWeather.Add(whichWeather);
			}
			else
			{
				firstStartWeather.Add(defaultWeatherType);
			}
		}

		firstWeatherCount++;
		// The choice is made when the last expected report arrives. A forced weather wins;
		// otherwise the previous game's starting weather is kept if anyone reported it, else an
		// entry picked via GRND.Range is used. With 2 players reporting sunny and eerie and
		// lastStartWeather eerie, eerie is applied.
		if (firstWeatherCount == Control.PLAYERS)
		{
			if (selectMode == WeatherMode.forceSelected)
			{
				ChangeWeatherTo(forceWeather);
				forceWeather = Type.none;
			}
			else
			{
				bool lastWeatherExists = false;
				
				for (int n = 0; n < firstStartWeather.Count; n++)
				{
					if (lastStartWeather == firstStartWeather[n]) 
					{
						lastWeatherExists = true;
					}
				}
				
				if (lastWeatherExists)
				{
					selectMode = WeatherMode.lastWeather;
					ChangeWeatherTo(lastStartWeather);
				}
				else
				{
					selectMode = WeatherMode.randomInitial;
					ChangeWeatherTo(firstStartWeather[GRND.Range (0, firstStartWeather.Count)]);
				}
			}
		}
		else if (firstWeatherCount > Control.PLAYERS)
		{
			selectMode = WeatherMode.playerChange;
			ChangeWeatherTo(whichWeather);
		}
		
	}

	public void ChangeWeatherTo(Type whichWeather, bool blockChange)
	{
		forceWeather = Type.none;
		ChangeWeatherTo(whichWeather);
	}

	/// <summary>
	/// Ignores none, the weather already shown, a current weather of none, and any change while
	/// weatherblock is set. Otherwise it records the old weather for DoLastWeather.
	/// </summary>
	public void ChangeWeatherTo(Type whichWeather)
	{
		forceWeather = Type.none;
		if (whichWeather == Type.none)
		{
			return;
		}
		if (currentEnvironment == whichWeather)
		{
			return;
		}
		
		if (currentEnvironment == Type.none)
		{
			return;
		}
		if (weatherblock)
		{
			return;
		}
		lastWeather = currentEnvironment;
		currentEnvironment = whichWeather;
		SetWeather();
	}
	
	public void ResetWeather()
	{
		RemovedAllWeatherCameraFX();
		forceWeather = Type.none;
		HideAllWeather();
		trollUpdateEnviros = new List<GameObject>();
		// Unlike ChangeWeatherTo, this bypasses the weatherblock and same-weather checks, and it
		// also drops every troll registration.
		currentEnvironment = defaultWeatherType;
		blockWeather = false;
		blockAfterNextChange = false;
		SetWeather();
	}

	public void GameReady()
	{
		ResetWeather();
	}

	public void AddWeatherCameraFX(string fx)
	{
		// Removing first means only the most recently added effect stays on the camera. The name
		// must resolve through System.Type.GetType for AddComponent to get a type.
		RemovedAllWeatherCameraFX();
		gameCamera.gameObject.AddComponent(System.Type.GetType(fx));
		cameraFX.Add(fx);
	}

	private void RemovedAllWeatherCameraFX()
	{
		if (ScenesManager.Instance == null)
		{
			return;
		}
		// The camera is fetched here as well because this can run from Awake before gameCamera is
		// assigned.
		if (gameCamera == null)
		{
			gameCamera = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
		}
		if (cameraFX == null)
		{
			return;
		}
		foreach (string s in cameraFX)
		{
			if (gameCamera.gameObject.GetComponent(System.Type.GetType(s)) != null)
			{
				Destroy(gameCamera.gameObject.GetComponent(System.Type.GetType(s)));
			}
		}
		cameraFX = new List<string>();
	}

	public void PachinkoReady()
	{
	}
	
	public void PachinkoDone()
	{
	}

	public static void DoFogColor()
	{
		RenderSettings.fogColor = RenderSettings.skybox.GetColor("_Color2");
	}
	
	public void DeadUserInteraction(int whichPlayer)
	{
		WeatherTrolling(whichPlayer);		
	}
	
	public void RegisterWeatherTrolling(GameObject go)
	{
		// Registration ignores duplicates, so each object gets one Troll message per call.
		if (!trollUpdateEnviros.Contains(go))
		{
			trollUpdateEnviros.Add(go);
		}
	}
	
	public void UnRegisterWeatherTrolling(GameObject go)
	{
		if (trollUpdateEnviros.Contains(go))
		{
			trollUpdateEnviros.Remove(go);
		}
	}
	
	public void WeatherTrolling(int plr)
	{
		// Each registered object gets a Troll message with the player number; objects without a
		// handler are skipped.
		foreach(GameObject go in trollUpdateEnviros)
		{
			go.SendMessage("Troll", plr, SendMessageOptions.DontRequireReceiver);
		}
	}


}
