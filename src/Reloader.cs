/*
 * Awake destroys any existing Persistence object and frees unused memory, and Update later loads
 * FIREPUNCHD when R is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reloader : MonoBehaviour
{
	private void Awake()
	{
		Debug.Log("Reloader Awake");
		if (Persistence.Instance != null)
		{
			Destroy(Persistence.Instance.gameObject);
		}
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private void Update()
	{
		this.frames++;
		// Loading needs more than 20 frames since this started, no Persistence instance, and no
		// earlier load by this instance.
		if (this.frames > 20 && Persistence.Instance == null && !this.reloaded && Input.GetKeyDown(KeyCode.R))
		{
			this.reloaded = true;
			Debug.Log("Reloader LoadLevel");
			SceneManager.LoadScene("FIREPUNCHD");
		}
	}

	private bool reloaded;

	private int frames;
}
