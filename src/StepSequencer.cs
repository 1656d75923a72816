using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The beat clock on "!SOUND": sixteenth steps at bpm. Registered entities that are active and enabled get StepUpdate shortly
/// before each step (lookAhead seconds), with the time left until it (offset) and the step number,
/// so they can schedule their sounds on the beat.
/// </summary>
public class StepSequencer : MonoBehaviour {

	public float bpm = 120f;
	public float lookAhead = 0.1f;
	public int step = 0;

	private float nextStepTime = -1;
	private List<iEntity> entities = new List<iEntity>();

	public void RegisterStepUpdate(iEntity entity) {
		entities.Add(entity);
	}

	void Update() {
		float stepTime = 60f / bpm / 4f;
		if(nextStepTime < 0) nextStepTime = Time.unscaledTime + stepTime;
		while(nextStepTime - Time.unscaledTime <= lookAhead) {
			float offset = Mathf.Max(0, nextStepTime - Time.unscaledTime);
			foreach(iEntity e in entities.ToArray()) if(((MonoBehaviour)e).isActiveAndEnabled) e.StepUpdate(offset, step);
			step++;
			nextStepTime += stepTime;
		}
	}
}
