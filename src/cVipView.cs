using UnityEngine;

/// <summary>
/// Builds and tears down the VIP dialog that cVip drives. The dialog is its own prefab under the
/// HUD camera; the market behind it stays hidden while it is open and comes back when it closes.
/// </summary>
public class cVipView : Singleton<cVipView>
{
	#region SINGLETON
	
	protected cVipView() { }
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	/// <summary>
	/// The prefab's name is not in the game's files; it is taken from its reference class,
	/// rVipMarket, as the other dialogs are named after theirs.
	/// </summary>
	private const string VIP_PREFAB_NAME = "VipMarket";
	
	private GameObject dialog;
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	/// <summary>
	/// The tab views start hidden; each tab shows its own view when it opens. The main tab is the
	/// default one.
	/// </summary>
	public void Open()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		
		dialog = Instantiate(Resources.Load(VIP_PREFAB_NAME)) as GameObject;
		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		
		// The tab views read these references from cVip, so they must be set before a tab opens.
		Singleton<cVip>.Instance.vipMarketRefs = dialog.GetComponent<rVipMarket>();
		// Back runs the same close as the close button.
		Singleton<cViewStack>.Instance.PushView(dialog, Singleton<cVip>.Instance.CloseVipDlg);
		
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.mainView, false);
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.marketView, false);
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.detailView, false);
		
		Initialize();
		RefreshLabels();
		Singleton<cVip>.Instance.OpenVipMainView();
	}
	
	/// <summary>
	/// Tab captions are set on every open, so they follow the current locale.
	/// </summary>
	private void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP", Singleton<cVip>.Instance.vipMarketRefs.vipMainTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_MARKET", Singleton<cVip>.Instance.vipMarketRefs.vipMarketTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_POWERS", Singleton<cVip>.Instance.vipMarketRefs.vipDetailTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_FOOTER_DESC", Singleton<cVip>.Instance.vipMarketRefs.footerDescLbl);
	}
	
	/// <summary>
	/// Closes the open tab while the references still exist, then destroys the dialog and returns
	/// to the market's main menu. EnableMarketMainDialog closes the whole market instead when the
	/// VIP dialog was opened from outside the market.
	/// </summary>
	public void CloseVipDlg()
	{
		Singleton<cVip>.Instance.CloseTab();
		
		Destroy(dialog);
		dialog = null;
		Singleton<cVip>.Instance.vipMarketRefs = null;
		
		Singleton<cMarket>.Instance.EnableMarketMainDialog();
	}
	
	public void RefreshLabels()
	{
		Singleton<cVip>.Instance.vipMarketRefs.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cVip>.Instance.vipMarketRefs.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
	}
	
	#endregion
}
