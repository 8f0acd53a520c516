using UnityEngine;

/// <summary>
/// Receives the button and slider events from the crop dialog and forwards them to cCropDialog.
/// </summary>
public class eCropDialog : MonoBehaviour
{
   

    /// <summary>
    /// Method called when close(X) button clicked of crop dialog
    /// </summary>
    public void CloseBtnClicked()
    {
        // This removes the GameObject this script sits on straight away, within the current frame,
        // instead of at the end of it.
        DestroyImmediate(this.gameObject);        
    }
	
	/// <summary>
    /// Method called when ok button clicked.
    /// </summary>
    public void CropPlantOkClicked()
    {
        Singleton<cCropDialog>.Instance.PlantCropRequest();        
    }
	
	/// <summary>
    /// Method called when slide value changed of crop dialog
    /// </summary>
    public void CropPlantSliderValueChanged()
    {
        Singleton<cCropDialog>.Instance.CalculateCropsPlant();        
    }
}
