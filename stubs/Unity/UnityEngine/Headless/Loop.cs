// Stand-in for Unity's player loop (headless): frames on a virtual clock, messages, coroutines, invokes, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Headless
{
	public static class Loop
	{
		public const int FramesPerSecond = 30;

		public static int frame { get; private set; }
		public static float time => frame / (float)FramesPerSecond;

		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>();
		static readonly List<Action> tickers = new List<Action>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static bool inEndOfFrame;

		/// <summary>Exceptions the game threw inside messages, coroutines and invokes (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
			public float repeat;
		}

		/// <summary>Runs tick once every frame after all Update calls.</summary>
		public static void AddTicker(Action tick) => tickers.Add(tick);

		/// <summary>Runs frames for the given virtual seconds.</summary>
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond));
			for (int i = 0; i < n && !quitRequested; i++) Frame();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, invokes, coroutines, tickers, end of frame, destroys.</summary>
		public static void Frame()
		{
			frame++;
			Input.BeginFrame();
			RunPendingStarts();
			// FixedUpdate runs exactly once per frame here, unlike Unity, where it runs on its own
			// fixed timestep, zero or more times per frame.
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b)) Messages.Send(b, "FixedUpdate");
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b)) Messages.Send(b, "Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.finished || c.endOfFrame || c.inner != null) continue;
				if (c.www != null) { if (c.www.isDone) Step(c); }
				else if (c.resumeTime >= 0) { if (time + 1e-4f >= c.resumeTime) Step(c); }
				else if (c.resumeFrame <= frame) Step(c);
			}
			foreach (Action tick in tickers.ToArray()) Guard(tick);
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b)) Messages.Send(b, "LateUpdate");
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.finished && c.endOfFrame) Step(c);
			inEndOfFrame = false;
			foreach (var d in destroyQueue.ToArray())
				if (d.at <= time + 1e-4f) { destroyQueue.Remove(d); d.obj.DestroyNow(); }
			Scene.LoadPendingLevel();
			WWW.CompletePending();
		}

		static bool Live(Behaviour b) => !b.destroyed && b.started && b.enabled && b.owner != null && b.owner.activeInHierarchy;

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Register(Behaviour b) => behaviours.Add(b);

		internal static void Forget(Component c)
		{
			if (c is Behaviour b)
			{
				behaviours.Remove(b);
				pendingStart.Remove(b);
			}
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.target == mb);
			}
		}

		/// <summary>The object has become active in the hierarchy: Awake once, then OnEnable if enabled.</summary>
		internal static void Activate(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake");
				if (b.destroyed || !b.owner.activeInHierarchy) return;
			}
			if (b.enabled) Enabled(b);
		}

		internal static void Deactivate(Behaviour b)
		{
			if (b.awoken && b.enabled) Messages.Send(b, "OnDisable");
			if (b is MonoBehaviour mb) StopCoroutines(mb, c => true);
		}

		internal static void Enabled(Behaviour b)
		{
			Messages.Send(b, "OnEnable");
			if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
		}

		static void RunPendingStarts()
		{
			while (pendingStart.Count > 0)
			{
				Behaviour b = pendingStart[0];
				pendingStart.RemoveAt(0);
				if (b.destroyed || b.started || !b.enabled || !b.owner.activeInHierarchy) continue;
				b.started = true;
				Messages.Send(b, "Start");
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (!destroyQueue.Any(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, time + delay));
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.owner == null || !owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.finished) return;
			c.endOfFrame = false;
			c.www = null;
			c.inner = null;
			c.resumeTime = -1;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.finished) return;
			if (!more) { Finish(c); return; }
			object y = c.routine.Current;
			switch (y)
			{
				case WaitForSeconds w:
					c.resumeTime = time + w.seconds;
					if (w.seconds <= 0) { c.resumeTime = -1; c.resumeFrame = frame + 1; }
					break;
				case WaitForEndOfFrame _:
					if (inEndOfFrame) c.resumeFrame = frame + 1; // next frame's end
					else c.endOfFrame = true;
					break;
				case WWW www:
					c.www = www;
					break;
				case Coroutine inner:
					if (!inner.finished) c.inner = inner;
					else c.resumeFrame = frame + 1;
					break;
				case IEnumerator nested:
					Coroutine n = StartCoroutine(c.owner, nested, null);
					if (n != null && !n.finished) c.inner = n;
					else c.resumeFrame = frame + 1;
					break;
				default:
					c.resumeFrame = frame + 1;
					break;
			}
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			coroutines.Remove(c);
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.inner == c) Step(waiting);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c))
				{
					c.finished = true;
					coroutines.Remove(c);
				}
		}

		// --- invokes ---

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, at = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method) =>
			invokes.Any(i => i.target == (object)target && i.method == method);

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.at > time + 1e-4f) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.at = Math.Max(i.at + i.repeat, time + 1e-3f);
				else invokes.Remove(i);
				if (!Messages.Send(i.target, i.method))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

		/// <summary>Sends a message with one argument to every live behaviour, as Unity does for application events.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.owner.activeInHierarchy && b.enabled)
					if (arg == null) Messages.Send(b, message); else Messages.Send(b, message, arg);
		}

		/// <summary>Forgets the whole world: for a fresh start in the same process (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject root in Scene.Roots().ToArray()) root.DestroyNow();
			behaviours.Clear();
			pendingStart.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			Exceptions.Clear();
			quitRequested = false;
			frame = 0;
			foreach (Action a in resetHooks.ToArray()) a();
		}

		static readonly List<Action> resetHooks = new List<Action>();

		/// <summary>Runs reset on Loop.Reset: stand-ins with static state register here.</summary>
		public static void OnReset(Action reset) => resetHooks.Add(reset);
	}
}
