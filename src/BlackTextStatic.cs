/*
 * Tints this object's renderer material black once when it starts.
 */
using UnityEngine;

public class BlackTextStatic : MonoBehaviour {
	
	TextMesh textMesh;
	void Start () {
		GetComponent<Renderer>().material.color=Color.black;
	}
	
}
