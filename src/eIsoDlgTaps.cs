/*
 * Button handlers for both iso dialogs; each tap is forwarded to the cIso or cIsoUI singleton.
 */
using UnityEngine;

public class eIsoDlgTaps : MonoBehaviour
{
	public mIsoObjectExt selectedItem;
	
	public void PlaceTap()
	{
		Singleton<cIso>.Instance.ConfirmObjectAddingClicked();
	}
	
	public void RotateTap()
	{
		Singleton<cIsoUI>.Instance.RotateTapped();
	}
	
	public void CancelTap()
	{
		Singleton<cIso>.Instance.CancelObjectAdding();
	}
	
	public void StoreTap()
	{
		Singleton<cIso>.Instance.StoreObject();
	}
	
	public void SellTap()
	{
		Singleton<cIso>.Instance.SellItem();
	}
	
	public void InfoTap()
	{
		Singleton<cIsoUI>.Instance.InfoTapped();
	}
	
	/// <summary>
	/// Locks plant, sell, store and rotate before the crop market opens for the object that
	/// ShowObjTappedDlg stored in selectedItem.
	/// </summary>
	public void PlantTap()
	{
		Singleton<cIsoUIView>.Instance.DisablePlantButton();
		Singleton<cIsoUIView>.Instance.DisableSellButton();
		Singleton<cIsoUIView>.Instance.DisableStoreButton();
		Singleton<cIsoUIView>.Instance.DisableRotateButton();
		Singleton<cCropMarket>.Instance.OpenMarket(selectedItem);
	}
}
