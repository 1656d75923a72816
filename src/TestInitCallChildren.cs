/*
 * Init sends InitCall with false to each direct child, from last to first.
 */
using UnityEngine;

using PathologicalGames;

public class TestInitCallChildren : MonoBehaviour {

	void Init() {
		for(int i=transform.childCount-1;i>=0;i--) {
			GameObject go=transform.GetChild(i).gameObject;
			go.SendMessage("InitCall",false,SendMessageOptions.DontRequireReceiver);
		}
	}

}
