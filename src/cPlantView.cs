/*
 * Runs the planting dialog for one crop-market item. Opening instantiates the prefab, registers
 * cCropMarket.PlantCanceled as the view-stack close action, fills labels and the crop image, and
 * gives the slider one step per plantable plot. UpdateNumberOfPlots turns the slider position into
 * a plot count, updates the cost and count labels and passes the count to the dialog's
 * ePlantTapped handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class cPlantView : Singleton<cPlantView>
{
	/// <summary>
	/// Taken from the cost label on open so UpdateNumberOfPlots can restore it after showing the
	/// low-gold colour.
	/// </summary>
	private Color costOriginalColor = Color.black;
	private const string DLG_PREFAB = "PlantDlg";
	List<GameObject> instantiatedObjects;	
	rPlantDlg refs;	
	ePlantTapped plantEvent;
	/// <summary>
	/// The smaller of the empty plots and the seeds in stock; with 7 empty plots and 4 seeds left,
	/// the value is 4.
	/// </summary>
	int emptyPlotsCount;
	float sliderIncrement;
	mCropMarketItem itemData;

	public void OpenPlantDialog(mCropMarketItem itemData)
	{
		this.itemData = itemData;
		instantiatedObjects = new List<GameObject>();
		GameObject plantDlgObject = CreateGameObjectFromPrefab(DLG_PREFAB, Singleton<cHUD>.Instance.hudRefs.camera.transform);

		Singleton<cViewStack>.Instance.PushView(plantDlgObject, Singleton<cCropMarket>.Instance.PlantCanceled);

		//Need to kind of offset the dlg since it floats kind of uniquely.
		Vector3 localPosition = plantDlgObject.transform.localPosition;
		localPosition.y += 30.0f;
		plantDlgObject.transform.localPosition = localPosition;
		
		refs = plantDlgObject.GetComponent<rPlantDlg>();
		plantEvent = plantDlgObject.GetComponent<ePlantTapped>();
					
		//blank the hud
		Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cHUD>.Instance.hudRefs.menuBlocker.SetActive(true);
		
		//Populate the data
		int fixedWidth = refs.imgCrop.width;
		int fixedHeight = refs.imgCrop.height;
		float imageScale = 0.0f;
	
		costOriginalColor = refs.lblCostValue.color;
		mIsoObjectExt crop = itemData.catalogItem;
		refs.lblCropName.text = itemData.cropName;
		refs.lblInstructions.text = Singleton<cLocale>.Instance.GetString("KEY_PLANT_INSTRUCTIONS");
		refs.lblPlantBtn.text = Singleton<cLocale>.Instance.GetString("KEY_ISO_PLANT");
		refs.imgCrop.mainTexture = Singleton<cCatalog>.Instance.GetCropUIImage(crop);

		if (imageScale == 0.0f)
		{
			imageScale = GetImageScale(fixedWidth, fixedHeight, refs.imgCrop.width, refs.imgCrop.height);
		}

		Dictionary<string, string> replacePairs = new Dictionary<string, string>();
		replacePairs.Add("FMT_QUANTITY", itemData.remainingCount.ToString());
		refs.seedsInStock.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SEEDS_IN_STOCK", replacePairs);
		
		refs.imgCrop.transform.localScale *= imageScale;

		emptyPlotsCount = Mathf.Min(Singleton<cFarming>.Instance.GetEmptyFarmPlots().Count, itemData.remainingCount);
		
		refs.slider.numberOfSteps = emptyPlotsCount;
		// With one plot the slider cannot move, so its thumb collider is disabled and its value
		// pinned to 1.
		if (emptyPlotsCount == 1)
		{
			sliderIncrement = 1.0f;
			refs.thumbCollider.enabled = false;
			refs.slider.value = 1.0f;
		}
		else
		{
			// Spreads the counts evenly over the slider range 0..1, so 5 plots give 0.25 per step.
			sliderIncrement = 1.0f / (emptyPlotsCount - 1);	
		}

		if (Singleton<cData>.Instance.PlayerData.Gold < GenericHelper.IntValue(itemData.costValue))
		{
			GenericHelper.SetLessCurrencyTextColor(refs.lblCostValue);
		}
		plantEvent.itemData = itemData;
	}

	public void UpdateNumberOfPlots()
	{
		// With 5 plots and an increment of 0.25, value 0 gives 1, value 0.5 gives ceil(2)+1 = 3
		// and value 1.0 gives 5; Min caps the single-plot case of 1+1 = 2 back to 1.
		int plotsToBePurchasedCount = Mathf.Min(emptyPlotsCount, Mathf.CeilToInt(refs.slider.value / sliderIncrement)+1);

		int cost = itemData.coins * plotsToBePurchasedCount;
		refs.lblCostValue.text = cost.ToString();
		refs.lblPlotsRemaining.text = plotsToBePurchasedCount.ToString() + "/" + emptyPlotsCount.ToString();
		
		if (Singleton<cData>.Instance.PlayerData.Gold < cost)
		{
			GenericHelper.SetLessCurrencyTextColor(refs.lblCostValue);
		}
		else
		{
			refs.lblCostValue.color = costOriginalColor;
		}

		plantEvent.count = plotsToBePurchasedCount;
		
		Singleton<cIsoUIView>.Instance.DisablePlantButton();
		Singleton<cIsoUIView>.Instance.DisableSellButton();
		Singleton<cIsoUIView>.Instance.DisableStoreButton();
		Singleton<cIsoUIView>.Instance.DisableRotateButton();
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject newGameObject = Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(newGameObject, parentContainer);
		instantiatedObjects.Add(newGameObject);
		return newGameObject;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	
	public void ClosePlantDialog()
	{
		if (instantiatedObjects == null)
		{
			return;
		}		
        Singleton<cHUD>.Instance.EnableHud(false);
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		
		for (int i = 0; i < instantiatedObjects.Count; i++)
		{
			DestroyObject(instantiatedObjects[i]);
		}
		
		instantiatedObjects = null;
		refs = null;
		GenericHelper.FreeMemory();		
	}
	
	/// <summary>
	/// Shrinks to fit and never enlarges, and the larger image-to-box ratio decides. A 200x150
	/// image in a 100x100 box gives ratios 2 and 1.5, so the scale is 0.5; an 80x60 image keeps 1.
	/// </summary>
	private float GetImageScale(float boxWidth, float boxHeight, int imageWidth, int imageHeight)
	{
		float imageScale = 1.0f;
		float widthScale = (imageWidth / boxWidth);
		float heightScale = (imageHeight / boxHeight);
		
		if (widthScale > 1.0f || heightScale > 1.0f)
		{
			if (widthScale > heightScale)
			{
				imageScale = 1.0f / widthScale;
			}
			else
			{
				imageScale = 1.0f / heightScale;
			}
		}
		
		return imageScale;
	}
}
