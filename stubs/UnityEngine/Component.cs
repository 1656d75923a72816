// Stand-in for UnityEngine.Component and Behaviour: the parts of a GameObject, with enabled/OnEnable/OnDisable.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken;
		GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		/// <summary>
		/// This is virtual here and read through the GameObject. Unity's Component.transform is not
		/// virtual.
		/// </summary>
		public virtual Transform transform => go.transform;
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public bool CompareTag(string t) => go.CompareTag(t);
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool onEnabled;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (destroyed || gameObject == null) return;
				if (value && gameObject.activeInHierarchy) Engine.Activate(this);
				else if (!value) Engine.Deactivate(this);
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}
}
