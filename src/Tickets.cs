/*
 * Pooled pickup that credits the hitting player once per spawn and stops its particles, while
 * every hit still pushes it and plays a sound.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Tickets : ObjectsClass
{
	/// <summary>
	/// Reset in OnSpawned so a reused pooled instance can be collected again.
	/// </summary>
	private bool collected;
	public ParticleSystem particles;

	public Tickets()
	{
	}

	public override void PostAwake()
	{
	}

	public override void OnSpawned()
	{
		base.OnSpawned();
		collected = false;
		particles.enableEmission = true;
	}

	public override void InitPooling()
	{
		base.InitPooling();
	}

	public override void PostBeenHit(Collider col)
	{
		if (lastCollider != null && !collected)
		{
			collected = true;
			hitPlayerID = col.gameObject.GetComponent<PlayerIdentifier>();
			hitPlayer = hitPlayerID.myPlayerNum;
			CollectionManager.Instance.RegisterCollection(myPropType, hitPlayerID.avt[0], hitPlayer);
			lastCollider = null;
			hitPlayerID.PropHit(myPropType);
			particles.enableEmission = false;
		}
		// X always lies in -2 to -0.5, so the push is toward negative x; AddForceAtPosition scales
		// it by 1000.
		myforce = new Vector3(GRND.Range(-2f, -0.5f), 0f, GRND.Range(-0.5f, 0.5f));
		rb.AddForceAtPosition(myforce * 1000f, transform.position);
		SoundManager.Instance.BeatPlay("stunt2", 0f, 1f);
	}
}
