//
//  cCropDialog.cs
//  ToolsForTown - Scripts - Features - Crops

using UnityEngine;
using System.Collections.Generic;
using ArrayList = System.Collections.ArrayList;

/*
====================================
Class that implements 
- Crop dialog UI
====================================
*/

public class cCropDialog : Singleton<cCropDialog> {

// ATTRIBUTES
	// - Serializable	
	public rCropDialog  cropRef;
	/// <summary>
	/// Both PlantCrops and PlantCropsInBulk destroy cropPlantRef.cropPlant first, so this reference
	/// must be assigned before either runs.
	/// </summary>
	public rCropPlant   cropPlantRef;
	
	// - Private
	private mIsoObjectExt	selectedCrop;

	public int              plantedCropsvalue;
    /// <summary>
    /// Filled from the iso library's selected object when LoadCropItems runs; PlantCrops later
    /// writes the chosen crop's data onto this object.
    /// </summary>
    private mIsoObjectExt	selectedFormPlot;
   	/// <summary>
   	/// Holds the first CropItem made from the Resources prefab, and later cells are cloned from it;
   	/// the field is never reset, so a later LoadCropItems call clones from the instance made on an
   	/// earlier call.
   	/// </summary>
   	private GameObject		newCropItem;			
	private int             cropImageBoxX = 200;
	private int             cropImageBoxY = 200;	

// SYSTEM METHODS
	protected cCropDialog() {}

// PUBLIC METHODS
	// - INITIALIZATION
	
	public void LoadCropItems(mIsoObjectExt obj)
	{
        // The loader stays visible while the grids are built and is hidden once both grids are
        // repositioned.
        Singleton<SNSLoader>.Instance.Show();

        // The plot selected when the dialog opens becomes the target for a later PlantCrops call.
        selectedFormPlot = (mIsoObjectExt)Singleton<cIso>.Instance.isoLib.getSelectedObject();

		// The dialog prefab is parented under the current UI camera, then given unit scale and
		// zero local position so it sits at the camera's origin unscaled.
		GameObject cropInventoryObject = GameObject.Instantiate(Resources.Load("CropsDialog")) as GameObject;
		cropInventoryObject.transform.parent = UICamera.currentCamera.gameObject.transform;
		cropInventoryObject.transform.localScale = Vector3.one;
		cropInventoryObject.transform.localPosition = Vector3.zero;
		
		cropRef = cropInventoryObject.GetComponent<rCropDialog>();

        Dictionary<string, mIsoObjectExt> cropDict = new Dictionary<string, mIsoObjectExt>();

		foreach (Transform child in cropRef.topGrid.GetChildList())
		{			
		}
		
		foreach (Transform child in cropRef.bottomGrid.GetChildList())
		{
		}

        // Grid order follows the order returned by SortOnLevelsCoins.
        List<mIsoObjectExt> cropList = GenericHelper.SortOnLevelsCoins(Singleton<cData>.Instance.GameData.CropItems);

        foreach (mIsoObjectExt item in cropList)
        {
			mIsoObjectExt tempItem = item;

            // A cell is made only when IsVisible equals exactly 1; any other value skips the item.
            if (tempItem.IsVisible == 1)
            {			
            	rCropItem cropItem=null;

            	// The first visible item loads the prefab, and each later item instantiates a copy
            	// of that first instance.
            	if(newCropItem==null){
					newCropItem = GameObject.Instantiate(Resources.Load("CropItem") as GameObject)as GameObject;
            		cropItem =newCropItem.GetComponent<rCropItem>();	
            		// Each new cell goes to the row with fewer children, and ties go to the top;
            		// with counts 0/0 it goes top, with 1/0 it goes bottom, and with 1/1 top
            		// again, so an odd total leaves the top row one longer.
            		if (cropRef.topGrid.GetChildList().Count <= cropRef.bottomGrid.GetChildList().Count)
					{
                        newCropItem.transform.parent = cropRef.topGrid.transform;
					}
					else
					{
						newCropItem.transform.parent = cropRef.bottomGrid.transform;
					}

					// After reparenting, scale is reset to one and only z is zeroed, keeping x and
					// y for the grid's Reposition.
					newCropItem.transform.localScale = Vector3.one;
					newCropItem.transform.localPosition = new Vector3( newCropItem.transform.localPosition.x, newCropItem.transform.localPosition.y, 0);
            		
            	}else{
            		GameObject newItem = GameObject.Instantiate(newCropItem) as GameObject;
            		cropItem =newItem.GetComponent<rCropItem>();

					if (cropRef.topGrid.GetChildList().Count <= cropRef.bottomGrid.GetChildList().Count)
					{
                        newItem.transform.parent = cropRef.topGrid.transform;
					}
					else
					{
						newItem.transform.parent = cropRef.bottomGrid.transform;
					}

					newItem.transform.localScale = Vector3.one;
					newItem.transform.localPosition = new Vector3(newItem.transform.localPosition.x, newItem.transform.localPosition.y, 0);
            	}				
					
                InitializeCropItem(cropItem, tempItem);	
            }
        }

        // Reposition runs only after every cell is parented, so each grid lays out the full set at
        // once.
        cropRef.topGrid.Reposition();
        cropRef.bottomGrid.Reposition();
        Singleton<SNSLoader>.Instance.Hide();
	}
	
	
    public void InitializeCropItem(rCropItem itemRefs, mIsoObjectExt item)
	{
		// Image and localized name are filled for every item, locked or not.
		itemRefs.cropImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.cropImage);
		itemRefs.cropName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);

		// An item counts as unlocked when player level is at least UnlockLevel: at level 5 an
		// UnlockLevel of 5 shows the unlocked panel, and at level 4 it shows the locked one.
		if(Singleton<cData>.Instance.PlayerData.Level >= item.UnlockLevel)
		{
			itemRefs.lockedItems.SetActive(false);
			itemRefs.unlockedItems.SetActive(true);
            itemRefs.costCoins .text= item.Coins.ToString();
			itemRefs.sellCoins.text = item.Income.ToString();
			itemRefs.xp.text = item.Experience.ToString();
			
			// Title is the localized KEY_TIME text, a colon, then MaturityTime in seconds
			// converted by the helper.
			itemRefs.title.text = Singleton<cLocale>.Instance.GetString("KEY_TIME") +  ":" + 
				GenericHelper.ConvertAndLocalizedSecondsToMinute(item.MaturityTime);
		
			// Shown as owned over max, for example "3/10".
			itemRefs.count.text = item.OwnedCount + "/" + item.MaxCount;
		}
		else
		{
			itemRefs.unlockedItems.SetActive(false);
			itemRefs.lockedItems.SetActive(true);
			
			// SetLabelString writes the KEY_OPEN text first, and the next line appends a space and
			// the level, giving e.g. "<text> 7"; swapping the two steps would overwrite the level.
			Singleton<cLocale>.Instance.SetLabelString("KEY_OPEN", itemRefs.unlockedLevels);
			
			itemRefs.unlockedLevels.text = itemRefs.unlockedLevels.text + " " +item.UnlockLevel;
		}
	}
	
	/// <summary>
	/// Stores the clicked crop before building the plant dialog.
	/// </summary>
	public void SelectedCropItem(mIsoObjectExt isoObject)
	{
        selectedCrop = isoObject;
		InitializeCropPlantDialog();
	}
	
	public void InitializeCropPlantDialog()
	{
	}

    public void CalculateCropsPlant()
    {
    }

    public void PlantCropRequest()
    {
    }
	/// <summary>
	/// Runs from cCropServer's success callback with the transaction's object; it removes the plant
	/// dialog, then copies sprite offsets, maturity, max count, wilt time and the crop's ItemID
	/// onto the plot captured in LoadCropItems, stamping TimeStamp with the current game timer.
	/// </summary>
	public void PlantCrops(mIsoObjectExt selectedCropFromTranc){
		GameObject.Destroy(cropPlantRef.cropPlant.gameObject);
		
        mIsoObjectExt tempobject= selectedFormPlot;
        tempobject.SpriteOffsetX = selectedCropFromTranc.SpriteOffsetX;
        tempobject.SpriteOffsetY = selectedCropFromTranc.SpriteOffsetY;
        tempobject.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
        tempobject.MaturityTime = selectedCropFromTranc.MaturityTime;
        tempobject.MaxCount = selectedCropFromTranc.MaxCount;
        tempobject.WiltTime = selectedCropFromTranc.WiltTime;
        tempobject.CropItemID = selectedCropFromTranc.ItemID;
       
		
	}
	
	/// <summary>
	/// Applies the same field copy as PlantCrops to each plot in the list; foreach casts every
	/// ArrayList element to mIsoObjectExt, so an element of another type throws
	/// InvalidCastException.
	/// </summary>
	public void PlantCropsInBulk(mIsoObjectExt selectedCropFromTranc,ArrayList fromPlotLstFromTranc){
		GameObject.Destroy(cropPlantRef.cropPlant.gameObject);
		foreach (mIsoObjectExt fromPlot in fromPlotLstFromTranc)
        {
        	mIsoObjectExt tempobject= fromPlot;
		 		tempobject.SpriteOffsetX = selectedCropFromTranc.SpriteOffsetX;
		 		tempobject.SpriteOffsetY = selectedCropFromTranc.SpriteOffsetY;
		 		tempobject.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
		 		tempobject.MaturityTime = selectedCropFromTranc.MaturityTime;
		 		tempobject.MaxCount = selectedCropFromTranc.MaxCount;
		 		tempobject.WiltTime = selectedCropFromTranc.WiltTime;
		 		tempobject.CropItemID = selectedCropFromTranc.ItemID;
        }
	}
}
