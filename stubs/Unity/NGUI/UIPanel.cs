// Stand-in for NGUI's panels and scroll views (headless): UIPanel, UIRoot, UIScrollView, UIDragScrollView, SpringPanel move transforms on the virtual clock.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public int depth { get => mDepth; set => mDepth = value; }
	public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }

	/// <summary>The size of the visible area in UI units: the screen as the UIRoot above scales it.</summary>
	public Vector2 GetViewSize()
	{
		for (Transform t = transform; t != null; t = t.parent)
			foreach (UIRoot root in t.gameObject.GetComponents<UIRoot>())
			{
				float h = root.activeHeight;
				return new Vector2(Screen.height > 0 ? h * Screen.width / Screen.height : h, h);
			}
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>Moves the panel and shifts its clip offset back by as much, so the same content stays in view.</summary>
	internal static void MoveTo(Transform t, Vector3 localPosition)
	{
		Vector3 delta = localPosition - t.localPosition;
		t.localPosition = localPosition;
		foreach (UIPanel p in t.gameObject.GetComponents<UIPanel>())
			p.clipOffset = new Vector2(p.clipOffset.x - delta.x, p.clipOffset.y - delta.y);
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight => manualHeight;
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	/// <summary>Called while the content coasts after a drag; nothing is dragged headless.</summary>
	public OnDragNotification onMomentumMove;

	[SerializeField] Vector3 mRestPosition;
	[SerializeField] bool mRestKnown;

	void Awake()
	{
		if (mRestKnown) return;
		mRestPosition = transform.localPosition;
		mRestKnown = true;
	}

	/// <summary>Scrolls back to the start: the panel returns to where it rested when created.</summary>
	public void ResetPosition()
	{
		foreach (SpringPanel sp in gameObject.GetComponents<SpringPanel>()) sp.enabled = false;
		if (!mRestKnown) Awake();
		UIPanel.MoveTo(transform, mRestPosition);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScrollView;

	/// <summary>The scroll view this object drags: as set, else the nearest one above.</summary>
	public UIScrollView scrollView
	{
		get
		{
			if (mScrollView != null) return mScrollView;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (UIScrollView sv in t.gameObject.GetComponents<UIScrollView>()) return sv;
			return null;
		}
		set => mScrollView = value;
	}
}

/// <summary>Springs a panel's transform to a target position, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.Own<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 now = transform.localPosition;
		Vector3 next = Vector3.Lerp(now, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if (Vector3.Distance(next, target) < 0.1f)
		{
			next = target;
			enabled = false;
		}
		UIPanel.MoveTo(transform, next);
	}
}
