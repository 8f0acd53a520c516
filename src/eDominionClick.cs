/*
 * Button handlers on the dominion prefab. Each region button writes its index into
 * cDominion.region before calling RegionBtnClicked, since that method reads the field; close,
 * cancel and buy forward straight to cDominion.
 */
using UnityEngine;

public class eDominionClick : MonoBehaviour {
	
	public void Dominion0BtnClicked()
	{
		// Region 0 is the one RegionBtnClicked switches to without a lookup.
		cDominion.Instance.region = 0;
        cDominion.Instance.RegionBtnClicked();
	}
	
	public void Dominion1BtnClicked()
	{
		cDominion.Instance.region = 1;
		cDominion.Instance.RegionBtnClicked();
	}
	
	public void Dominion2BtnClicked()
	{
		cDominion.Instance.region = 2;
		cDominion.Instance.RegionBtnClicked();
	}

	public void Dominion3BtnClicked()
	{
		cDominion.Instance.region = 3;
		cDominion.Instance.RegionBtnClicked();
	}

	public void Dominion4BtnClicked()
	{
		cDominion.Instance.region = 4;
		cDominion.Instance.RegionBtnClicked();
	}
	
	public void CloseBtnClicked()
	{
		cDominion.Instance.Close();
	}
	
	public void DominionCancelClicked()
	{
		cDominion.Instance.CancelDialogClicked();
	}
	
	public void DominionBuyClicked()
	{
		cDominion.Instance.BuyRegion();
	}
}
