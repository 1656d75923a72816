/*
 * Drives a pooled ghost wave: each physics step forces its x velocity to 200 while keeping y and
 * z, and despawns it below y -2 or more than 60 units ahead of Control's object.
 */
using UnityEngine;

using PathologicalGames;

public class WaveGhost : MonoBehaviour {

	Transform trans;

	private Transform mainTrans;

	private Rigidbody rb;

	private GameObject COM;

	public Vector3 speed= new Vector3(20,0,0);

	private Vector3 localSpeed;
	private Vector3 worldSpeed;



	//Despawn function
	public void DoDespawn() {

		// The IsSpawned check skips instances the Game pool does not list as spawned.
		if(PoolManager.Pools["Game"].IsSpawned(transform)) PoolManager.Pools["Game"].Despawn(transform);
		
	}



void Awake() {
		trans=transform;

		rb=GetComponent<Rigidbody>();

		rb.useGravity=true;

	}

	
	void FixedUpdate () {


		localSpeed=new Vector3(20*10,rb.velocity.y,rb.velocity.z);
		rb.velocity=localSpeed;

		if(Control.Instance!=null) mainTrans=Control.Instance.transform;
		
		if(trans.position.y<-2 || trans.position.x > mainTrans.position.x+60) {
			DoDespawn();
		}

		
	}
}
