/*
 * Builds and tears down the harvest choice dialog that cFarming.Harvest opens when several plots
 * are grown. Opening instantiates the prefab under the HUD camera, registers CloseHarvestDialog on
 * the view stack, fills localized labels and blanks the HUD. Closing reverses this and destroys
 * the objects created since the last open.
 */
using System.Collections.Generic;
using UnityEngine;

public class cHarvestView : Singleton<cHarvestView>
{
	private const string DLG_PREFAB = "HarvestDlg";
	/// <summary>
	/// Created on each open and set to null on close; null means no dialog is showing, which turns
	/// a second close into a no-op.
	/// </summary>
	private List<GameObject> instantiatedObjects;
	private rHarvestDlg refs;
	
	public void OpenHarvestDialog(mIsoObjectExt selectedFarmPlot)
	{
		// Must exist before CreateGameObjectFromPrefab runs, since that method adds to it.
		instantiatedObjects = new List<GameObject>();		
		GameObject harvestDlgObject = CreateGameObjectFromPrefab(DLG_PREFAB, Singleton<cHUD>.Instance.hudRefs.camera.transform);
		Singleton<cViewStack>.Instance.PushView(harvestDlgObject, CloseHarvestDialog);
		
		//Need to kind of offset the dlg since it floats kind of uniquely.		
		Vector3 localPosition = harvestDlgObject.transform.localPosition;
		localPosition.y += 30.0f;
		harvestDlgObject.transform.localPosition = localPosition;
		
		//Set data
		eHarvestTaps eventTap = harvestDlgObject.GetComponent<eHarvestTaps>();
		// The plot travels with the dialog object, since this view keeps no reference to it.
		eventTap.selectedFarmPlot = selectedFarmPlot;
		
		refs = harvestDlgObject.GetComponent<rHarvestDlg>();
		
		refs.allCropsLbl.text = Singleton<cLocale>.Instance.GetString("KEY_HARVEST_ALL_CROPS");
		refs.harvestLbl.text = Singleton<cLocale>.Instance.GetString("KEY_HARVEST");
		refs.thisCropLbl.text = Singleton<cLocale>.Instance.GetString("KEY_HARVEST_THIS_CROP");
		
		//blank the hud				
		Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject newGameObject = Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(newGameObject, parentContainer);
		instantiatedObjects.Add(newGameObject);
		return newGameObject;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	
	public void CloseHarvestDialog()
	{
		if (instantiatedObjects == null)
		{
			return;
		}
		Singleton<cHUD>.Instance.EnableHud(false);		
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		
		for (int i = 0; i < instantiatedObjects.Count; i++)
		{
			DestroyObject(instantiatedObjects[i]);
		}
		
		instantiatedObjects = null;
		refs = null;
		GenericHelper.FreeMemory();
	}
}
