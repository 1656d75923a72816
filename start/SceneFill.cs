using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// What the Unity editor would have serialized into a scene: every inspector reference that a component
	/// leaves empty gets a blank placeholder (engine and asset types) or the scene's one object of that game
	/// class; empty strings, arrays and lists are made empty, as Unity's serializer makes them. Art is not
	/// rebuilt: placeholders hold values only.
	/// </summary>
	public static class SceneFill
	{
		public static GameObject Make(string name, Transform parent = null, params Type[] components)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>Fills the empty reference fields of every component below root; the placeholders go under holder (none without one: a prefab's unset references stay empty).</summary>
		public static void FillAll(GameObject root, Transform holder)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true).ToList())
				if (!(c is Transform)) Fill(c, holder);
		}

		public static void Fill(Component c, Transform holder)
		{
			for (Type t = c.GetType(); t != null && t.Assembly == c.GetType().Assembly && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsNotSerialized) continue;
					object value = f.GetValue(c);
					if (value is UnityEngine.Object o && o || value != null && !(value is UnityEngine.Object)) continue;
					value = Serialized(f.FieldType) ?? Placeholder(f.FieldType, c.GetType().Name + "." + f.Name, holder);
					if (value != null) f.SetValue(c, value);
				}
		}

		/// <summary>What Unity's serializer gives a field it has no value for: empty strings, arrays and lists.</summary>
		static object Serialized(Type type)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray && !type.GetElementType().IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && !type.GetGenericArguments()[0].IsArray) return Activator.CreateInstance(type);
			return null;
		}

		static bool IsGameType(Type t) => t.Assembly.GetName().Name == "Game" && t.Namespace == null;

		static object Placeholder(Type type, string name, Transform holder)
		{
			if (holder == null) return null;
			if (typeof(Component).IsAssignableFrom(type) && IsGameType(type))
				return UnityEngine.Object.FindObjectOfType(type);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				GameObject go = Make(name, holder);
				if (type == typeof(GameObject)) return go;
				if (type == typeof(Transform)) return go.transform;
				return go.AddComponent(type);
			}
			if (type == typeof(Material)) return new Material((Shader)null);
			if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				try { return Activator.CreateInstance(type, true); }
				catch (MissingMethodException) { return null; }
			}
			return null;
		}
	}
}
