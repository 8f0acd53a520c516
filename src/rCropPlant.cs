using UnityEngine;

/// <summary>
/// Class for Reference to the crop and gma/speed popup.
/// </summary>
public class rCropPlant : MonoBehaviour
{ 
    /// <summary>
    /// Gameobject of contract popup.
    /// </summary>
    public GameObject cropPlant;  

    /// <summary>
    /// Gameobject of saleLabel
    /// </summary>
    public UILabel saleLbl;

    /// <summary>
    /// Gameobject of expLabel
    /// </summary>
    public UILabel expLbl;

    /// <summary>
    /// Gameobject of costLabel
    /// </summary>
    public UILabel costLbl;

    /// <summary>
    /// Gameobject of quantityLabel
    /// </summary>
    public UILabel quantityLbl;

    /// <summary>
    /// Gameobject of formplotLabel
    /// </summary>
    public UILabel formPlotLbl;

    /// <summary>
    /// Gameobject of okBtnLabel
    /// </summary>
    public UILabel okButtonLbl;

    /// <summary>
    /// Gameobject of cropNameLabel
    /// </summary>
    public UILabel CropNameLbl;

    /// <summary>
    /// Gameobject of cropImage
    /// </summary>
    public UISprite cropImage;

    /// <summary>
    /// Gameobject of slider
    /// </summary>
    public UISlider slider;
}
