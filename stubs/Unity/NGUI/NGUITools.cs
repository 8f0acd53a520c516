// Stand-in for NGUI's helpers (headless): NGUITools, NGUIMath, NGUIDebug, and fonts and atlases as plain assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Activates or deactivates the object. Activating an object whose children are all inactive activates
	/// them too, down the tree, as NGUI does.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		if (t.childCount == 0) return;
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) return;
		foreach (Transform child in t) Activate(child);
	}

	/// <summary>Instantiates the prefab under the parent, on its layer, at local zero with scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Takes the object off its parent at once (so layouts no longer see it), then destroys it.</summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	/// <summary>Adds to the depth of the panels below the object if it has a panel (1), else of its widgets (2); 0 if none.</summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		if (Own<UIPanel>(go) != null)
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true)) p.depth += adjustment;
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets) w.depth += adjustment;
		return widgets.Length > 0 ? 2 : 0;
	}

	/// <summary>The component on the object itself, never adding one (a prefab stand-in would add it on GetComponent).</summary>
	internal static T Own<T>(GameObject go) where T : class => go == null ? null : go.GetComponents<T>().FirstOrDefault();

	/// <summary>The component on the object, else the first one below it; never adds one.</summary>
	internal static T OwnOrBelow<T>(GameObject go) where T : class =>
		Own<T>(go) ?? (go == null ? null : go.GetComponentsInChildren<T>(true).FirstOrDefault());

	/// <summary>The children of a layout: active ones (unless inactive ones count), by name if sorted, else in sibling order.</summary>
	internal static List<Transform> ChildList(Transform parent, bool byName, bool activeOnly)
	{
		var list = new List<Transform>();
		foreach (Transform child in parent)
			if (!activeOnly || child.gameObject.activeSelf) list.Add(child);
		if (byName) list = list.OrderBy(t => t.name, StringComparer.Ordinal).ToList(); // stable: equal names keep sibling order
		return list;
	}

	/// <summary>Runs an event handler; an exception is logged, as Unity logs it, and the caller goes on.</summary>
	internal static void Run(Action handler)
	{
		try { handler(); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		catch (Exception e) { Debug.LogException(e); }
	}
}

public static class NGUIMath
{
	/// <summary>The world-space box around the enabled widgets on active objects at and below the transform.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		bool any = false;
		var b = new Bounds(trans.position, Vector3.zero);
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 corner in Corners(w))
			{
				Vector3 p = w.transform.TransformPoint(corner);
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	/// <summary>The box around the widgets at and below the transform, in its own space.</summary>
	internal static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		bool any = false;
		var b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 corner in Corners(w))
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	// a widget's corners in its own space: it is centred on its transform
	static Vector3[] Corners(UIWidget w)
	{
		float x = w.width * 0.5f, y = w.height * 0.5f;
		return new[] { new Vector3(-x, -y, 0f), new Vector3(-x, y, 0f), new Vector3(x, y, 0f), new Vector3(x, -y, 0f) };
	}

	/// <summary>Where the pivot sits in a box, from (0,0) bottom-left to (1,1) top-right.</summary>
	internal static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		float x = pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom ? 0.5f
			: pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight ? 1f : 0f;
		float y = pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right ? 0.5f
			: pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight ? 0f : 1f;
		return new Vector2(x, y);
	}
}

public static class NGUIDebug
{
	public static void Log(params object[] objs) => Debug.Log(string.Join(", ", objs.Select(o => o == null ? "null" : o.ToString())));
}

/// <summary>A bitmap font asset; nothing is drawn, so it only holds its material and replacement.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] Material mMat;
	UIFont mReplacement;

	public Material material
	{
		get => mReplacement != null ? mReplacement.material : mMat;
		set => mMat = value;
	}

	public UIFont replacement { get => mReplacement; set => mReplacement = value == this ? null : value; }
}

/// <summary>A sprite atlas asset; sprites are not drawn, so it holds nothing.</summary>
public class UIAtlas : MonoBehaviour { }
