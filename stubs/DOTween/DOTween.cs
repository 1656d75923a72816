// Stand-in for DOTween (DG.Tweening): tweens run on the engine stand-in's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only these eases exist here; DOTween's Ease enum has many more, such as InOutSine or
	/// OutBack.
	/// </summary>
	public enum Ease { Unset, Linear, InSine, OutQuad, OutQuart, OutQuint, InExpo, OutExpo, OutElastic }

	public enum LoopType { Restart, Yoyo }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null) // first tween, or the engine was reset: tweens of the old objects are dropped
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				go.hideFlags = HideFlags.HideAndDontSave;
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			tweens.Add(t);
			return t;
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		/// <summary>
		/// Matches the id only; DOTween's Kill also takes a target object and kills the tweens
		/// whose target it is.
		/// </summary>
		public static void Kill(object id, bool complete = false)
		{
			foreach (Tween t in tweens.ToArray()) if (Equals(t.id, id)) t.Kill(complete);
		}

		/// <summary>
		/// Matches the id only and skips finished tweens; DOTween's Pause also accepts a target
		/// object.
		/// </summary>
		public static void Pause(object id)
		{
			foreach (Tween t in tweens) if (t.active && Equals(t.id, id)) t.playing = false;
		}

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case Ease.OutQuart: return 1 - Mathf.Pow(1 - t, 4);
				case Ease.OutQuint: return 1 - Mathf.Pow(1 - t, 5);
				case Ease.InExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
				case Ease.OutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
				case Ease.OutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * 2 * Mathf.PI / 3) + 1;
				default: return 1 - (1 - t) * (1 - t); // OutQuad, also DOTween's default for Unset
			}
		}
	}

	// The hidden object whose Update advances every live tween.
	public class DOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			List<Tween> tweens = DOTween.tweens;
			int n = tweens.Count; // tweens started during this pass wait for the next frame
			for (int i = 0; i < n; i++)
			{
				Tween t = tweens[i];
				if (t.active && t.playing && !t.done) t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
			tweens.RemoveAll(t => !t.active);
		}
	}

	public abstract class Tween
	{
		internal object id;
		internal bool active = true, playing = true, done, unscaled, autoKill = true;
		internal float delay, delayLeft;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Object target;

		public bool IsActive() { return active; }
		public bool IsPlaying() { return active && playing && !done; }

		public void Kill(bool complete = false)
		{
			if (!active) return;
			if (complete && !done) { Jump(); Finish(); }
			active = false;
		}

		// Advances by dt; returns the time left over when the tween ends in this step, else -1.
		internal float Step(float dt)
		{
			if (!ReferenceEquals(target, null) && target == null) { active = false; return -1; }
			if (delayLeft > 0)
			{
				delayLeft -= dt;
				if (delayLeft > 0) return -1;
				dt = -delayLeft;
				delayLeft = 0;
			}
			dt = Run(dt);
			if (dt >= 0 && active) Finish();
			return dt;
		}

		void Finish()
		{
			done = true;
			if (onComplete != null) onComplete();
			if (autoKill) active = false;
		}

		internal abstract float Run(float dt);
		internal abstract void Jump(); // to the end values
	}

	public abstract class Tweener : Tween
	{
		internal float duration, elapsed;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal bool started, backwards;

		internal abstract void Startup();
		internal abstract void Apply(float e);
		internal abstract void SwapFrom();

		internal override float Run(float dt)
		{
			if (!started) { started = true; Startup(); }
			elapsed += dt;
			if (elapsed >= duration && (loops < 0 || ++loopsDone < loops))
			{
				elapsed = duration > 0 ? elapsed % duration : 0;
				if (loopType == LoopType.Yoyo) backwards = !backwards;
			}
			float p = duration > 0 ? Mathf.Min(elapsed / duration, 1) : 1;
			Apply(DOTween.Evaluate(ease, backwards ? 1 - p : p));
			return elapsed >= duration ? elapsed - duration : -1;
		}

		internal override void Jump()
		{
			if (!started) { started = true; Startup(); }
			elapsed = duration;
			Apply(1);
		}

		// Back to the start; fromHere takes the current value as the new start.
		internal void Restart(bool fromHere, bool play)
		{
			if (fromHere) started = false;
			elapsed = 0;
			loopsDone = 0;
			backwards = false;
			delayLeft = delay;
			done = false;
			playing = play;
			if (started) Apply(DOTween.Evaluate(ease, 0));
		}
	}

	internal sealed class ValueTweener<T> : Tweener
	{
		readonly System.Func<T> get;
		readonly System.Action<T> set;
		readonly System.Func<T, T, float, T> lerp;
		T from, to;

		internal ValueTweener(Object target, System.Func<T> get, System.Action<T> set, System.Func<T, T, float, T> lerp, T to, float duration)
		{
			this.target = target;
			this.get = get;
			this.set = set;
			this.lerp = lerp;
			this.to = to;
			this.duration = duration;
		}

		internal override void Startup() { from = get(); }
		internal override void Apply(float e) { set(lerp(from, to, e)); }
		internal override void SwapFrom()
		{
			from = to;
			to = get();
			started = true;
			set(from);
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<object> steps = new List<object>(); // Tweens and TweenCallbacks, played in order
		int index;

		public Sequence Append(Tween t)
		{
			DOTween.tweens.Remove(t); // the sequence plays it now
			steps.Add(t);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			steps.Add(callback);
			return this;
		}

		internal override float Run(float dt)
		{
			while (index < steps.Count)
			{
				Tween t = steps[index] as Tween;
				if (t == null)
				{
					((TweenCallback)steps[index])();
					if (!active) return -1;
				}
				else if (t.active)
				{
					dt = t.Step(dt);
					if (dt < 0)
					{
						if (t.active) return -1;
						dt = 0;
					}
				}
				index++;
			}
			return dt;
		}

		internal override void Jump()
		{
			for (; index < steps.Count; index++)
			{
				Tween t = steps[index] as Tween;
				if (t == null) ((TweenCallback)steps[index])();
				else t.Kill(true);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T From<T>(this T t) where T : Tweener { t.SwapFrom(); return t; }
	}
}
