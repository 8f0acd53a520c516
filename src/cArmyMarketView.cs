/*
 * Shows, hides and labels the army market dialog. OpenArmyDlg turns on the menu blocker and the
 * army menu, localises the tab names, fills the header from player data and opens the soldiers
 * tab. Its close paths reset cArmyMarket.currentTab to None, so the next opening starts fresh;
 * only BackToMain also calls the tab controller's Close.
 */
using UnityEngine;

public class cArmyMarketView : Singleton<cArmyMarketView>
{
	protected cArmyMarketView () {}
	public GameObject scroll;
	private GameObject baseCell;
	private GameObject decoreCell;
	
	private float boxX = 200f;
	private float boxY = 190f;
	private float smallBoxX = 110f;
	private float smallBoxY = 110f;
	
	private void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIERS", Singleton<cArmyMarket>.Instance.armyMarketRef.soldiersTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WEAPONS", Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMOURS", Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VEHICLES", Singleton<cArmyMarket>.Instance.armyMarketRef.vehiclesTabLabel);
	}
	
	public void OpenArmyDlg(){
		
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, true);
		
		Initialize();
		RefreshLabels();
		// Works only because the close paths left currentTab at None; otherwise OpenSoldiersMarket
		// would return early if the soldiers tab was last.
		Singleton<cArmyMarket>.Instance.OpenSoldiersMarket();

	}
	
	public void CloseArmyDlg()
	{
		// Only resets currentTab; the tab controller's Close is not called on this path.
		CloseTab ();
		scroll = null;
		baseCell = null;
		decoreCell = null;
		
		// The blocker is switched off a frame later rather than at once.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
	}	
	
	public void CloseTab()
	{
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
	}
	
	public void RefreshLabels()
	{
		// Header values come straight from PlayerData; they are refreshed again by
		// cArmyMarket.RefreshLabels.
		Singleton<cArmyMarket>.Instance.armyMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.attackLabel.text = Singleton<cData>.Instance.PlayerData.AttackScore.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.defenseLabel.text = Singleton<cData>.Instance.PlayerData.DefenseScore.ToString();
	}
	
	public void DisableArmyMarket()
	{
		CloseTab();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, false);
	}
	
	public void BackToMain()
	{
		// Closes the tab controller while currentTab still names it, then clears it.
		Singleton<cArmyMarket>.Instance.CloseTab();
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.armyMenu, false);
		Singleton<cMarket>.Instance.EnableMarketMainDialog();
		
	}
}
