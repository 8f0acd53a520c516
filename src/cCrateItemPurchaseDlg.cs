/*
 * Shows the reward dialog after a crate is won, either for one item or for an item plus a bonus
 * item. Each method loads its own prefab under the HUD camera and sets the title and OK labels. It
 * fills stats, an "X1" count, the image and the localized name for each item, then starts a
 * spinning glow. No reference to the dialog is kept and it isn't pushed on the view stack, so
 * nothing here closes or destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class cCrateItemPurchaseDlg : Singleton<cCrateItemPurchaseDlg> {

	protected cCrateItemPurchaseDlg()
	{
	}

	public void ShowSingleItemDlg (mIsoObjectExt item )
	{
		
		

		GameObject dialog = GameObject.Instantiate(Resources.Load("crateItemPurchaseSingleDlg")) as GameObject;

		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
	
		
		rCrateItemPurchaseDlg refs = dialog.GetComponent<rCrateItemPurchaseDlg>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATS_WON", refs.title);  
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okBtnLbl); 
		
		
		
		// Zero or negative stats display as "0", e.g. Attack -2 shows "0" and Attack 5 shows "5".
		refs.attackCount.text = item.Attack > 0? item.Attack.ToString() : "0";
		refs.defenceCount.text = item.Defense > 0? item.Defense.ToString() : "0";
		// Always shows "X1", whatever the player already owns.
		refs.ownedCount.text = "X1";
		
		refs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item,refs.image);
		refs.image.MakePixelPerfect();
		// The image is first made pixel-perfect, then scaled to fit a 160 by 160 box.
		refs.image.transform.localScale *= GenericHelper.GetImageScale(160,160, refs.image.mainTexture.width, refs.image.mainTexture.height, true);
		
		refs.name.text = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);		
		
		
        // The glow turns -360 degrees about local Z over 25 seconds with linear easing.
        // LocalAxisAdd makes each pass add to the current rotation, so the million loops spin
        // seamlessly. The tween isn't stored or killed here.
        DOTween.Sequence().Insert(0, refs.glow.transform.DORotate(new Vector3(0, 0, -360), 25f, RotateMode.LocalAxisAdd)
                                       .SetEase(Ease.Linear))
                              .SetLoops(1000000);
		
		
	}
	
	/// <summary>
	/// Same as the single dialog but with the bonus prefab, a larger 210 by 210 image box, and a
	/// second set of *Bonus fields filled from bonusItem.
	/// </summary>
	public void ShowBonusItemDlg (mIsoObjectExt item, mIsoObjectExt bonusItem )
	{
		
		
		GameObject dialog = GameObject.Instantiate(Resources.Load("crateItemPurchaseBonusDlg")) as GameObject;

		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
	
		
		rCrateItemPurchaseDlg refs = dialog.GetComponent<rCrateItemPurchaseDlg>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATS_WON", refs.title);  
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okBtnLbl); 
		
		
		
		refs.attackCount.text = item.Attack > 0? item.Attack.ToString() : "0";
		refs.defenceCount.text = item.Defense > 0? item.Defense.ToString() : "0";
		refs.ownedCount.text = "X1";
		
		refs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item,refs.image);
		refs.image.MakePixelPerfect();
		refs.image.transform.localScale *= GenericHelper.GetImageScale(210,210, refs.image.mainTexture.width, refs.image.mainTexture.height, true);
		
		refs.name.text = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		
		/////Bonus Item
		refs.attackCountBonus.text = bonusItem.Attack > 0? bonusItem.Attack.ToString() : "0";
		// The bonus item's stats use the same clamp, so non-positive values show "0".
		refs.defenceCountBonus.text = bonusItem.Defense > 0? bonusItem.Defense.ToString() : "0";
		refs.ownedCountBonus.text = "X1";
		
		refs.imageBonus.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(bonusItem,refs.imageBonus);
		refs.imageBonus.MakePixelPerfect();
		refs.imageBonus.transform.localScale *= GenericHelper.GetImageScale(210,210, refs.imageBonus.mainTexture.width, refs.imageBonus.mainTexture.height, true);
		
		refs.nameBonus.text = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(bonusItem.MultiLingualItemName, bonusItem.ItemName);		
		
		
        DOTween.Sequence().Insert(0, refs.glow.transform.DORotate(new Vector3(0, 0, -360), 25f, RotateMode.LocalAxisAdd)
                                       .SetEase(Ease.Linear))
                              .SetLoops(1000000);
		
	}
}
