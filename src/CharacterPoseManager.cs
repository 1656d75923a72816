using UnityEngine;

public class CharacterPoseManager : MonoBehaviour {

	public GameObject[] poses;

	// Use this for initialization
	void OnEnable () {
		// hide show poses to create a pose effect!
		SetPose(0);
	}
	
	public void SetPose(int which){
		// An index past the end leaves the current pose showing; a negative index hides every
		// pose.
		if(which >= poses.Length)
			return;

		for(int i=0;i<poses.Length;i++){
			if(i == which)
				poses[i].SetActive(true);
			else
				poses[i].SetActive(false);
		}
	}
}
