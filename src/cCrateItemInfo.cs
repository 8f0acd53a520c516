/*
 * Shows an information dialog for one item, with its attack, defence, picture, localized name and,
 * outside battle, how many the player owns. Both Open methods load the same prefab from Resources
 * and push it on the view stack with Close as its close callback. Each then parents it (under the
 * dialog root or the battle army-info panel), caches its component in refs and fills the labels.
 * Only one dialog is tracked: opening again before Close overwrites refs, so Close then destroys
 * only the newest dialog.
 */
using UnityEngine;

public class cCrateItemInfo : Singleton<cCrateItemInfo> 
{
	/// <summary>
	/// Component on the currently open dialog, set by either Open method and cleared by Close,
	/// which needs it to be non-null.
	/// </summary>
	private rCrateItemInfo refs;
	
	protected cCrateItemInfo()
	{
	}
	
	public void Open( mIsoObjectExt item)
	{
		
		GameObject dialog = GameObject.Instantiate(Resources.Load("crateItemInfoDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);

		// Changing the parent keeps the world transform, so local position and scale are reset
		// afterwards to centre the dialog at unit scale inside its new parent.
		dialog.transform.parent = Singleton<rDialogs>.Instance.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
	
		
		refs = dialog.GetComponent<rCrateItemInfo>();
		
		
		refs.attackCount.text = item.Attack.ToString();
		refs.defenceCount.text = item.Defense.ToString();
		// Owned count comes from the player's item counter keyed by ItemID and is shown with an
		// "x" prefix, e.g. 3 owned gives "x3".
		refs.ownedCount.text = "x" + Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID);
		refs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item,refs.image);
		// This must come after mainTexture is assigned, because the factor is computed from the
		// texture's width and height to fit a 125 by 125 box and is multiplied into the existing
		// scale.
		refs.image.transform.localScale *= GenericHelper.GetImageScale(125,125, refs.image.mainTexture.width, refs.image.mainTexture.height, true);
		refs.itemName.text = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);		
		
		
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", refs.ownedLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okLbl);		
		
		// These run after SetLabelString so the colon follows the localized label text.
		refs.attackLbl.text += ":";
		refs.defenceLbl.text += ":";
		
	}
	
	/// <summary>
	/// Battle variant: it parents the dialog under the army info panel, blanks the owned count and
	/// its label, and makes the image pixel-perfect before scaling.
	/// </summary>
	public void OpenForArmyInfo(mIsoObjectExt item)
	{
		
		GameObject dialog = GameObject.Instantiate(Resources.Load("crateItemInfoDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);

		dialog.transform.parent = Singleton<cBattleView>.Instance.rBattle.armyInfo.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
	
		
		refs = dialog.GetComponent<rCrateItemInfo>();
		
		
		refs.attackCount.text = item.Attack.ToString();
		refs.defenceCount.text = item.Defense.ToString();
		refs.ownedCount.text = string.Empty;
		refs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item,refs.image);
		// Resets the widget to the texture's native size, so the fit factor below scales from a
		// known size.
		refs.image.MakePixelPerfect();
		refs.image.transform.localScale *= GenericHelper.GetImageScale(125,125, refs.image.mainTexture.width, refs.image.mainTexture.height, true);
		refs.itemName.text = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);		
		
		
		refs.ownedLbl.text = string.Empty;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okLbl);		
		
		refs.attackLbl.text += ":";
		refs.defenceLbl.text += ":";
		
	}	

	public void Close()
	{
		
		// Requires a dialog opened by Open or OpenForArmyInfo, since it destroys the GameObject
		// behind refs.
		Destroy(refs.gameObject);
		refs = null;
	}

}
