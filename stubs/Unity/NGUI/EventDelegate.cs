// Stand-in for NGUI's EventDelegate and UIEventListener (headless): callback lists that run when an event fires.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback: either a delegate or, as a prefab wires it, a target behaviour and a method name.</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCachedCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Whether there is something alive to call.</summary>
	public bool isValid => mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));

	/// <summary>Runs the callback; an exception is logged, as Unity logs it, and the caller goes on.</summary>
	public bool Execute()
	{
		try
		{
			if (mCachedCallback != null)
			{
				// a delegate whose target behaviour was destroyed is not called
				if (mCachedCallback.Target is UnityEngine.Object o && o == null) return false;
				mCachedCallback();
				return true;
			}
			if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
			MethodInfo m = UnityEngine.Headless.Messages.Find(mTarget.GetType(), mMethodName, 0);
			if (m == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
			m.Invoke(mTarget, null);
			return true;
		}
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		catch (Exception e) { Debug.LogException(e); }
		return false;
	}

	/// <summary>Runs every callback of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var del = new EventDelegate(callback);
		list?.Add(del);
		return del;
	}
}

/// <summary>Per-object event delegates; a tap on the object calls onClick.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = NGUITools.Own<UIEventListener>(go);
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
