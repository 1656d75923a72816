using UnityEngine;

/// <summary>
/// Empty placeholder behaviour; neither Start nor Update does any work.
/// </summary>
public class TimeHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
