// Stand-in for DOTween 1.x (headless): Tween, Tweener and TweenerCore on the virtual clock of the UnityEngine stand-in.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast = 0, LocalAxisAdd = 3 }

	public enum Ease
	{
		Linear = 1, InSine, OutSine, OutQuad = 6, InQuint = 14, OutQuint, InExpo = 17, OutExpo, InOutElastic = 25, OutBounce = 30
	}

	/// <summary>
	/// A tween's timeline: an optional delay, then <c>loops</c> passes of <c>duration</c> seconds.
	/// Positions inside a pass run 0..duration (backwards on odd passes of a yoyo).
	/// </summary>
	public abstract class Tween
	{
		public object id;

		internal object target;
		internal float delay, duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal bool isRelative, autoKill = true, recyclable;
		internal TweenCallback onComplete, onKill;

		internal bool active = true, isPlaying, isSequenced, locked;
		internal bool startupDone, isComplete, completeFired, dead;
		internal float delayElapsed;
		internal bool delayComplete;
		internal float elapsed;          // time since the delay ended, over all passes
		internal int completedLoops;
		internal bool freshLoop;         // the pass has just begun: callbacks at its very start are due

		/// <summary>Length of the whole tween, delay included (infinite loops count once when nested).</summary>
		/// <summary>Frame times are sums of floats: a position this close to a boundary counts as on it.</summary>
		internal const float Epsilon = 1e-4f;

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

		/// <summary>Reads start values; false when the target is gone.</summary>
		internal abstract bool Startup();

		/// <summary>Moves inside one pass from position <paramref name="from"/> to <paramref name="to"/>.</summary>
		internal abstract void Render(float from, float to, bool fresh);

		/// <summary>Puts back the values the tween started from (a restarting parent does this).</summary>
		internal abstract void ApplyStart();

		internal virtual void ResetState()
		{
			elapsed = 0;
			completedLoops = 0;
			isComplete = false;
			completeFired = false;
			freshLoop = true;
		}

		internal virtual void BeginRestartLoop() { }

		/// <summary>Advances (forwards only) to <paramref name="to"/> seconds after the delay.</summary>
		internal void GotoElapsed(float to)
		{
			if (!active || isComplete || dead) return;
			if (!startupDone)
			{
				if (!Startup()) { dead = true; return; }
				startupDone = true;
				freshLoop = true;
			}
			int guard = 0;
			while (active && !dead)
			{
				float loopStart = completedLoops * duration;
				if (to >= loopStart + duration - Epsilon)
				{
					Step(elapsed - loopStart, duration);
					if (!active || dead) return;
					completedLoops++;
					if (loops >= 0 && completedLoops >= loops)
					{
						elapsed = duration * loops;
						isComplete = true;
						return;
					}
					elapsed = completedLoops * duration;
					if (loopType == LoopType.Restart) { BeginRestartLoop(); freshLoop = true; }
					if (++guard >= 1000 || (duration <= 0 && loops < 0)) return;
				}
				else
				{
					Step(elapsed - loopStart, to - loopStart);
					elapsed = to;
					return;
				}
			}
		}

		void Step(float a, float b)
		{
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
			{
				a = duration - a;
				b = duration - b;
			}
			bool fresh = freshLoop;
			freshLoop = false;
			Render(Math.Max(0, a), Math.Max(0, b), fresh);
		}

		/// <summary>One frame of a tween that is not nested in a sequence.</summary>
		internal void Update(float dt)
		{
			if (!delayComplete)
			{
				delayElapsed += dt;
				if (delayElapsed < delay - Epsilon) return;
				dt = Math.Max(0, delayElapsed - delay);
				delayComplete = true;
			}
			GotoElapsed(elapsed + dt);
			if (dead) { KillQuietly(); return; }
			if (!active || !isComplete) return;
			isPlaying = false;
			FireComplete();
			if (active && autoKill) DoKill(false);
		}

		/// <summary>Called by a parent sequence: the nested tween at <paramref name="local"/> seconds from its insert point.</summary>
		internal void GotoNested(float local)
		{
			if (dead || !active) return;
			float e = local - delay;
			if (e < 0)
			{
				if (!startupDone) return;
				e = 0;
			}
			if (e < elapsed) { ResetState(); }
			GotoElapsed(e);
			if (isComplete && !completeFired) FireComplete();
		}

		internal void FireComplete()
		{
			completeFired = true;
			DOTween.Fire(onComplete);
		}

		internal void Complete()
		{
			if (!active || isComplete || loops < 0) return;
			delayComplete = true;
			GotoElapsed(duration * loops);
			if (dead) { KillQuietly(); return; }
			if (isComplete && !completeFired)
			{
				isPlaying = false;
				FireComplete();
			}
		}

		internal void DoKill(bool complete)
		{
			if (!active) return;
			if (complete) Complete();
			if (!active) return;
			Deactivate();
			DOTween.Fire(onKill);
		}

		/// <summary>The target was destroyed: dropped without callbacks, as DOTween's safe mode does.</summary>
		internal void KillQuietly() => Deactivate();

		internal virtual void Deactivate()
		{
			active = false;
			isPlaying = false;
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { ease = Ease.OutQuad; }

		/// <summary>Sets the value for eased position <paramref name="e"/> (0 = start, 1 = end).</summary>
		internal abstract void Apply(float e);

		internal abstract bool Capture();

		bool TargetGone => target is UnityEngine.Object o && o == null;

		internal override bool Startup()
		{
			if (TargetGone) return false;
			try { return Capture(); }
			catch (Exception) { return false; }
		}

		internal override void Render(float from, float to, bool fresh)
		{
			float f = duration > 0 ? to / duration : 1f;
			Set(Easing.Evaluate(ease, f));
		}

		internal override void ApplyStart()
		{
			if (startupDone && !dead) Set(0f);
		}

		void Set(float e)
		{
			if (TargetGone) { dead = true; return; }
			try { Apply(e); }
			catch (Exception) { dead = true; }
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>A getter/setter tween. The value for an eased position comes from <c>evaluate</c>.</summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal DOGetter<T1> getter;
		internal DOSetter<T1> setter;
		internal T2 endValue;
		internal T1 startValue;
		internal Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
			Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = Math.Max(0, duration);
			this.evaluate = evaluate;
		}

		internal override bool Capture()
		{
			startValue = getter();
			return true;
		}

		internal override void Apply(float e) => setter(evaluate(this, e));
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
	public struct NoOptions { }
	public struct ColorOptions { }
	public struct VectorOptions { }
	public struct Vector3ArrayOptions { }
	public struct QuaternionOptions { }
}
