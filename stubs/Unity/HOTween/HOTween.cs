// Stand-in for HOTween 1.x (headless): property tweens by name (reflection) and sequences on the virtual clock of the UnityEngine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// HOTween's EaseType has many more curves; this stub has only these two, and any value other
	/// than Linear is rendered as an ease-out quad.
	/// </summary>
	public enum EaseType { Linear, EaseOutQuad }

	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	/// <summary>
	/// Empty in this stub, unlike HOTween, whose interface declares the playback members (play,
	/// pause, kill and the like) of tweens and sequences.
	/// </summary>
	public interface IHOTweenComponent { }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal float delay;
		internal EaseType ease = EaseType.EaseOutQuad;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
			return this;
		}

		public TweenParms Delay(float p_delay) { delay = Math.Max(0, p_delay); return this; }
		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
	}

	public class SequenceParms
	{
		internal int loops = 1;
		public SequenceParms Loops(int p_loops) { loops = p_loops == 0 ? 1 : p_loops; return this; }
	}

	public static class HOTween
	{
		static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();
		static bool tickerAdded;

		internal static void Register(ABSTweenComponent c)
		{
			if (!tickerAdded)
			{
				tickerAdded = true;
				UnityEngine.Headless.Loop.AddTicker(Tick);
				UnityEngine.Headless.Loop.OnReset(() =>
				{
					foreach (ABSTweenComponent x in running) x.Kill();
					running.Clear();
				});
			}
			running.Add(c);
		}

		static void Tick()
		{
			float dt = Time.deltaTime;
			foreach (ABSTweenComponent c in running.ToArray())
				if (!c.killed && c.isPlaying && !c.nested) c.Update(dt);
			running.RemoveAll(c => c.killed);
		}

		internal static void Fire(TweenDelegate.TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>Starts at once: tweens <paramref name="p_target"/>'s named properties or fields to the given values.</summary>
		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			var t = new Tweener(p_target, p_duration, p_parms ?? new TweenParms());
			Register(t);
			t.isPlaying = true;
			return t;
		}

		/// <summary>Kills a tween or sequence, or every tween on a target together with the sequences holding one.</summary>
		public static int Kill(object p_target)
		{
			if (p_target == null) return 0;
			int n = 0;
			foreach (ABSTweenComponent c in running.ToArray())
			{
				if (c.killed || c.nested) continue;
				if (ReferenceEquals(c, p_target) || c.Uses(p_target)) { c.Kill(); n++; }
			}
			return n;
		}
	}

	public class Tweener : ABSTweenComponent
	{
		readonly object target;
		readonly TweenParms parms;
		MemberInfo[] members;
		object[] starts;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.parms = parms;
			this.duration = Math.Max(0, duration);
			delay = parms.delay;
			onComplete = parms.onComplete;
		}

		internal override bool Uses(object t) => ReferenceEquals(target, t);

		bool TargetGone => target == null || target is UnityEngine.Object o && o == null;

		bool Startup()
		{
			if (TargetGone) return false;
			try
			{
				Type type = target.GetType();
				members = new MemberInfo[parms.props.Count];
				starts = new object[members.Length];
				for (int i = 0; i < members.Length; i++)
				{
					members[i] = Find(type, parms.props[i].Key);
					if (members[i] == null) return false;
					starts[i] = Get(members[i]);
				}
				return true;
			}
			catch (Exception) { return false; }
		}

		/// <summary>The most derived public property or field of that name (a hiding member wins).</summary>
		static MemberInfo Find(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return f;
			}
			return null;
		}

		object Get(MemberInfo m) => m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target);

		void Set(MemberInfo m, object v)
		{
			if (m is PropertyInfo p) p.SetValue(target, v);
			else ((FieldInfo)m).SetValue(target, v);
		}

		internal override void Render(float position)
		{
			if (dead) return;
			if (!started)
			{
				if (!Startup()) { dead = true; return; }
				started = true;
			}
			if (TargetGone) { dead = true; return; }
			float f = duration > 0 ? Math.Min(1f, Math.Max(0f, position / duration)) : 1f;
			float e = f >= 1 ? 1f : parms.ease == EaseType.Linear ? f : 1 - (1 - f) * (1 - f);
			try
			{
				for (int i = 0; i < members.Length; i++)
					Set(members[i], Lerp(starts[i], parms.props[i].Value, e));
			}
			catch (Exception) { dead = true; }
		}

		internal override void ApplyStart()
		{
			if (!started || dead) return;
			try
			{
				for (int i = 0; i < members.Length; i++) Set(members[i], starts[i]);
			}
			catch (Exception) { dead = true; }
		}

		/// <summary>
		/// Only float, int, Color and Vector2/3/4 are blended here, whereas HOTween also tweens
		/// values such as Quaternion, Rect and string through its plugins.
		/// </summary>
		static object Lerp(object a, object b, float e)
		{
			if (e >= 1) return b;
			float L(float x, float y) => x + (y - x) * e;
			switch (a)
			{
				case float x when b is float y: return L(x, y);
				case int x when b is int y: return (int)Math.Round(L(x, y));
				case Color x when b is Color y: return new Color(L(x.r, y.r), L(x.g, y.g), L(x.b, y.b), L(x.a, y.a));
				case Vector2 x when b is Vector2 y: return new Vector2(L(x.x, y.x), L(x.y, y.y));
				case Vector3 x when b is Vector3 y: return new Vector3(L(x.x, y.x), L(x.y, y.y), L(x.z, y.z));
				case Vector4 x when b is Vector4 y: return new Vector4(L(x.x, y.x), L(x.y, y.y), L(x.z, y.z), L(x.w, y.w));
				default: return a;   // a type that cannot be blended jumps to its end value at the end
			}
		}
	}

	public class Sequence : ABSTweenComponent
	{
		sealed class Item
		{
			public float start;
			public ABSTweenComponent tween;
			public TweenDelegate.TweenCallback callback;
		}

		readonly List<Item> items = new List<Item>();

		/// <summary>Sequences are created paused: they start with Play.</summary>
		public Sequence() : this(new SequenceParms()) { }

		public Sequence(SequenceParms p_parms)
		{
			loops = (p_parms ?? new SequenceParms()).loops;
			HOTween.Register(this);
		}

		/// <summary>Adds the tween after everything already in the sequence; returns the sequence's new length.</summary>
		public float Append(IHOTweenComponent p_twMember)
		{
			if (p_twMember is ABSTweenComponent t && !t.killed && !t.nested && !started && t != this)
			{
				t.nested = true;
				t.isPlaying = false;
				items.Add(new Item { start = duration, tween = t });
				duration += t.delay + t.duration;
			}
			return duration;
		}

		public float AppendCallback(TweenDelegate.TweenCallback p_callback)
		{
			if (p_callback != null && !started) items.Add(new Item { start = duration, callback = p_callback });
			return duration;
		}

		internal override bool Uses(object t)
		{
			foreach (Item it in items)
				if (it.tween != null && (ReferenceEquals(it.tween, t) || it.tween.Uses(t))) return true;
			return false;
		}

		internal override void Render(float position)
		{
			float from = started ? lastPosition : 0;
			bool fresh = !started || freshLoop;
			started = true;
			freshLoop = false;
			foreach (Item it in items)
			{
				if (killed) return;
				if (it.callback != null)
				{
					if (it.start > from && it.start <= position || fresh && it.start == from)
					{
						RenderTweens(it.start);
						if (killed) return;
						HOTween.Fire(it.callback);
					}
				}
			}
			if (!killed) RenderTweens(position);
			lastPosition = position;
		}

		void RenderTweens(float position)
		{
			foreach (Item it in items)
			{
				if (killed) return;
				ABSTweenComponent t = it.tween;
				if (t == null || t.dead || it.start > position) continue;
				float local = position - it.start - t.delay;
				if (local < 0) continue;
				if (t.isComplete) continue;
				t.Render(Math.Min(local, t.duration));
				if (local >= t.duration && !t.dead)
				{
					t.isComplete = true;
					HOTween.Fire(t.onComplete);
				}
			}
		}

		internal override void BeginLoop()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				ABSTweenComponent t = items[i].tween;
				if (t == null) continue;
				t.isComplete = false;
				t.ApplyStart();
			}
			lastPosition = 0;
			freshLoop = true;
		}

		internal override void ApplyStart()
		{
			for (int i = items.Count - 1; i >= 0; i--) items[i].tween?.ApplyStart();
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Item it in items) it.tween?.Kill();
		}
	}
}

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		internal float duration, delay;
		internal int loops = 1;
		internal bool isPlaying, killed, nested, isComplete, started, dead, freshLoop, delayDone;
		internal float delayElapsed, elapsed, lastPosition;
		internal int completedLoops;
		internal TweenDelegate.TweenCallback onComplete;

		/// <summary>When true (the default) the tween is killed once complete.</summary>
		public bool autoKillOnComplete { get; set; } = true;

		/// <summary>
		/// Play is the only public playback call in this stub, while HOTween's tweens and sequences
		/// also offer Pause, Rewind, Restart, Complete and Kill.
		/// </summary>
		public void Play()
		{
			if (!killed && !nested && !isComplete) isPlaying = true;
		}

		internal virtual bool Uses(object target) => false;
		internal abstract void Render(float position);
		internal abstract void ApplyStart();
		internal virtual void BeginLoop() { }

		internal virtual void Kill()
		{
			killed = true;
			isPlaying = false;
		}

		internal void Update(float dt)
		{
			if (!delayDone)
			{
				delayElapsed += dt;
				if (delayElapsed < delay - 1e-4f) return;
				dt = Math.Max(0, delayElapsed - delay);
				delayDone = true;
			}
			elapsed += dt;
			int guard = 0;
			while (!killed && !dead)
			{
				float loopEnd = (completedLoops + 1) * duration;
				if (elapsed < loopEnd - 1e-4f) { Render(elapsed - completedLoops * duration); break; }
				Render(duration);
				if (killed || dead) break;
				completedLoops++;
				if (loops >= 0 && completedLoops >= loops)
				{
					isComplete = true;
					isPlaying = false;
					HOTween.Fire(onComplete);
					if (!killed && autoKillOnComplete) Kill();
					return;
				}
				BeginLoop();
				if (++guard >= 1000 || duration <= 0) break;
			}
			if (dead && !killed) Kill();   // the target was destroyed: dropped quietly
		}
	}
}
