// Stand-in for DOTween Pro's DOTweenAnimation component (DG.Tweening): tweens its own transform as its fields set it up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public enum AnimationType { None, LocalMove, LocalRotate, Scale }

		public string id = "";
		public AnimationType animationType;
		public Vector3 endValueV3;
		public float duration = 1;
		public float delay;
		public Ease easeType = Ease.OutQuad;
		public int loops = 1; // -1 loops for ever
		public LoopType loopType;
		public bool isFrom;
		public bool autoPlay = true;
		public bool isIndependentUpdate; // runs on unscaled time
		// What the scene wires to the animation's end (each play that runs to its end).
		public UnityEvent onComplete = new UnityEvent();

		static readonly List<DOTweenAnimation> all = new List<DOTweenAnimation>();
		Tweener tween;

		void Awake()
		{
			tween = null; // a clone starts with its own tween
			all.Add(this);
		}

		void OnDestroy() { all.Remove(this); }

		void Start() { if (autoPlay) DOPlay(); }

		bool Live() { return tween != null && tween.active; }

		// The tween stays alive when it ends (it is not auto-killed), so that it can be restarted.
		void Create()
		{
			switch (animationType)
			{
				case AnimationType.LocalMove: tween = transform.DOLocalMove(endValueV3, duration); break;
				case AnimationType.LocalRotate: tween = transform.DOLocalRotate(endValueV3, duration); break;
				case AnimationType.Scale: tween = transform.DOScale(endValueV3, duration); break;
				default: tween = null; return;
			}
			if (!string.IsNullOrEmpty(id)) tween.SetId(id);
			tween.SetEase(easeType).SetDelay(delay);
			tween.loops = loops;
			tween.loopType = loopType;
			tween.autoKill = false;
			if (isFrom) tween.From();
			tween.SetUpdate(isIndependentUpdate).OnComplete(onComplete.Invoke);
		}

		public void DOPlay()
		{
			if (!Live()) Create();
			if (tween != null) tween.playing = true;
		}

		public void DOPause()
		{
			if (Live()) tween.playing = false;
		}

		// Also reached by SendMessage("DORestart", false).
		public void DORestart(bool fromHere = false)
		{
			if (!Live()) Create();
			else tween.Restart(fromHere, true);
		}

		// Reached by BroadcastMessage("DORewind", id): back to the start and paused; without an id, any animation.
		public void DORewind(string rewindId = null)
		{
			if (Live() && (rewindId == null || rewindId == id)) tween.Restart(false, false);
		}

		public void DOKill()
		{
			if (tween != null) tween.Kill();
			tween = null;
		}

		public void DORestartById(string restartId)
		{
			if (restartId == id) DORestart();
		}

		public void DORestartAllById(string restartId)
		{
			foreach (DOTweenAnimation a in all.ToArray()) if (a.id == restartId) a.DORestart();
		}
	}
}
