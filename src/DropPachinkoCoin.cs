/*
 * Holds a pachinko coin kinematic under this object while it moves, measures the coin's velocity
 * every frame, and on DropCoin hands it to physics under the pachinko scene with that velocity, so
 * it falls with the motion it had. InitPachinko puts it back under this object at the local origin
 * for another drop.
 */
using UnityEngine;


public class DropPachinkoCoin : MonoBehaviour 
{
	private static DropPachinkoCoin _instance;
	public static DropPachinkoCoin Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(DropPachinkoCoin)) as DropPachinkoCoin;
			}
			return _instance;
		}
	}
	
	public Rigidbody coinRB;
	public GameObject pachinkoScene;
	
	private bool released = false;
	
	void Awake()
	{
		InitPachinko();	
	}
	
	public void InitPachinko()
	{
		coinRB.isKinematic = true;
		released = false;
		
		coinRB.transform.parent = transform;
		coinRB.transform.localPosition = Vector3.zero;
	}	
	
	void Update()
	{
		DoUpdate();	
	}
	
	public Vector3 FrameVelocity;
	public Vector3 PrevPosition;
	
	/// <summary>
	/// A second call before InitPachinko does nothing.
	/// </summary>
	public void DropCoin()
	{
		if(released)
		{
			return ;	
		}
		coinRB.isKinematic = false;
		coinRB.transform.parent = pachinkoScene.transform;
		released = true;
		
		// Only the upward part is cleared, so the coin never leaves with an upward push: (2, 3, 0)
		// becomes (2, 0, 0).
		if(FrameVelocity.y > 0)
		{
			FrameVelocity.y = 0;	
		}
		
		coinRB.velocity = FrameVelocity;
		coinRB.gameObject.BroadcastMessage("RebelYell", SendMessageOptions.DontRequireReceiver);
	}
			
	public void DoUpdate()
	{
		// A zero PrevPosition counts as no sample yet, so the first frame measures zero velocity.
		if(PrevPosition.magnitude == 0)
		{
			PrevPosition = coinRB.transform.position;	
		}
		
		Vector3 instVelocity = (coinRB.transform.position - PrevPosition) / Time.deltaTime;
		
		if(FrameVelocity.magnitude == 0)
		{
			FrameVelocity = instVelocity;	
		}
		
		FrameVelocity = instVelocity;
		
		// PrevPosition advances only while the coin is held, which are the frames DropCoin takes
		// its velocity from.
		if(!released)
		{
			PrevPosition = coinRB.transform.position;		
		}
	}
}
