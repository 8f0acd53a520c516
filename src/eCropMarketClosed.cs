/*
 * Closes the crop market through cCropMarket.CloseMarket, passing true.
 */
using UnityEngine;

public class eCropMarketClosed : MonoBehaviour
{
	public eCropMarketClosed ()
	{}
	
	public void CropMarketClosed()
	{
		Singleton<cCropMarket>.Instance.CloseMarket(true);
	}
}
