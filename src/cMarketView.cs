/*
 * Manages the market prefab's lifetime. InstantiateMarket loads it once and publishes its
 * rMainMarket on cMarket.marketRef, OpenMainDialog shows it and registers it on the view stack,
 * and CloseMarketMainDialog destroys it. Disable and Enable only hide and reshow it.
 */
using UnityEngine;

public class cMarketView : Singleton<cMarketView>
{
	/// <summary>
	/// Null means the next InstantiateMarket builds a new copy.
	/// </summary>
	private GameObject menu;

	protected cMarketView()
	{
	}

	private void Initialize()
	{
		// Reads marketRef, so InstantiateMarket must have run first.
		Singleton<cLocale>.Instance.SetLabelString("KEY_MARKET", Singleton<cMarket>.Instance.marketRef.marketMainDlgTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALTAR_OF_HEROES_SMALL", Singleton<cMarket>.Instance.marketRef.marketMainDlgAltarLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY", Singleton<cMarket>.Instance.marketRef.marketMainDlgArmyLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BASE", Singleton<cMarket>.Instance.marketRef.marketMainDlgBaseLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GEM_GOLD", Singleton<cMarket>.Instance.marketRef.marketMainDlgDiamondsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SPECIALS", Singleton<cMarket>.Instance.marketRef.marketMainDlgBoostsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP", Singleton<cMarket>.Instance.marketRef.marketMainDlgVIPLabel);
	}

	public void InstantiateMarket()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		// Repeated calls reuse the existing menu and only re-enable the menu blocker.
		if (menu == null)
		{
			menu = Object.Instantiate(Resources.Load("Market")) as GameObject;
			Singleton<cMarket>.Instance.marketRef = menu.GetComponent<rMainMarket>();
			menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			menu.transform.localPosition = Vector3.zero;
			menu.transform.localScale = Vector3.one;
		}
	}

	public void OpenMainDialog()
	{
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, true);
		// Backing out through the view stack destroys the market rather than hiding it.
		Singleton<cViewStack>.Instance.PushView(menu, Singleton<cMarket>.Instance.CloseMarketMainDialog);
		Initialize();
	}

	public void CloseMarketMainDialog()
	{
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		// Cleared before the destroy so the next InstantiateMarket rebuilds the menu.
		menu = null;
		Object.Destroy(Singleton<cMarket>.Instance.marketRef.gameObject);
		Singleton<cHUD>.Instance.EnableHud(false);
		GenericHelper.FreeMemory();
	}

	public void DisableMarketMainDialog()
	{
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		// Keeps the object and marketRef alive; EnableMarketMainDialog reshows the menu and pushes
		// it onto the view stack again.
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, false);
	}

	public void EnableMarketMainDialog()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker, true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.marketMenu, true);
		Singleton<cViewStack>.Instance.PushView(menu, Singleton<cMarket>.Instance.CloseMarketMainDialog);
	}
}
