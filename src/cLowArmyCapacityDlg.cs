/*
 * Shows a notice that the army is at capacity, with an "army/capacity" count and localised text.
 * Close is registered as the back action and destroys the stored dialog; OpenBaseMarket hides the
 * army market, opens the base market, then closes this dialog.
 */
using UnityEngine;

public class cLowArmyCapacityDlg : Singleton<cLowArmyCapacityDlg> {
	
	protected cLowArmyCapacityDlg () {}
	
	private GameObject dialog;
	
	public void Open(){
	
		dialog = Instantiate(Resources.Load("LowArmyCapacityDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);

		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		
		rLowArmyCapacityDlg rYard = dialog.GetComponent<rLowArmyCapacityDlg>();

		rYard.countLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount + "/" + Singleton<cData>.Instance.GameData.ArmyCapacity;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_LOW_ARMY_CAP_DESC", rYard.descriptionLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEED_ARMY_HOUSE", rYard.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY_BUILDINGS", rYard.okBtnLbl);
	}
	
	public void OpenBaseMarket(){
		// The army market is hidden before the base market opens, so its currentTab is reset to
		// None.
		Singleton<cArmyMarket>.Instance.DisableArmyMarket();
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.baseMarket);
		
		Close();
	}
	
	public void Close()
	{
		Destroy(dialog);
		
	}
}
