/*
 * Deactivates the assigned object on each enable while Persistence.NoSharing is true.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HideIfNoShare : MonoBehaviour{
	public GameObject GameObjectToHide;
	private void OnEnable(){
		if(Persistence.NoSharing){
			// Nothing here reactivates it later.
			GameObjectToHide.SetActive(false);
		}
	}
}
