/*
 * Builds and tears down the summon panel object. Open creates the panel under the HUD camera and
 * fills its grid with one cell per crate from cSummonPanel's list, so that list must be loaded
 * first. This panel is not pushed onto the view stack. Close clears both stored references, so a
 * second call does nothing.
 */
using System;
using UnityEngine;

public class cSummonPanelView : Singleton<cSummonPanelView>
{
	private rSummonPanel summonPanelRef;
	private GameObject summonPanel;
	
	protected cSummonPanelView()
	{
	}
	
	public rSummonPanel SummonPanelRef
	{
		get
		{
			return summonPanelRef;
		}
	}
	
	public void Open()
	{
		summonPanel = UnityEngine.Object.Instantiate(Resources.Load("SummonPanel")) as GameObject;
		
		summonPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		summonPanel.transform.localPosition = UnityEngine.Vector3.zero;
		summonPanel.transform.localScale = UnityEngine.Vector3.one;
		
		summonPanelRef = summonPanel.GetComponent<rSummonPanel>();
		
		LoadScrollView();
	}
	
	public void LoadScrollView()
	{
		foreach(mCrate crate in Singleton<cSummonPanel>.Instance.getCrateList())
		{
			GameObject cell = UnityEngine.Object.Instantiate(Resources.Load("SummonCell")) as GameObject;
			cell.transform.parent = summonPanelRef.grid.transform;
			cell.transform.localPosition = UnityEngine.Vector3.zero;
			cell.transform.localScale = UnityEngine.Vector3.one;
			
			rSummonCell cellRef = cell.GetComponent<rSummonCell>();
			cellRef.crate = crate;
			cellRef.crateImage.mainTexture = Singleton<cCatalog>.Instance.GetCrateImage(crate, false);
			cellRef.crateName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(crate.MultiLingualItemName, crate.CrateName);	
			
			// Every cell's buy button gets the same localized label, while the cost label shows
			// that crate's gem price.
			Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", cellRef.buyButtonLabel);
			cellRef.crateCost.text = crate.Gems.ToString();
		}
		
		summonPanelRef.grid.repositionNow = true;
	}
	
	
	public void Close()
	{
		if(summonPanelRef != null)
		{
			summonPanel = null;
			UnityEngine.Object.Destroy(summonPanelRef.gameObject);
			summonPanelRef = null;
		}
	}
}
