/*
 * On plant, sends this item and count to cCropMarket.PlantSeeds; on cancel, calls
 * cCropMarket.PlantCanceled.
 */
using UnityEngine;

public class ePlantTapped : MonoBehaviour
{
	public int count;
	public mCropMarketItem itemData;
	
	public ePlantTapped ()
	{}
	
	public void PlantTapped()
	{
		Singleton<cCropMarket>.Instance.PlantSeeds(itemData, count);
	}
	
	public void PlantCanceled()
	{
		Singleton<cCropMarket>.Instance.PlantCanceled();
	}
}
