// Stand-in for NGUI's layout containers (headless): UIGrid, UITable and UIWrapContent order and place their children.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool mReposition;

	/// <summary>Set to true to lay the children out again on the next Update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() => Reposition();

	void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>The children in layout order: by name when sorted, else in sibling order; active ones only unless hideInactive is off.</summary>
	public List<Transform> GetChildList() => NGUITools.ChildList(transform, sorting != Sorting.None, hideInactive);

	/// <summary>Takes a child out of the grid (off its parent) and lays out the rest.</summary>
	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.parent = null;
		Reposition();
		return true;
	}

	/// <summary>Places the children cell by cell, cellWidth by cellHeight, wrapping after maxPerLine, aligned to the pivot.</summary>
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		var cells = new Vector2[list.Count];
		float maxX = 0f, minY = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			cells[i] = arrangement == Arrangement.Horizontal
				? new Vector2(along * cellWidth, -across * cellHeight)
				: new Vector2(across * cellWidth, -along * cellHeight);
			maxX = Mathf.Max(maxX, cells[i].x);
			minY = Mathf.Min(minY, cells[i].y);
		}
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		for (int i = 0; i < list.Count; i++)
		{
			float z = list[i].localPosition.z;
			list[i].localPosition = new Vector3(cells[i].x - po.x * maxX, cells[i].y - (1f - po.y) * minY, z);
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public UIGrid.Sorting sorting = UIGrid.Sorting.None;
	public bool hideInactive = true;

	bool mReposition;

	/// <summary>Set to true to lay the children out again on the next Update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() => Reposition();

	void Update()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList() => NGUITools.ChildList(transform, sorting != UIGrid.Sorting.None, hideInactive);

	/// <summary>Places the children in rows of `columns` (0: one row), each cell as large as its widgets, top-left first.</summary>
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
		var bounds = list.Select(t => NGUIMath.CalculateRelativeWidgetBounds(t)).ToArray();
		int rows = (list.Count + cols - 1) / cols;
		var colWidth = new float[cols];
		var rowHeight = new float[Mathf.Max(rows, 1)];
		for (int i = 0; i < list.Count; i++)
		{
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
		}
		for (int i = 0; i < list.Count; i++)
		{
			int c = i % cols, r = i / cols;
			float x = c * padding.x, y = -r * padding.y;
			for (int k = 0; k < c; k++) x += colWidth[k];
			for (int k = 0; k < r; k++) y -= rowHeight[k];
			float z = list[i].localPosition.z;
			list[i].localPosition = new Vector3(x - bounds[i].min.x, y - bounds[i].max.y, z);
		}
	}
}

/// <summary>A pooled scroll list: lays its children out itemSize apart and asks onInitializeItem to fill each.</summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex;
	public int maxIndex;

	OnInitializeItem mOnInitializeItem;
	bool mStarted;
	bool mReposition;

	/// <summary>Fills the items; set after the list has started, the items are filled again on the next Update.</summary>
	public OnInitializeItem onInitializeItem
	{
		get => mOnInitializeItem;
		set { mOnInitializeItem = value; if (mStarted) mReposition = true; }
	}

	void Start()
	{
		mStarted = true;
		SortBasedOnScrollMovement();
	}

	void Update()
	{
		if (mReposition) SortBasedOnScrollMovement();
	}

	/// <summary>Lays the active children out in a row, itemSize apart, and initializes each (minIndex..maxIndex bounds
	/// only the scrolling, which is not done headless).</summary>
	public void SortBasedOnScrollMovement()
	{
		mReposition = false;
		List<Transform> list = NGUITools.ChildList(transform, false, true);
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			t.localPosition = new Vector3(i * itemSize, 0f, t.localPosition.z);
			if (mOnInitializeItem != null) mOnInitializeItem(t.gameObject, i, i);
		}
	}
}
