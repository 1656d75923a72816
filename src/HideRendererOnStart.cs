/*
 * Disables this object's MeshRenderer in Awake, so it is invisible from the first frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HideRendererOnStart : MonoBehaviour{
	private void Awake(){
		GetComponent<MeshRenderer>().enabled = false;
	}
}
