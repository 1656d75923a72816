/*
 * Drives a pooled traffic car forward at a random speed between its minimum and maximum, slows it
 * to match a slower car it bumps into, and returns it to the Assets pool when it reaches its
 * spawner's despawner or has no spawner. Init must run after every spawn, because it resets the
 * per-spawn state; until it does, Update and the collision handlers despawn the car.
 */
using UnityEngine;
using PathologicalGames;

public class Traffic : MonoBehaviour
{
	public TrafficSpawner mySpawner;
	public float myMinSpeed = 9;
	public float myMaxSpeed = 12;
    [HideInInspector]
	public float mySpeed;
	/// <summary>
	/// -1 means no slower car to match; Update then keeps mySpeed as it is.
	/// </summary>
	private float myForcedSpeed;
	private float myForcedSpeedWait = 2f;
	private float myForcedSpeedWaitCounter = -1f;
	/// <summary>
	/// Seconds since Init, used to spot cars spawned overlapping another.
	/// </summary>
	private float myspawnIntoAnotherCarCounter = 0;
	private Transform trans;
	
	private bool initialised = false;
	private int cnt;
	private Rigidbody rb;
	
	public void Init(TrafficSpawner spawner)
	{
			
		if(spawner == null)
		{
			DoDespawn();
		}
		
		rb = GetComponent<Rigidbody>();
		myForcedSpeed = -1;
		trans = transform;
		mySpawner = spawner;
		mySpeed = 5;
		myForcedSpeedWaitCounter = -1;
		myspawnIntoAnotherCarCounter = 0;
		initialised = true;
		
		// Replaces the 5 set above; Random.Range with floats gives a speed from 9 up to 12 with
		// the defaults.
		mySpeed = Random.Range(myMinSpeed, myMaxSpeed);
	}
	
	private Traffic otherTraffic;
	
	void Update()
	{
		if(mySpawner == null || !initialised)
		{
			DoDespawn();
			return ;	
		}
		
		myspawnIntoAnotherCarCounter += Time.deltaTime;
		
		if(myForcedSpeed != -1)
		{
			if(mySpeed > myForcedSpeed)
			{
				// Eases down 2% per frame, for example 12 to 11.76, until at or below the forced
				// speed, then snaps to it.
				mySpeed *=  0.98f;
			}
			else
			{
				mySpeed = myForcedSpeed;	
			}
		}
		
		// Velocity is set every frame along the car's facing, so physics pushes never turn into
		// lasting speed changes.
		rb.velocity = trans.forward * mySpeed;
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(!initialised)
		{
			DoDespawn();
			return ;	
		}
		
		otherTraffic = col.gameObject.GetComponent<Traffic>();
		
		if(otherTraffic != null)
			{	
				// A car touching another within 0.15 s of Init is taken to have spawned inside it
				// and is removed.
				if(myspawnIntoAnotherCarCounter < 0.15f)
				{
					DoDespawn();
				}
				else if(otherTraffic.mySpeed < mySpeed)
				{
					myForcedSpeed = otherTraffic.mySpeed;
				}
			}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(!initialised)
		{
			DoDespawn();
			return ;	
		}
		
		if(col.transform == mySpawner.myDespawner)
		{
			DoDespawn();
		}
	}
	
	private void DoDespawn()
	{
		initialised = false;
		
		// Checks IsSpawned first so a call for a car already back in the pool does nothing.
		if(PoolManager.Pools["Assets"].IsSpawned(transform))
		{
			PoolManager.Pools["Assets"].Despawn(transform);
		}
	}
}
