/*
 * Every cycleWait seconds gives the assigned material a random opaque color. Subtracting cycleWait
 * keeps leftover time, so flicker timing doesn't drift. Alpha stays at 1 from Start.
 */
using System;
using UnityEngine;

public class CHICKEN_TYPE_RNDM_FLICKER : MonoBehaviour
{
	private void Start()
	{
		this.col = default(Color);
		this.col.a = 1f;
	}

	private void Update()
	{
		this.counter += Time.deltaTime;
		if (this.counter >= this.cycleWait)
		{
			this.counter -= this.cycleWait;
			this.col.r = UnityEngine.Random.Range(0f, 1f);
			this.col.g = UnityEngine.Random.Range(0f, 1f);
			this.col.b = UnityEngine.Random.Range(0f, 1f);
			this.colorCycleMaterial.SetColor("_Color", this.col);
		}
	}

	public Material colorCycleMaterial;

	public float cycleWait = 0.25f;

	private Color col;

	private float counter;
}
