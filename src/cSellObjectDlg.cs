/*
 * Shows the confirmation dialog for selling an iso object. Show turns on the shared background
 * blocker from rDialogs, places the sellObjectDlg prefab under rDialogs, and fills the
 * rSellObjectDlg singleton's title, item image and sale description. Close, used for back presses
 * and the close button, and OkClicked both hide the blocker and destroy the dialog. The sale
 * itself happens when eSellObjectDlg calls cIso.SellObjectConfirmed after OkClicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class cSellObjectDlg :  Singleton<cSellObjectDlg> {

	protected cSellObjectDlg() {}

	public void Show(mIsoObjectExt isoObject, string title, string text, bool retry = false)
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);

		GameObject sellObjectDlg = (GameObject)Instantiate(Singleton<rDialogs>.Instance.sellObjectDlg);
        Singleton<cViewStack>.Instance.PushView(sellObjectDlg, Close);
		sellObjectDlg.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		sellObjectDlg.transform.localScale = Vector3.one;
		sellObjectDlg.transform.localPosition = Vector3.zero;

		Singleton<rSellObjectDlg>.Instance.title.text = title;
		Singleton<rSellObjectDlg>.Instance.description.text = text;
		// The catalog supplies the item's UI texture, and MakePixelPerfect then resizes the widget
		// to the texture's native size.
		Singleton<rSellObjectDlg>.Instance.itemImage.mainTexture  = Singleton<cCatalog>.Instance.GetUIImage(isoObject, Singleton<rSellObjectDlg>.Instance.itemImage);
		Singleton<rSellObjectDlg>.Instance.itemImage.MakePixelPerfect();
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("FMT_NAME", isoObject.ItemName);
		// SellBuyRatio is applied as a percentage. Example: 250 coins at a ratio of 40 gives
		// 250*40/100.0 = 100, shown as "100"; 25 coins at 30 gives "7.5".
		dict.Add("FMT_GOLD", (isoObject.Coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100.0f).ToString());
		Singleton<rSellObjectDlg>.Instance.description.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SELL_ITEM_DESC", dict);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", Singleton<rSellObjectDlg>.Instance.okBtnText);

	}

	public void Close()
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
		Object.Destroy(Singleton<rSellObjectDlg>.Instance.gameObject);
	}

	/// <summary>
	/// Does the same teardown as Close; the sale is triggered by the caller.
	/// </summary>
	public void OkClicked()
	{
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
		Object.Destroy(Singleton<rSellObjectDlg>.Instance.gameObject);
	}
}
