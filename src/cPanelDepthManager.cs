/*
 * Assigns NGUI panel depths so each pushed panel hierarchy draws above the ones already open. A
 * push rebases the root panel to topPanelDepth and shifts nested panels by the same amount,
 * keeping their offsets. It stores the highest depth used and sets topPanelDepth one above it. A
 * pop recomputes topPanelDepth from the remaining stored depths, and resets it to 2 when none are
 * left.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DebugUtility;
using Debug = DebugUtility.Debug;

public class cPanelDepthManager : Singleton<cPanelDepthManager> {
    /// <summary>
    /// Maps each pushed panel GameObject to the highest depth assigned within its hierarchy.
    /// </summary>
    private Dictionary<object,int> panelDictionary;
	
	private cPanelDepthManager () {
	}
	
	public void PushPanelGameObject (GameObject panelGameObject) {
        if(panelDictionary == null) 
		{
            panelDictionary = new Dictionary<object, int>();
        }
        // The traversal counters are reset so they cover only this push.
        objectsTraversed = 0;
        scrollViews = 0;
        UIPanel panel = panelGameObject.GetComponent<UIPanel>();
		topPanelDepth = ArrangePanelGameObjectRecursiveDepths(panel,topPanelDepth);
		// Dictionary.Add throws if the same GameObject is pushed twice without a pop in between.
		panelDictionary.Add(panelGameObject,topPanelDepth);
		topPanelDepth++;
		Debug.Log(panelGameObject.name + "--> Depth: " + panel.depth);
		Debug.Log("Top Panel Depth After Push: " + topPanelDepth);
	}
	
	/// <summary>
	/// Example: with stored depths 5 and 9, popping the entry for 9 leaves topPanelDepth at 6.
	/// </summary>
	public void PopPanelGameObject (GameObject panelGameObject) {
		panelDictionary.Remove(panelGameObject);
		topPanelDepth = 0;
		if (panelDictionary.Count == 0) 
		{
			topPanelDepth = 2;
		}
		else 
		{
			foreach(KeyValuePair<object,int> item in panelDictionary)
			{
				topPanelDepth = Mathf.Max(topPanelDepth,item.Value);
			}
			topPanelDepth++;
		}
		Debug.Log("Top Panel Depth After Pop: " + topPanelDepth);
	}
	
	private int topPanelDepth = 2;
	
	static int scrollViews;
	
	int ArrangePanelGameObjectRecursiveDepths (UIPanel panel, int newDepth) 
	{
		return Arrange(panel.gameObject, 0, newDepth);
	}
	
	static int objectsTraversed=0;
	/// <summary>
	/// Sets go's panel, if it has one, to newDepth, recurses into the children and returns the
	/// largest depth set in the subtree. parentPanelDepth is the original depth of the nearest
	/// panel above. Example: a root at 0 with a child panel at 3, pushed at 2, gives the root 2 and
	/// the child 5, and the method returns 5. A panel with a UIScrollView is rebased, but its
	/// children are not visited.
	/// </summary>
	int Arrange (GameObject go, int parentPanelDepth, int newDepth) 
	{
        objectsTraversed++;
		int depth = newDepth;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
            // The original depth is read before it is overwritten, so child offsets are measured
            // against the old value.
            parentPanelDepth = panel.depth;
			panel.depth = newDepth;
            if (go.GetComponent<UIScrollView>() != null) {
				scrollViews++;
				return depth;
			}
        }
		
		int childCount = go.transform.childCount;
		if (childCount == 0) 
		{
			return depth;
		}
		
		foreach (Transform child in go.transform) 
		{
			// This reads the panel on the child, so each child panel keeps its offset from the
			// parent panel's original depth.
			UIPanel cp =  child.GetComponent<UIPanel>();
			if(cp == null)
			{
				int childDepth = Arrange(child.gameObject, parentPanelDepth, newDepth);
				depth = childDepth > depth ? childDepth : depth;
			}
			else
			{
				int panelDepthDiff = cp.depth - parentPanelDepth;
				int childDepth = Arrange(child.gameObject, parentPanelDepth, newDepth + panelDepthDiff);
				depth = childDepth > depth ? childDepth : depth;
			}

		}
		
		return depth;
	}
}
