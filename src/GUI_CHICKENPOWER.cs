/*
 * Shows chicken characters one at a time, and once six or more are active their wiggle tweens
 * play. On Awake, HideTheChicken pauses the wiggles, restores the default material and deactivates
 * every character.
 */
using UnityEngine;

public class GUI_CHICKENPOWER : MonoBehaviour {
	public GameObject[] chickenchararcters;
	public DG.Tweening.DOTweenAnimation[] wiggles;
	public Renderer[] allRenderers;
	public Material defaultMaterial;
	public Material superPowerActive;
	
	static GUI_CHICKENPOWER _instance;
	public static GUI_CHICKENPOWER Instance{
		get{ 
			// If no instance exists in the scene, this returns null and searches again on the next
			// access.
			if(_instance==null) _instance = FindObjectOfType(typeof(GUI_CHICKENPOWER)) as GUI_CHICKENPOWER;
			return _instance;
		}
	}	

	public  void SetPowerMaterial(bool on){
		Material mat;
		if(on) mat = superPowerActive;
		else mat = defaultMaterial;
		foreach(Renderer rend in allRenderers){
			rend.material = mat;
		}
	}


	void Awake(){
		HideTheChicken();
	}
	
	public void Wiggle(bool on){
		if(on){
			for (int i = 0; i < wiggles.Length; i++)
			{
				if(on) wiggles[i].DOPlay();
			}
		} else {
			for (int i = 0; i < wiggles.Length; i++)
			{
				if(!on) wiggles[i].DOPause();
			}
		}
	}
	
	public void HideTheChicken(){
		Wiggle(false);
		SetPowerMaterial(false);
		foreach (GameObject go in chickenchararcters)
		{
			go.SetActive(false);
		}		
	}

	/// <summary>
	/// Counts characters by activeSelf, so showing an index that is already active adds nothing. An
	/// index outside the array throws.
	/// </summary>
	public void ShowChickenCharacter(int which){
		chickenchararcters[which].SetActive(true);
		
		int count = 0;
		for (int i = 0; i < chickenchararcters.Length; i++)
		{
			if(chickenchararcters[i].activeSelf) count++;
		}

		if(count >= 6){
			Wiggle(true);
		}
	}
}
