// Stand-in for UnityEngine.EventSystems and UnityEngine.Events: handler interfaces, event data, the selection and listener lists.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData
	{
		public readonly EventSystem eventSystem;
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 pressPosition;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	// The last enabled EventSystem is current; changing the selection sends OnDeselect to the old and OnSelect to the new object.
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			// Handlers here run even on disabled components. Unity sends these events only to
			// active, enabled behaviours.
			BaseEventData data = new BaseEventData(this);
			if (currentSelectedGameObject != null)
				foreach (IDeselectHandler h in currentSelectedGameObject.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
			currentSelectedGameObject = selected;
			if (selected != null)
				foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(data);
		}
	}
}
