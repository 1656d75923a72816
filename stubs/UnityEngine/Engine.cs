// Stand-in for the Unity engine's player loop: message order, coroutines, Invoke, deferred destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int deferDepth;
		/// <summary>Counts the changes of active state, parents and destruction: GameObject.activeInHierarchy is kept between two.</summary>
		internal static int version;
		internal static string pendingScene;
		internal static string activeScene = "";

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
				methodCache[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a method by name with zero or one argument; a method that returns IEnumerator runs as a coroutine.</summary>
		internal static object Call(Component c, string name, object arg, bool hasArg, out bool found)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			found = false;
			if (ms.Length == 0) return null;
			MethodInfo m = null;
			if (hasArg)
				m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			m = m ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			found = m != null;
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static void Message(Component c, string name, object arg = null, bool hasArg = false)
		{
			object r = Call(c, name, arg, hasArg, out bool found);
			if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
		}

		internal static bool SendTo(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				object r = Call(c, name, arg, hasArg, out bool found);
				if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, null);
				any |= found;
			}
			return any;
		}

		// ---- activation ----

		internal static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject g in Hierarchy(c.gameObject)) yield return g;
		}

		internal static void Activate(Component c)
		{
			if (deferDepth > 0 || c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Message(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.onEnabled = true;
				if (b is MonoBehaviour) Message(b, "OnEnable");
			}
		}

		internal static void Deactivate(Behaviour b, bool stopCoroutines = false)
		{
			if (stopCoroutines) coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
			if (!b.onEnabled) return;
			b.onEnabled = false;
			if (b is MonoBehaviour) Message(b, "OnDisable");
		}

		/// <summary>After a change of active state or parent: Awake/OnEnable or OnDisable down the hierarchy.</summary>
		internal static void Refresh(GameObject go)
		{
			if (deferDepth > 0) return;
			foreach (GameObject g in Hierarchy(go).ToList())
			{
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToList())
				{
					if (active) Activate(c);
					else if (c is Behaviour b) Deactivate(b, true);
				}
			}
		}

		internal static void ActivateAll()
		{
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Activate(c);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.wait = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = cur;
				co.readyFrame = Time.frameCount + 1;
				if (cur is WaitForSeconds ws) co.until = Time.time + ws.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, int phase)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return phase == 0 && Time.time >= co.until;
				case WaitForEndOfFrame _: return phase == 2;
				case WaitForFixedUpdate _: return phase == 1;
				case Coroutine other: return phase == 0 && other.done;
				case AsyncOperation op: return phase == 0 && op.isDone;
				default: return phase == 0 && Time.frameCount >= co.readyFrame;
			}
		}

		/// <summary>Resumes the coroutines whose wait is over: phase 0 after Update, 1 after a fixed step, 2 at the end of the frame.</summary>
		static void RunCoroutines(int phase)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, phase)) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			version++;
			if (obj is GameObject go)
			{
				List<GameObject> all = Hierarchy(go).ToList();
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToList()) if (c is Behaviour b) Deactivate(b, true);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToList()) if (c.awoken && c is MonoBehaviour) Message(c, "OnDestroy");
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				if (c is Behaviour b) Deactivate(b, true);
				if (c.awoken && c is MonoBehaviour) Message(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- instantiation ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			deferDepth++;
			GameObject copy;
			try
			{
				copy = CloneHierarchy(source, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { deferDepth--; }
			if (deferDepth == 0) Refresh(copy);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (!source.activeSelf) go.SetActive(false);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CloneHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>
		/// Copies every instance field declared below Component except the three life-cycle flags,
		/// private and non-serialized fields included. Unity's Instantiate copies only serialized
		/// fields and leaves the rest at their initial values. Values pass through Remap, so array
		/// and List&lt;T&gt; fields get their own copy in the clone, while a dictionary or any
		/// other reference object stays one instance shared by original and clone.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "awoken" || f.Name == "started" || f.Name == "onEnabled") continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		/// <summary>References into the copied hierarchy point at the copies, and arrays and lists are the copy's own, as Unity's Instantiate does.</summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : value;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- scenes ----

		internal static void LoadSceneNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(root);
			destroyQueue.RemoveAll(d => d.obj.destroyed);
			activeScene = name;
			deferDepth++;
			try { build(); }
			finally { deferDepth--; }
			ActivateAll();
			SceneManager.RaiseLoaded(name);
		}

		// ---- the frame ----

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in objects.ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour mb && mb.enabled && mb.onEnabled && !mb.destroyed) yield return mb;
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Message(mb, "Start");
				}
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.isActiveAndEnabled) Message(mb, message);
		}

		static float fixedClock;

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();
			fixedClock += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Runs as many fixed steps as the accumulated time holds, with no upper bound. A frame
			// of 1 second at a fixed step of 0.02 runs FixedUpdate about 50 times, where Unity's
			// maximum delta time (a third of a second by default) caps the time fed to fixed steps
			// in one frame.
			while (fixedClock >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Run("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines(1);
				Time.deltaTime = frameDelta;
				RunStarts();
			}
			Run("Update");
			RunCoroutines(0);
			foreach (Invocation inv in invokes.Where(i => Time.time >= i.time).ToList())
			{
				if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				Message(inv.owner, inv.method);
			}
			Run("LateUpdate");
			RunCoroutines(2);
			// Objects whose due time has come are destroyed only here, after the end-of-frame
			// coroutines have run, so those coroutines still see them alive. Unity destroys them
			// before rendering, and so before WaitForEndOfFrame resumes.
			foreach (var d in destroyQueue.Where(d => Time.time >= d.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
			}
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in Live()) Message(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
