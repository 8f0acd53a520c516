/*
 * Opens a "need more currency" dialog from rDialogs' needCurrencyDlg prefab, in a gold version or
 * a gems version. Both Show methods parent the instance under rDialogs, fill the labels and the
 * characterCoins toggle through the rNeedCurrency singleton, and store DLG_GOLD or DLG_DIAMONDS in
 * its dlgType. The labels are reached through rNeedCurrency.Instance, not through the GameObject
 * returned by Instantiate. OK, reached from eNeedCurrency, destroys the dialog and opens
 * cPremiumMarketView on the matching tab. CloseDlg, also registered with cViewStack, only destroys
 * the dialog.
 */
using UnityEngine;

public class cNeedCurrency : Singleton<cNeedCurrency> {

	/// <summary>
	/// Values stored in rNeedCurrency.dlgType; in OK, any value other than DLG_GOLD opens the Gems
	/// tab.
	/// </summary>
	private const int DLG_GOLD = 1;
	private const int DLG_DIAMONDS = 2;
	private const string DIAMOND_SPRITE_NAME = "diamonds";
	private const string COINS_SPRITE_NAME = "coins";

	protected cNeedCurrency() {}
	
	#region Members

	public void ShowNeedDiamondsDlg()
	{
		GameObject needCurrencyDlg = (GameObject)Object.Instantiate(Singleton<rDialogs>.Instance.needCurrencyDlg);
		Singleton<cViewStack>.Instance.PushView(needCurrencyDlg, CloseDlg);
		needCurrencyDlg.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		needCurrencyDlg.transform.localScale = Vector3.one;
		needCurrencyDlg.transform.localPosition = Vector3.zero;

		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_MORE_GEMS_NOW", Singleton<rNeedCurrency>.Instance.description);
		// The coin character is hidden for gems and shown for gold. The gems version leaves the OK
		// button text as the prefab has it.
		NGUITools.SetActive(Singleton<rNeedCurrency>.Instance.characterCoins, false);

		Singleton<rNeedCurrency>.Instance.dlgType = DLG_DIAMONDS;

		Singleton<rNeedCurrency>.Instance.title.text = Singleton<cLocale>.Instance.GetString("KEY_NEED_MORE_GEMS");
	}

	public void ShowNeedCoinsDlg()
	{
		GameObject needCurrencyDlg = (GameObject)Object.Instantiate(Singleton<rDialogs>.Instance.needCurrencyDlg);
        Singleton<cViewStack>.Instance.PushView(needCurrencyDlg, CloseDlg);
		needCurrencyDlg.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		needCurrencyDlg.transform.localScale = Vector3.one;
		needCurrencyDlg.transform.localPosition = Vector3.zero;
		
		// The gold version also localizes the OK button label to KEY_OK.
		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_MORE_GOLD_NOW", Singleton<rNeedCurrency>.Instance.description);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", Singleton<rNeedCurrency>.Instance.buttonOKText);
		NGUITools.SetActive(Singleton<rNeedCurrency>.Instance.characterCoins, true);

		Singleton<rNeedCurrency>.Instance.dlgType = DLG_GOLD;

		Singleton<rNeedCurrency>.Instance.title.text = Singleton<cLocale>.Instance.GetString("KEY_NEED_MORE_GOLD");
	}

	public void CloseDlg()
	{
		// Destroys the dialog through the rNeedCurrency singleton, not through a stored instance.
		Object.Destroy(Singleton<rNeedCurrency>.Instance.gameObject);
	}

	public void OK()
	{
		// Object.Destroy takes effect at the end of the frame, so dlgType can still be read after
		// CloseDlg.
		CloseDlg();
		if(Singleton<rNeedCurrency>.Instance.dlgType == DLG_GOLD)
		{
			Singleton<cPremiumMarketView>.Instance.Open(cPremiumMarketView.Tab.Gold);
		}
		else
		{
			Singleton<cPremiumMarketView>.Instance.Open(cPremiumMarketView.Tab.Gems);
		}
	}

	#endregion

}
