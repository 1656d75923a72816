using UnityEngine;

namespace Start
{
	/// <summary>
	/// Switches the game's root object on once the scene's other objects have had their Start: Control's
	/// Awake readies the screens through managers that set themselves up in Start (the camera of
	/// ScreenOrientationManager, the missions, the coin bank).
	/// </summary>
	public class SceneStart : MonoBehaviour
	{
		public GameObject target;

		void Start() { target.SetActive(true); }
	}
}
