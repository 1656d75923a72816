/*
 * Registers with the StepSequencer on "!SOUND"; each step plays "HH", and "BD" at myPitch on the
 * 1st, 5th, 9th… call, since the counter increments before the check.
 */
using UnityEngine;

public class _g_Entity : MonoBehaviour, iEntity {    

	public GameObject go{get; set;}

	private int myStep;
	private StepSequencer sequencer;
	public float myPitch=1;
		
	void Start()
	{
		sequencer=GameObject.Find("!SOUND").GetComponent<StepSequencer>();
		sequencer.RegisterStepUpdate(this);
	}

    public void StepUpdate(float offset, int step)
    {
		SoundManager.Instance.BeatPlay ("HH", offset);

		myStep++;
		if (myStep % 4 == 1)
			SoundManager.Instance.BeatPlay ("BD",offset,myPitch);
        
    }
}
