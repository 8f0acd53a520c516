using UnityEngine;

/// <summary>
/// Holds the Inspector references for the crop-purchase dialog: the dialog root and its two grids.
/// </summary>
public class rCropDialog : MonoBehaviour
{    

    /// <summary>
    /// Gameobject of the Crop purchase popup.
    /// </summary>
    public GameObject cropDialog;

    /// <summary>
    /// GameObject for cropListScroll
    /// </summary>
    public UIGrid topGrid;

    /// <summary>
    /// GameObject for lockListScroll
    /// </summary>
    public UIGrid bottomGrid;

   
   
}
