// Stand-in for DOTween 1.x (headless): Sequence, a timeline of nested tweens and callbacks driven only by itself.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float start;
			public Tween tween;          // a nested tween, or
			public TweenCallback callback;
			public float End => tween != null ? start + tween.FullDuration : start;
		}

		readonly List<Item> items = new List<Item>();
		float lastInsert;

		internal Sequence() { ease = Ease.Linear; }

		internal Sequence Add(float at, Tween t)
		{
			if (locked || t == null || !t.active || t.isSequenced || t == this) return this;
			t.isSequenced = true;
			t.locked = true;
			t.isPlaying = false;
			if (t.loops < 0) t.loops = 1;    // infinite loops are not allowed in a nested tween
			items.Add(new Item { start = at, tween = t });
			lastInsert = at;
			duration = Math.Max(duration, at + t.FullDuration);
			return this;
		}

		internal Sequence DoAppend(Tween t) => Add(duration, t);
		internal Sequence DoJoin(Tween t) => Add(lastInsert, t);
		internal Sequence DoInsert(float at, Tween t) => Add(Math.Max(0, at), t);

		internal Sequence DoAppendInterval(float interval)
		{
			if (locked) return this;
			lastInsert = duration;
			duration += Math.Max(0, interval);
			return this;
		}

		internal Sequence DoInsertCallback(float at, TweenCallback callback)
		{
			if (locked || callback == null) return this;
			at = Math.Max(0, at);
			items.Add(new Item { start = at, callback = callback });
			duration = Math.Max(duration, at);
			return this;
		}

		internal Sequence DoAppendCallback(TweenCallback callback) => DoInsertCallback(duration, callback);

		internal override bool Startup()
		{
			locked = true;
			// Stable order by start time: ties keep the order the items were added in.
			var sorted = new List<Item>(OrderByStart(items));
			items.Clear();
			items.AddRange(sorted);
			return true;
		}

		static List<Item> OrderByStart(List<Item> list)
		{
			var indexed = new List<(Item item, int order)>();
			for (int i = 0; i < list.Count; i++) indexed.Add((list[i], i));
			indexed.Sort((a, b) => a.item.start != b.item.start ? a.item.start.CompareTo(b.item.start) : a.order.CompareTo(b.order));
			return indexed.ConvertAll(x => x.item);
		}

		float Eased(float p)
		{
			if (ease == Ease.Linear || duration <= 0) return p;
			return duration * Easing.Evaluate(ease, p / duration);
		}

		internal override void Render(float from, float to, bool fresh)
		{
			from = Eased(from);
			to = Eased(to);
			bool forward = to >= from;
			float cur = from;
			if (forward)
			{
				for (int i = 0; i < items.Count && active; i++)
				{
					Item it = items[i];
					if (it.callback == null) continue;
					bool due = it.start > from && it.start <= to || fresh && it.start == from;
					if (!due) continue;
					RenderTweens(cur, it.start, true);
					if (!active) return;
					cur = it.start;
					DOTween.Fire(it.callback);
				}
			}
			else
			{
				for (int i = items.Count - 1; i >= 0 && active; i--)
				{
					Item it = items[i];
					if (it.callback == null) continue;
					if (!(it.start < from && it.start >= to)) continue;
					RenderTweens(cur, it.start, false);
					if (!active) return;
					cur = it.start;
					DOTween.Fire(it.callback);
				}
			}
			if (active) RenderTweens(cur, to, forward);
		}

		/// <summary>Brings every nested tween whose span meets [a, b] to position b, earliest first when going forward.</summary>
		void RenderTweens(float a, float b, bool forward)
		{
			float lo = Math.Min(a, b), hi = Math.Max(a, b);
			int n = items.Count;
			for (int k = 0; k < n && active; k++)
			{
				Item it = items[forward ? k : n - 1 - k];
				if (it.tween == null || it.tween.dead) continue;
				if (it.start > hi || it.End < lo) continue;
				float local = Math.Min(Math.Max(b - it.start, 0), it.tween.FullDuration);
				it.tween.GotoNested(local);
				// a nested tween whose target is gone kills the whole sequence, as DOTween's safe mode does
				if (it.tween.dead) { dead = true; KillQuietly(); return; }
			}
		}

		internal override void BeginRestartLoop()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				Tween t = items[i].tween;
				if (t == null || t.dead) continue;
				t.ResetState();
				t.ApplyStart();
			}
		}

		internal override void ResetState()
		{
			base.ResetState();
			foreach (Item it in items) it.tween?.ResetState();
		}

		internal override void ApplyStart()
		{
			for (int i = items.Count - 1; i >= 0; i--) items[i].tween?.ApplyStart();
		}

		internal override void Deactivate()
		{
			base.Deactivate();
			foreach (Item it in items)
				if (it.tween != null) it.tween.Deactivate();
		}
	}
}
