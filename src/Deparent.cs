/*
 * On Awake, detaches this object so it becomes a scene root.
 */
using UnityEngine;

public class Deparent : MonoBehaviour {

	void Awake () {
		transform.parent = null;
	}
}
