// Stand-in for DOTween 1.x (headless): settings, control and Transform shortcut extension methods.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static Sequence Append(this Sequence s, Tween t) => s?.DoAppend(t);
		public static Sequence Join(this Sequence s, Tween t) => s?.DoJoin(t);
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s?.DoInsert(atPosition, t);
		public static Sequence AppendInterval(this Sequence s, float interval) => s?.DoAppendInterval(interval);
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s?.DoAppendCallback(callback);
		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s?.DoInsertCallback(atPosition, callback);

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t == null || t.locked) return t;
			t.loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t == null || t.locked) return t;
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		/// <summary>The end value becomes start + end. As documented, it has no effect on a Sequence.</summary>
		public static T SetRelative<T>(this T t) where T : Tween => SetRelative(t, true);

		public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
		{
			if (t == null || t.startupDone || t is Sequence) return t;
			t.isRelative = isRelative;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t == null || t.locked) return t;
			t.delay = System.Math.Max(0, delay);
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			if (t != null) t.id = id;
			return t;
		}

		public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
		{
			if (t != null) t.recyclable = recyclable;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onKill = action;
			return t;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Starts or resumes the tween; a tween nested in a sequence is driven by the sequence only.</summary>
		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active && !t.isSequenced && !t.isComplete) t.isPlaying = true;
			return t;
		}

		public static void Kill(this Tween t, bool complete = false)
		{
			if (t != null && !t.isSequenced) t.DoKill(complete);
		}

		public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
	}

	public static class ShortcutExtensions
	{
		static T On<T>(T tween, Transform target) where T : Tween
		{
			tween.target = target;
			return tween;
		}

		static TweenerCore<float, float, FloatOptions> Axis(Transform target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
		{
			var t = DOTween.To(getter, setter, endValue, duration);
			if (snapping)
				t.evaluate = (tw, e) => (float)System.Math.Round(DOTween.Lerp(tw.startValue, tw.isRelative ? tw.startValue + tw.endValue : tw.endValue, e));
			return On(t, target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var t = DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
			t.evaluate = (tw, e) => DOTween.Lerp(tw.startValue, tw.isRelative ? tw.startValue + tw.endValue : tw.endValue, e, snapping);
			return On(t, target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			Axis(target, () => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				p.x = x;
				target.localPosition = p;
			}, endValue, duration, snapping);

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			Axis(target, () => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				p.y = y;
				target.localPosition = p;
			}, endValue, duration, snapping);

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			On(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);

		public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
			Axis(target, () => target.localScale.x, x =>
			{
				Vector3 s = target.localScale;
				s.x = x;
				target.localScale = s;
			}, endValue, duration, false);

		/// <summary>LocalAxisAdd turns by <paramref name="endValue"/> degrees about the local axes; Fast turns to those Euler angles.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, q => target.localRotation = q, endValue, duration,
				mode == RotateMode.LocalAxisAdd
					? (tw, e) => tw.startValue * Quaternion.Euler(tw.endValue * e)
					: (tw, e) =>
					{
						// Fast lerps the Euler angles straight from the start reading, which Unity
						// gives in 0..360, so a turn from 350 to 10 degrees goes 340 degrees back
						// through 180 in this stub, unlike DOTween's Fast mode, which takes the
						// short 20-degree way round.
						Vector3 from = tw.startValue.eulerAngles;
						Vector3 to = tw.isRelative ? from + tw.endValue : tw.endValue;
						return Quaternion.Euler(DOTween.Lerp(from, to, e, false));
					});
			return On(DOTween.Register(t), target);
		}

		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
		{
			var t = new TweenerCore<Vector3, Vector3[], Vector3ArrayOptions>(() => target.localPosition, v => target.localPosition = v, new[] { punch }, duration,
				(tw, e) => tw.startValue + DOTween.PunchOffset(tw.endValue[0], e, vibrato, elasticity, snapping));
			t.ease = Ease.Linear;
			return On(DOTween.Register(t), target);
		}
	}
}
