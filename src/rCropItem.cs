using UnityEngine;

/// <summary>
/// Exposes labels and the item ID for one entry in the crop list; eCropItem reads itemID from this
/// component on the same GameObject.
/// </summary>
public class rCropItem : Singleton<rCropItem>
{	
    /// <summary>
    /// Gameobject of UnlockScroll.
    /// </summary>
    public GameObject unlockedItems;

    /// <summary>
    /// Gameobject of LockScroll.
    /// </summary>
    public GameObject lockedItems;

    /// <summary>
    /// Gameobject of Title label.
    /// </summary>
    public UILabel title;

    /// <summary>
    /// Gameobject of costs coins label.
    /// </summary>
    public UILabel costCoins;

    /// <summary>
    /// Gameobject of sale coins label.
    /// </summary>
    public UILabel sellCoins;
        
    /// <summary>
    /// Gameobject of XP label.
    /// </summary>
    public UILabel xp;
  
    /// <summary>
    /// Gameobject of Count label.
    /// </summary>
    public UILabel count;

    /// <summary>
    /// Gameobject of cropName label.
    /// </summary>
    public UILabel cropName;

    /// <summary>
    /// CropItem's ID.
    /// </summary>
    public int itemID;

    /// <summary>
    /// Gameobject of CropImage.
    /// </summary>
    public UITexture cropImage;

    /// <summary>
    /// Gameobject of unlocked levels label.
    /// </summary>
    public UILabel unlockedLevels;

	
	
}
