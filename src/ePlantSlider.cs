/*
 * Asks cPlantView to recompute the number of plots when the slider value changes.
 */
using UnityEngine;

public class ePlantSlider : MonoBehaviour
{
	public ePlantSlider ()
	{}
	
	public void SliderValueChanged()
	{
		Singleton<cPlantView>.Instance.UpdateNumberOfPlots();
	}
}
