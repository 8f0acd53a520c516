/*
 * Passes this item's data to cCropMarket.PurchaseSeeds when its seed is tapped.
 */
using UnityEngine;

public class eCropTapped : MonoBehaviour
{
	public mCropMarketItem itemData;
	
	public eCropTapped ()
	{}
	
	public void SeedTapped()
	{	
		Singleton<cCropMarket>.Instance.PurchaseSeeds(itemData);
	}
}
