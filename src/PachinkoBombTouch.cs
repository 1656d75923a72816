/*
 * Each frame casts a ray from every touch, and from the left mouse button while held, into the
 * pachinko board, and explodes any pin with PinPermanentBounce that it hits.
 */
using UnityEngine;

public class PachinkoBombTouch : MonoBehaviour {
	
	public Camera checkCamera;
	/// <summary>
	/// 2 to the power 27 sets one bit, so rays hit physics layer 27 only.
	/// </summary>
	public LayerMask layerMask = (int)Mathf.Pow(2,27);
	
	private Ray ray = new Ray();
	private RaycastHit rayHitInfo = new RaycastHit();
	
	private bool hit = false;
	private int lastID;
	private Rigidbody rb;
	
	void Update()
	{		
		hit = false;
		
		CheckTouches();
		CheckMouseTouch();
	}
	
	void PosCheck(Vector2 pos)
	{
		ray = checkCamera.ScreenPointToRay(pos);
		rayHitInfo = new RaycastHit();
		
		// Reaches 3000 units; colliders without a Rigidbody are ignored.
		if(Physics.Raycast(ray, out rayHitInfo, 3000, layerMask))
		{
			rb = rayHitInfo.collider.attachedRigidbody;
			
			if(rb != null)
			{
				// lastID holds the last pin exploded, so a finger or mouse resting on it does not
				// explode it again every frame; it changes only when another pin explodes.
				if(rb.gameObject.GetInstanceID() == lastID)
				{
					return ;	
				}
				
				//If its an indestructible type of pin, explode it
				if(rb.gameObject.GetComponent<PinPermanentBounce>() != null)
				{
					lastID = rb.gameObject.GetInstanceID();
					rb.gameObject.GetComponent<PinPermanentBounce>().ExplodeMe();
				}
			}
		}
	}
	
	void CheckTouches()
	{
		foreach (Touch touch in Input.touches)
		{	
			PosCheck(touch.position);
		}
	}

	void CheckMouseTouch()
	{
		if(Input.GetMouseButton(0))
		{
			PosCheck(Input.mousePosition);
		}
	}
}
