/*
 * Sets the camera's orthographic size from the screen aspect: 36 when the screen is taller than
 * wide, 33 otherwise. The size is written only when orientation flips or forceChange is set, and
 * Start sets forceChange so the first Update always applies it.
 */
using UnityEngine;
using DG.Tweening;

public class OptionsCamera : MonoBehaviour 
{	
	private ScreenOrientation myOrientation;
	private Camera gameCamera;	
	
	public bool isPortrait;
	private bool currentIsPortrait;
	private int players;
	public bool forceChange;
	
	private Tween fovTween;
	private bool lastOrientationIsPortrait;
	public static float aspect;
	
	private bool gameOver;
	private bool gameReady;
	
	private static OptionsCamera _instance;
	public static OptionsCamera Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(OptionsCamera)) as OptionsCamera;
			}
			return _instance;
		}
	}
	
	private float fovTarget = 32f;
	private float fovVal;
	private float fovTime = 0.5f;
		
	void Awake() 
	{
	}
	
	void Start()
	{		
		gameCamera = GetComponent<Camera>();
		forceChange = true;
	}	
	
	void Update ()
	{			
		if (ScreenOrientationManager.aspect < 1.0f) {
			isPortrait = true; 
			fovTarget = 36;
		}
		else {
			isPortrait = false;
			fovTarget = 33;
		}
		
		
		// Example: aspect 0.56 gives portrait and size 36; turning to 1.78 flips to landscape and
		// writes 33 once.
		if (lastOrientationIsPortrait != isPortrait || forceChange) {
			lastOrientationIsPortrait = isPortrait;
			gameCamera.orthographicSize = fovTarget;
			forceChange = false;
			return;
		}
	}	
}
