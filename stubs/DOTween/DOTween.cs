// Stand-in for the DOTween plugin (DG.Tweening): tweens kept in a list and advanced each frame by a hidden driver object.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad, InCubic }

	public class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool isIndependentUpdate, active = true;
		internal TweenCallback onComplete;
		internal Action<float> apply;

		internal void Finish(bool complete)
		{
			if (!active) return;
			active = false;
			DOTween.tweens.Remove(this);
			if (!complete) return;
			apply(1f);
			if (onComplete != null) onComplete();
		}

		internal static float Eval(Ease e, float t)
		{
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InCubic: return t * t * t;
				default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	public class Tweener : Tween { }

	public class TweenParams
	{
		Ease ease = Ease.OutQuad;
		bool isIndependentUpdate;
		TweenCallback onComplete;

		public TweenParams SetEase(Ease e) { ease = e; return this; }
		public TweenParams SetUpdate(bool independent) { isIndependentUpdate = independent; return this; }
		public TweenParams OnComplete(TweenCallback action) { onComplete = action; return this; }

		internal void Apply(Tween t) { t.ease = ease; t.isIndependentUpdate = isIndependentUpdate; t.onComplete = onComplete; }
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static TweenDriver driver;

		public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
		{
			// The start value is read when the tween is made here, while DOTween reads it when the
			// tween starts on its first update.
			int start = getter();
			return Add(null, duration, t => setter((int)Math.Round(start + (endValue - start) * t)));
		}

		internal static Tweener Add(object target, float duration, Action<float> apply)
		{
			if (!driver)
			{
				var go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<TweenDriver>();
			}
			var tween = new Tweener { target = target, duration = duration, apply = apply };
			tweens.Add(tween);
			return tween;
		}

		static void ResetStatics() { tweens.Clear(); driver = null; }

		internal static void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				// Tweens whose target was destroyed are killed, as the plugin's safe mode does.
				if (t.target is Object o && !o) { t.Finish(false); continue; }
				t.elapsed += t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.elapsed >= t.duration) { t.Finish(true); continue; }
				t.apply(Tween.Eval(t.ease, t.elapsed / t.duration));
			}
		}
	}

	class TweenDriver : MonoBehaviour
	{
		void Update() { DOTween.Update(); }
	}

	public class WaitForCompletion : CustomYieldInstruction
	{
		readonly Tween tween;
		public WaitForCompletion(Tween t) { tween = t; }
		public override bool keepWaiting { get { return tween.active; } }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetAs<T>(this T t, TweenParams p) where T : Tween { p.Apply(t); return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false) { if (t != null) t.Finish(complete); }
		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new WaitForCompletion(t); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			// Same early read of the start value as in To.
			Vector3 start = target.position;
			return DOTween.Add(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localScale;
			return DOTween.Add(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			var killed = DOTween.tweens.FindAll(t => ReferenceEquals(t.target, target));
			foreach (var t in killed) t.Finish(complete);
			return killed.Count;
		}
	}
}
