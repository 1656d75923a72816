/*
 * Pins its object to a screen point given as fractions of width and height, converted through the
 * camera on the object named NewGUI. While enabled it repositions on physics ticks 1, 11, 21 and
 * so on.
 */
using UnityEngine;

public class ButtonPositioning : MonoBehaviour {
	
	Ray ray;
	RaycastHit rayHitInfo;
	LayerMask layerMask = 1<<15;
	
	Camera cam;
	
	Vector3 myCheckPos;
	
	float screenRatioFactor;
	
	int counter=0;
	
	public Vector2 offset=new Vector2(0.95f,0.96f);
	
	void Awake() {
		
		cam=GameObject.Find("NewGUI").GetComponent<Camera>();
		
	}

	bool doPositioning=true;

	public void SetPositioning(bool how) {
		counter=0;
		// Resetting the counter makes the next enabled tick reposition at once.
		doPositioning=how;
	}

	
	void FixedUpdate() {
		
		if(!doPositioning) return;
		
		counter++;
		
		if(counter%10==1)
			DoPositioning();
		
	}
	
	Vector3 tempPos;

	public void DoPositioning() {

		screenRatioFactor=1f;

		// The default offset on a 1920×1080 screen gives the point (1824, 1036.8), with the
		// current local z used as depth.
		myCheckPos=new Vector3(Screen.width*screenRatioFactor*offset.x, Screen.height*offset.y, transform.localPosition.z);

		tempPos=cam.ScreenToWorldPoint(myCheckPos);

		transform.localPosition=tempPos;
		
	}
}
