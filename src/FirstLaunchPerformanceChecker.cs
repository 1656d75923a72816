using System.Collections;
using UnityEngine;

/// <summary>
/// On the first game scene after install, and again after redoTest is set (the player turned
/// shadows back on), measures the frame rate for a few seconds and turns shadows off when it is
/// too low.
/// </summary>
public class FirstLaunchPerformanceChecker : MonoBehaviour {

	private static FirstLaunchPerformanceChecker _instance;
	public static FirstLaunchPerformanceChecker Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(FirstLaunchPerformanceChecker)) as FirstLaunchPerformanceChecker;
			}
			return _instance;
		}
	}

	const string testDonePrefsKey = "performance.testDone";

	public bool redoTest = false;
	public float testSeconds = 3f;
	public float minFramesPerSecond = 25f;

	private bool testing = false;

	public void CheckForRedo()
	{
		if(testing)
			return;
		if(!redoTest && PlayerPrefs.GetInt(testDonePrefsKey, 0) == 1)
			return;
		redoTest = false;
		StartCoroutine(PerformanceTest());
	}

	IEnumerator PerformanceTest()
	{
		testing = true;
		float start = Time.realtimeSinceStartup;
		int frames = 0;
		while(Time.realtimeSinceStartup - start < testSeconds)
		{
			frames++;
			yield return null;
		}
		float fps = frames / (Time.realtimeSinceStartup - start);
		Debug.Log("performance test: " + fps + " fps");
		if(fps < minFramesPerSecond && OptionsManager.shadowsEnabled)
		{
			OptionsManager.shadowsEnabled = false;
		}
		PlayerPrefs.SetInt(testDonePrefsKey, 1);
		testing = false;
	}
}
