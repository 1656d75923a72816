/*
 * A component whose Start method is empty, so it adds nothing.
 */
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour {

	void Start () {
	
	}

}
