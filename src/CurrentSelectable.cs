using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on the EventSystem object and makes it reachable for the controller-focus scripts.
/// </summary>
public class CurrentSelectable : MonoBehaviour
{
	public static EventSystem eventSystem;

	void Awake()
	{
		eventSystem = GetComponent<EventSystem>();
	}
}
