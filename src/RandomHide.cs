/*
 * Each time this is enabled, Range(0, 2) gives 0 or 1, hiding whatToHide on 0 and showing it on 1.
 */
using System;
using UnityEngine;

public class RandomHide : MonoBehaviour
{
	private void OnEnable()
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			this.whatToHide.SetActive(false);
		}
		else
		{
			this.whatToHide.SetActive(true);
		}
	}

	public GameObject whatToHide;
}
