/*
 * Moves the object each frame at a constant per-second velocity and sets text on an assigned
 * label.
 */
using UnityEngine;

public class ActionTypeMover : MonoBehaviour {

	Transform trans;
	public Vector3 speed;

	public TMPro.TextMeshPro tm;
	
	void Awake() {
		trans=GetComponent<Transform>();
	}
	
	void Update () {

	trans.position+=speed*Time.deltaTime;
		
	}

	public void SetActionText(string txt) {

	tm.text=txt;

	}
}
