// Stand-in for DOTween's shortcut extensions (DG.Tweening): tween a component's value from its current value to an end value.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T end, float duration)
		{
			return DOTween.Add(new ValueTweener<T>(target, get, set, lerp, end, duration));
		}

		static Color LerpColor(Color a, Color b, float t) { return a + (b - a) * t; }

		// Each axis turns the short way round.
		static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
		{
			Vector3 d = new Vector3(Mathf.Repeat(b.x - a.x + 180, 360) - 180, Mathf.Repeat(b.y - a.y + 180, 360) - 180, Mathf.Repeat(b.z - a.z + 180, 360) - 180);
			return a + d * t;
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localScale, v => t.localScale = v, Vector3.LerpUnclamped, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localPosition, v => t.localPosition = v, Vector3.LerpUnclamped, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = snapping ? Mathf.Round(x) : x; t.localPosition = p; }, Mathf.LerpUnclamped, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = snapping ? Mathf.Round(y) : y; t.localPosition = p; }, Mathf.LerpUnclamped, endValue, duration);
		}

		/// <summary>
		/// Unlike the public DOTween DOLocalRotate, this one is internal and has no RotateMode
		/// argument. Each axis takes the short way round, as DOTween's default RotateMode.Fast
		/// does.
		/// </summary>
		internal static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, LerpAngles, endValue, duration);
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.eulerAngles, v => t.eulerAngles = v, LerpAngles, endValue, duration);
		}

		public static Tweener DOColor(this Light l, Color endValue, float duration)
		{
			return To(l, () => l.color, c => l.color = c, LerpColor, endValue, duration);
		}

		public static Tweener DOIntensity(this Light l, float endValue, float duration)
		{
			return To(l, () => l.intensity, v => l.intensity = v, Mathf.LerpUnclamped, endValue, duration);
		}

		public static Tweener DOColor(this Material m, Color endValue, string property, float duration)
		{
			return To(m, () => m.GetColor(property), c => m.SetColor(property, c), LerpColor, endValue, duration);
		}

		public static Tweener DOFieldOfView(this Camera c, float endValue, float duration)
		{
			return To(c, () => c.fieldOfView, v => c.fieldOfView = v, Mathf.LerpUnclamped, endValue, duration);
		}

		public static Tweener DOColor(this Image i, Color endValue, float duration)
		{
			return To(i, () => i.color, c => i.color = c, LerpColor, endValue, duration);
		}

		public static Tweener DOScale(this TMP_Text text, float endValue, float duration)
		{
			return text.transform.DOScale(endValue, duration);
		}
	}
}
