/*
 * Forwards the harvest dialog buttons: both harvest choices call HarvestExecute on the assigned
 * plot, with false for this crop only and true for all crops, and every button, close included,
 * then closes the harvest dialog.
 */
using UnityEngine;

public class eHarvestTaps : MonoBehaviour
{
	public mIsoObjectExt selectedFarmPlot;
	
	public eHarvestTaps()
	{}
	
	public void ThisCropTapped()
	{
		Singleton<cFarming>.Instance.HarvestExecute(selectedFarmPlot, false);
		Singleton<cHarvestView>.Instance.CloseHarvestDialog();
	}
	
	public void AllCropsTapped()
	{
		Singleton<cFarming>.Instance.HarvestExecute(selectedFarmPlot, true);
		Singleton<cHarvestView>.Instance.CloseHarvestDialog();
	}
	
	public void CloseTapped()
	{
		Singleton<cHarvestView>.Instance.CloseHarvestDialog();
	}
}
