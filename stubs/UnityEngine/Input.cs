// Stand-in for UnityEngine.Input: key, button, mouse and touch state that the host sets for the next frame (EngineHost).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(), last = new HashSet<string>();
		internal static readonly List<Touch> pendingTouches = new List<Touch>();
		static Touch[] current = new Touch[0];
		internal static Vector3 mouse;
		internal static Vector2? finger;
		internal static Touch? lastFinger;

		/// <summary>At the start of a frame: what the host set becomes this frame's state, with its edges.</summary>
		internal static void BeginFrame()
		{
			var now = new HashSet<string>(held);
			now.UnionWith(pressed);
			down = new HashSet<string>(now.Except(last));
			up = new HashSet<string>(last.Except(now));
			last = now;
			pressed.Clear();
			current = pendingTouches.ToArray();
			if (finger != null || lastFinger != null)
			{
				// The held finger: began, then moved or stationary each frame, and ended the frame after it is lifted.
				Vector2 at = finger ?? lastFinger.Value.position;
				Touch t = new Touch { fingerId = 9, position = at, deltaPosition = lastFinger == null ? Vector2.zero : at - lastFinger.Value.position, tapCount = 1,
					phase = finger == null ? TouchPhase.Ended : lastFinger == null ? TouchPhase.Began : at == lastFinger.Value.position ? TouchPhase.Stationary : TouchPhase.Moved };
				current = current.Append(t).ToArray();
				lastFinger = finger == null ? (Touch?)null : t;
			}
			pendingTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < pendingTouches.Count; i++)
			{
				Touch t = pendingTouches[i];
				t.phase = TouchPhase.Ended;
				pendingTouches[i] = t;
			}
		}

		static string Key(KeyCode k) => "key:" + k;
		public static bool GetKey(KeyCode key) => last.Contains(Key(key));
		public static bool GetKeyDown(KeyCode key) => down.Contains(Key(key));
		public static bool GetKeyUp(KeyCode key) => up.Contains(Key(key));
		public static bool GetButton(string name) => last.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		/// <summary>
		/// Gives 1, -1 or 0 at once from held button names, with no smoothing, unlike Unity's
		/// GetAxis, which eases toward the value. An axis name that was never set gives 0 here,
		/// where Unity throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string name) => last.Contains(name) ? 1 : last.Contains("-" + name) ? -1 : 0;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static Vector3 mousePosition => mouse;
		public static bool anyKey => last.Count > 0;
		public static bool anyKeyDown => down.Count > 0;
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		public static bool multiTouchEnabled = true;
		public static Vector3 acceleration;
	}
}
