// Stand-in for DOTween 1.x (headless): the DOTween entry point and tween engine, advanced once a frame by the virtual clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static AutoPlay defaultAutoPlay = AutoPlay.All;

		static readonly List<Tween> tweens = new List<Tween>();
		static bool tickerAdded;

		internal static T Register<T>(T t) where T : Tween
		{
			if (!tickerAdded)
			{
				tickerAdded = true;
				UnityEngine.Headless.Loop.AddTicker(Tick);
				UnityEngine.Headless.Loop.OnReset(() =>
				{
					foreach (Tween x in tweens) x.Deactivate();
					tweens.Clear();
					defaultAutoPlay = AutoPlay.All;
				});
			}
			t.isPlaying = defaultAutoPlay == AutoPlay.All
				|| defaultAutoPlay == AutoPlay.AutoPlaySequences && t is Sequence
				|| defaultAutoPlay == AutoPlay.AutoPlayTweeners && t is Tweener;
			tweens.Add(t);
			return t;
		}

		static void Tick()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in tweens.ToArray())
				if (t.active && t.isPlaying && !t.isSequenced) t.Update(dt);
			tweens.RemoveAll(t => !t.active);
		}

		/// <summary>Runs a callback; an exception is logged as Unity would log it, and the tweens go on.</summary>
		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static IEnumerable<Tween> Roots(object targetOrId)
		{
			foreach (Tween t in tweens.ToArray())
				if (t.active && !t.isSequenced && (Equals(targetOrId, t.id) || Equals(targetOrId, t.target)))
					yield return t;
		}

		public static Sequence Sequence() => Register(new Sequence());

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			Register(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration,
				(t, e) => Lerp(t.startValue, t.isRelative ? t.startValue + t.endValue : t.endValue, e)));

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
			Register(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (t, e) =>
			{
				int to = t.isRelative ? t.startValue + t.endValue : t.endValue;
				return e == 1f ? to : (int)Math.Round(t.startValue + (to - t.startValue) * (double)e);
			}));

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
			Register(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration,
				(t, e) => Lerp(t.startValue, t.isRelative ? t.startValue + t.endValue : t.endValue, e)));

		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			Register(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration,
				(t, e) => Lerp(t.startValue, t.isRelative ? t.startValue + t.endValue : t.endValue, e, false)));

		public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) =>
			Register(new TweenerCore<Vector4, Vector4, VectorOptions>(getter, setter, endValue, duration,
				(t, e) => Lerp(t.startValue, t.isRelative ? t.startValue + t.endValue : t.endValue, e)));

		/// <summary>Tweens only the alpha; red, green and blue are read afresh each frame and left as they are.</summary>
		public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
			Register(new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration, (t, e) =>
			{
				Color c = t.getter();
				c.a = Lerp(t.startValue.a, t.isRelative ? t.startValue.a + t.endValue.a : t.endValue.a, e);
				return c;
			}));

		/// <summary>Shakes away from the start along <paramref name="direction"/>, dying out to end exactly where it began.</summary>
		public static TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1)
		{
			var tw = new TweenerCore<Vector3, Vector3[], Vector3ArrayOptions>(getter, setter, new[] { direction }, duration,
				(t, e) => t.startValue + PunchOffset(t.endValue[0], e, vibrato, elasticity, false));
			tw.ease = Ease.Linear;
			return Register(tw);
		}

		internal static Vector3 PunchOffset(Vector3 punch, float e, int vibrato, float elasticity, bool snapping)
		{
			if (e <= 0 || e >= 1) return Vector3.zero;
			float swings = Math.Max(1, vibrato) + 0.5f;   // half a swing more, so the shake is not in step with the frames
			float wave = (float)Math.Sin(e * swings * Math.PI);
			if (wave < 0) wave *= Mathf.Clamp01(elasticity);   // elasticity 0: never goes past the start
			Vector3 v = punch * (wave * (1 - e));
			return snapping ? Snap(v) : v;
		}

		/// <summary>
		/// A null argument matches every root tween whose id or target is null, so all of those are
		/// killed and counted in this stub, unlike DOTween, which returns 0 at once for null.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in Roots(targetOrId)) { t.DoKill(complete); n++; }
			return n;
		}

		/// <summary>The live tweens with this id, or null when there are none (as DOTween answers).</summary>
		public static List<Tween> TweensById(object id, bool playingOnly = false)
		{
			// A null id gathers the live tweens whose id is null in this stub, unlike DOTween,
			// which returns null for a null id.
			var list = new List<Tween>();
			foreach (Tween t in tweens)
				if (t.active && !t.isSequenced && Equals(id, t.id) && (!playingOnly || t.isPlaying))
					list.Add(t);
			return list.Count > 0 ? list : null;
		}

		public static int PauseAll()
		{
			int n = 0;
			foreach (Tween t in tweens)
				if (t.active && !t.isSequenced && t.isPlaying) { t.isPlaying = false; n++; }
			return n;
		}

		public static int PlayAll()
		{
			int n = 0;
			foreach (Tween t in tweens)
				if (t.active && !t.isSequenced && !t.isPlaying && !t.isComplete) { t.isPlaying = true; n++; }
			return n;
		}

		internal static float Lerp(float a, float b, float e) => e == 1f ? b : a + (b - a) * e;

		internal static Color Lerp(Color a, Color b, float e) =>
			e == 1f ? b : new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float e, bool snapping)
		{
			Vector3 v = e == 1f ? b : new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
			return snapping ? Snap(v) : v;
		}

		internal static Vector4 Lerp(Vector4 a, Vector4 b, float e) =>
			e == 1f ? b : new Vector4(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e), Lerp(a.w, b.w, e));

		internal static Vector3 Snap(Vector3 v) =>
			new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
	}

	/// <summary>Ease curves: position 0..1 to eased 0..1 (overshooting for elastic). Linear is exact.</summary>
	internal static class Easing
	{
		internal static float Evaluate(Ease ease, float t)
		{
			if (t <= 0) return 0;
			if (t >= 1) return 1;
			double x = t;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
				case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
				case Ease.OutQuad: return (float)(1 - (1 - x) * (1 - x));
				case Ease.InQuint: return (float)Math.Pow(x, 5);
				case Ease.OutQuint: return (float)(1 - Math.Pow(1 - x, 5));
				case Ease.InExpo: return (float)Math.Pow(2, 10 * (x - 1));
				case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * x));
				case Ease.OutBounce: return (float)Bounce(x);
				case Ease.InOutElastic:
				{
					double w = 2 * Math.PI / 4.5;
					return x < 0.5
						? (float)(-Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * w) / 2)
						: (float)(Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * w) / 2 + 1);
				}
				// Every ease not named above, such as InQuad, InOutQuad or InOutSine, comes out as
				// the OutQuad curve in this stub, unlike DOTween, which evaluates each ease by its
				// own formula; InQuad at 0.5, for example, gives 0.75 here instead of 0.25.
				default: return (float)(1 - (1 - x) * (1 - x));
			}
		}

		static double Bounce(double x)
		{
			const double k = 7.5625, d = 2.75;
			if (x < 1 / d) return k * x * x;
			if (x < 2 / d) { x -= 1.5 / d; return k * x * x + 0.75; }
			if (x < 2.5 / d) { x -= 2.25 / d; return k * x * x + 0.9375; }
			x -= 2.625 / d;
			return k * x * x + 0.984375;
		}
	}
}
