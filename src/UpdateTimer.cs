/*
 * Calls a named method on this object and its children after a delay in real seconds.
 * SetNextFunction, or SetWait with SetFunction, arms it; Update counts up and, at waitTime,
 * disarms to -1 and broadcasts the name.
 */
using UnityEngine;

public class UpdateTimer : MonoBehaviour {

	private float waitCounter=-1;
	private float waitTime=-1;
	private string nextFunction;
	private string fnct=string.Empty;

	public void SetNextFunction(string callFunction,float wait) {

		waitTime=wait;
		nextFunction=callFunction;
		waitCounter=0;
	}

	/// <summary>
	/// Disarms but keeps nextFunction, so a later SetWait fires the stored name.
	/// </summary>
	public void ClearUpdater() {
		waitCounter=-1;
		waitTime=-1;
		fnct=string.Empty;
	}

	public void SetWait(float wait) {
		waitTime=wait;
		waitCounter=0;

	}

	public void SetFunction(string callFunction) {
		nextFunction=callFunction;
	}

	void GameTimer() {
		if(waitTime==-1) return;

		// Unscaled time makes the wait count real seconds, also while the game is paused.
		waitCounter+=Time.unscaledDeltaTime;

		if(waitCounter>=waitTime) {
			waitCounter=-1;
			waitTime=-1;
			fnct=nextFunction;
			nextFunction=string.Empty;

			gameObject.BroadcastMessage(fnct,SendMessageOptions.DontRequireReceiver);

		}
	}

	void Update() {
		GameTimer();
	}
}
