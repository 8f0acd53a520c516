/*
 * Shows and runs the dialog for a wilted crop. ShowReviveDialog stores the crop, builds the dialog
 * from a prefab under the HUD camera, registers Close on the view stack and fills the labels. Taps
 * forwarded from eReviveTaps clean the crop, revive it with a potion or open the market, and each
 * of these closes the dialog. Closing hides the dialog's labels and sprites at once and destroys
 * its objects after two end-of-frame waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class cReviveView : Singleton<cReviveView>
{
	public const string PREFAB_REVIVE_DLG = "ReviveDlg";
	
	private rReviveDlg refs;
	private List<GameObject> instantiatedObjects = new List<GameObject>();
	/// <summary>
	/// The crop the dialog acts on; ShowReviveDialog sets it and CloseExecute clears it.
	/// </summary>
	public mIsoObjectExt selectedItem;
	public bool isCoroutineCanceled;
	
	public cReviveView()
	{}
	
	public void ShowReviveDialog(mIsoObjectExt item)
	{
		selectedItem = item;
		GameObject instance = CreateGameObjectFromPrefab(PREFAB_REVIVE_DLG, Singleton<cHUD>.Instance.hudRefs.camera.transform);
		Singleton<cViewStack>.Instance.PushView(instance, Close);
		refs = instance.GetComponent<rReviveDlg>();
		refs.potionValue.text = "x" + Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount.ToString();
		// The crop's catalog entry is looked up with its CropItemID as a string key to get the
		// localized name for the title.
		var itemInfo = Singleton<cData>.Instance.GameData.CropItems[item.CropItemID.ToString()] as mIsoObjectExt;
		var localizedName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(itemInfo.MultiLingualItemName, itemInfo.ItemName);
		refs.titleLbl.text = localizedName + " " + Singleton<cLocale>.Instance.GetString("KEY_HAS_WILTED");
		refs.cleanLbl.text = Singleton<cLocale>.Instance.GetString("KEY_CLEAN");
		refs.reviveLbl.text = Singleton<cLocale>.Instance.GetString("KEY_REVIVE");
		refs.buyLbl.text = Singleton<cLocale>.Instance.GetString("KEY_BUY_POTIONS");
		refs.instructionsLbl.text = Singleton<cLocale>.Instance.GetString("KEY_REVIVE_GUIDE");
	}
	
	public void BuyPotionsTapped()
	{
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.expansionMarket);
		Close();
	}
	
	public void CleanTapped()
	{
		Singleton<cFarming>.Instance.CleanCrop(selectedItem);
		Close();
	}
	
	public void ReviveTapped()
	{
		// With no potions the dialog stays open, shows the out-of-potions text and starts the buy
		// button tween.
		if(Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount == 0)
		{
			refs.instructionsLbl.text = Singleton<cLocale>.Instance.GetString("KEY_OUT_OF_POTIONS");
			refs.buyTween.enabled = true;
		}
		else
		{
			Singleton<cFarming>.Instance.ReviveCrop(selectedItem);
			Close();
		}
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject go = GameObject.Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(go, parentContainer);
		instantiatedObjects.Add(go);
		return go;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	
	public void Close()
	{
		// refs is null before a dialog is shown and again after CloseExecute, so in those states
		// Close does nothing.
		if(refs == null)
		{
			return;
		}
		
		// Hiding the renderers now makes the dialog disappear at once, while its objects are
		// destroyed two frames later.
		foreach(UILabel renderLabel in refs.renderLabels)
		{
			renderLabel.enabled = false;
		}
		
		foreach(UISprite renderSprite in refs.renderSprites)
		{
			renderSprite.enabled = false;
		}

		StartCoroutine(CloseNextFrameCoroutine());
	}
	
	IEnumerator CloseNextFrameCoroutine()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		CloseExecute();
	}
	
	public void CloseExecute()
	{	
		// Destroys each object created through CreateGameObjectFromPrefab, then drops the
		// references to the dialog and the crop.
		foreach (GameObject go in instantiatedObjects)
		{
			GameObject.Destroy(go);
		}
		
		refs = null;
		selectedItem = null;
		GenericHelper.FreeMemory();
	}
}
