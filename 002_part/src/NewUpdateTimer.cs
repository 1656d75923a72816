using UnityEngine;

/// <summary>
/// Calls a method by name on this object after a wait in real seconds, like UpdateTimer; only one
/// call is pending at a time, and a new one replaces it.
/// </summary>
public class NewUpdateTimer : MonoBehaviour {

	private float waitTime = -1;
	private float waitCounter;
	private string nextFunction = string.Empty;

	public void SetNextFunction(string callFunction, float wait) {
		nextFunction = callFunction;
		waitTime = wait;
		waitCounter = 0;
	}

	void Update() {
		if(waitTime < 0) return;
		waitCounter += Time.unscaledDeltaTime;
		if(waitCounter >= waitTime) {
			waitTime = -1;
			// Cleared first so the receiver can set the next call.
			string fnct = nextFunction;
			nextFunction = string.Empty;
			gameObject.BroadcastMessage(fnct, SendMessageOptions.DontRequireReceiver);
		}
	}
}
