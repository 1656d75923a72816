/*
 * Blinks the shared fuse material every 0.05 seconds between opaque red and fully transparent
 * green, so every renderer using MaterialProvider's fuseFlickr material flickers in step; each
 * instance writes to that same material.
 */
using UnityEngine;

public class FuseFlickr : MonoBehaviour
{
	private bool isFlickering;
	private Color startColor;
	private Color flickrColor = Color.green;
	private float waitCount;
	private Material flickMaterial;

	private void Awake()
	{
		flickrColor.a = 0;
		startColor = Color.red;
		flickMaterial = MaterialProvider.Instance.fuseFlickr;
	}

	private void Update()
	{
		waitCount += Time.deltaTime;
		if (waitCount >= .05f)
		{
			waitCount = 0;
			if (isFlickering)
			{
				isFlickering = false;
				MaterialProvider.Instance.fuseFlickr.color = flickrColor;
			}
			else
			{
				isFlickering = true;
				MaterialProvider.Instance.fuseFlickr.color = startColor;
			}
		}

	}

}
