/*
 * Button handlers for the VIP window. Each forwards to cVip.Instance, and closing also calls
 * GenericHelper.FreeMemory afterwards.
 */
using UnityEngine;

public class eVipClick : MonoBehaviour 
{
	public eVipClick() {}
	public void CloseVipDlg()
	{
		cVip.Instance.CloseVipDlg();
		GenericHelper.FreeMemory();
	}
	
	public void VipMainTabClicked()
	{
		cVip.Instance.OpenVipMainView();
	}
	
	public void VipMarketTabClicked()
	{
		cVip.Instance.OpenVipMarket();
	}
	
	public void VipRewardTabClicked()
	{
		cVip.Instance.OpenVipDetailView();
	}
}
