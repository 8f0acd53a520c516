/*
 * Builds and tears down the crop market UI. OpenMarket loads the market prefab under the HUD
 * camera, pushes it on the view stack with a back-button handler and disables the HUD. It then
 * makes one crop item from a prefab and clones the rest from that first one, filling each from an
 * mCropMarketItem. Every object it creates is tracked, so CloseMarket can destroy them all and
 * reset the cache. CloseMarket reads the tracking list, so OpenMarket has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCropMarketView : Singleton<cCropMarketView>
{
	const string MARKET_PREFAB = "CropMarket";
	const string CROP_PREFAB = "CropItem";


	/// <summary>
	/// Holds every object made by the two Create helpers; CloseMarket destroys them and sets the
	/// list to null.
	/// </summary>
	List<GameObject> instantiatedObjects;

	/// <summary>
	/// The first crop item; every later item is cloned from it, and it is cleared on close so that
	/// the next open loads the prefab again.
	/// </summary>
	GameObject cropItemContainerCache;

	rCropMarketFrame marketFrameRefs;

	/// <summary>
	/// Set to the game timer whenever a sold-out item is shown; nothing else in this class reads
	/// it.
	/// </summary>
	int startTime;

	public void OpenMarket(mCropMarketData viewData)
	{
		instantiatedObjects = new List<GameObject>();
		
		GameObject marketObject = CreateGameObjectFromPrefab(MARKET_PREFAB, cHUD.Instance.hudRefs.camera.transform);
		cViewStack.Instance.PushView(marketObject, CloseMarketFromAndroidBackButton);
		
		Vector3 pos = marketObject.transform.localPosition;
		// The whole market is moved up 30 local units from where AddToParent placed it.
		pos.y += 30;
		marketObject.transform.localPosition = pos;

		marketFrameRefs = marketObject.GetComponent<rCropMarketFrame>();

		cHUD.Instance.DisableHud();
		cHUD.Instance.hudRefs.menuBlocker.SetActive(true);


		marketFrameRefs.marketTitle.text = Singleton<cLocale>.Instance.GetString("KEY_CROP_MARKET");

		GameObject cropItemGO = null;

		GameObject parentContainer = marketFrameRefs.scrollView;

		float x = 0, y = 0, def = 272f, x1 = -127, y1 = -160f;

		float w = 2.02f;
		float h = parentContainer.collider.bounds.size.y;

		// Because w is fixed at 2.02, multiplier works out to 1.2 every time.
		float multiplier = (w /  2.02f ) * 1.2f;
		var count = 1;
		foreach(var item in viewData.cropItems)
		{
			// count starts at 1 and rises only for cloned items, so the first 12 items pass this
			// check and the 13th stops the loop.
			if(count >= 12) 
				break;
			
			rCropMarketItem marketItemRefs = null;
			y = 0;
			x = x1;
			
			// The first item comes from the prefab and fixes x1 and y1 for all later items.
			if(cropItemContainerCache == null)
			{
				cropItemGO = CreateGameObjectFromPrefab(CROP_PREFAB, parentContainer.transform);
				cropItemContainerCache = cropItemGO;
				marketItemRefs = cropItemGO.GetComponent<rCropMarketItem>();

				// x1 is recomputed here, but the first item has already taken its x value from the
				// starting x1 of -127.
				y1 = 3.06f * h / 10.85f;
				x1 = 1.43f * w / 2.30f;
			}
			else
			{
				cropItemGO = CreateGameObjectAsClone(cropItemContainerCache, parentContainer.transform);
				marketItemRefs = cropItemGO.GetComponent<rCropMarketItem>();

				// Alternate Crop item x position.

				count++;
				// Every even count replaces def, and def keeps that value for all later items; the
				// item's local x is def times 1.2, and its local y is x.
				if(count % 2 == 0)
				{
					def = 1.47f * w / 2.17f;
					if(count != 12)
					{
						y = y1;
					}
				}
				else
				{ 
					x = x1;
				}

			}
			// With w fixed, itemWidth is 0.909.
			var itemWidth = w * 0.45f;
			cropItemGO.transform.localPosition = new Vector3(def * multiplier, x, 0);
			var catalogItem = item.catalogItem;
			marketItemRefs.lblCropName.text = item.cropName;
			marketItemRefs.imgCrop.mainTexture = cCatalog.Instance.GetCropUIImage(catalogItem);

			// The image width is scaled against 0.54 of the item collider's height, and the image
			// height against 0.54 of its width.
			marketItemRefs.imgCrop.width = (int)(itemWidth * (float)marketItemRefs.imgCrop.width / (cropItemGO.collider.bounds.size.y * 0.54f));
			marketItemRefs.imgCrop.height = (int)(itemWidth * (float)marketItemRefs.imgCrop.height / (cropItemGO.collider.bounds.size.x * 0.54f));
			
			
			// Locked items show only the disabled set and the required level, and their button is
			// turned off.
			if(item.isLocked)
			{
				marketItemRefs.disabledSet.SetActive(true);
				marketItemRefs.enabledSet.SetActive(false);
				marketItemRefs.lblRequireslevel.text = item.requiredLevelCaption;
				marketItemRefs.button.enabled = false;
			}
			else
			{
				marketItemRefs.disabledSet.SetActive(false);
				marketItemRefs.enabledSet.SetActive(true);
				marketItemRefs.lblRequireslevel.text = string.Empty;
				marketItemRefs.button.enabled = true;
				
				marketItemRefs.lblTimeCaption.text = item.timeCaption;
				marketItemRefs.lblTimeValue.text = item.timeValue;
				marketItemRefs.lblCostCaption.text = item.costCaption;
				marketItemRefs.lblCostValue.text = item.costValue;
				marketItemRefs.lblSaleCaption.text = item.saleCaption;
				marketItemRefs.lblSaleValue.text = item.saleValue;
				marketItemRefs.lblExpCaption.text = item.expCaption;
				marketItemRefs.lblExpValue.text = item.expValue;
				// Shows remaining over maximum, for example "3/5".
				marketItemRefs.lblRemaining.text = item.remainingCount + "/" + item.maxCount;
				
				// The cost text turns to the low-currency color when gold is below the integer
				// value of the cost string.
				if(cData.Instance.PlayerData.Gold < GenericHelper.IntValue(item.costValue))
				{
					GenericHelper.SetLessCurrencyTextColor(marketItemRefs.lblCostValue);
				}

				// A sold-out item has its remaining text replaced and its button disabled, even
				// though it is unlocked.
				if(item.isMaxedOut)
				{
					GenericHelper.SetLessCurrencyTextColor(marketItemRefs.lblRemaining);
					marketItemRefs.lblRemaining.text = Singleton<cLocale>.Instance.GetString("KEY_SOLD_OUT");
					marketItemRefs.button.enabled = false;
					
					startTime = cData.Instance.GameData.GameTimer;
				}
			}
			
			// add tapEvent to each of the cropItems in market
			
			marketItemRefs.tapEvent.itemData = item;
			
		}
	}

	GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject go = Object.Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(go, parentContainer);
		instantiatedObjects.Add(go);
		return go;
	}
	
	GameObject CreateGameObjectAsClone(GameObject originalObject, Transform parentContainer)
	{
		GameObject go = Object.Instantiate(originalObject) as GameObject;
		AddToParent(go, parentContainer);
		instantiatedObjects.Add(go);
		return go;
	}
	
	void AddToParent(GameObject go, Transform parentContainer)
	{
		// A new object is reset to local zero and unit scale, and OpenMarket positions it
		// afterwards.
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}

	public void CloseMarket(bool disableMenuBlocker = true)
	{
		cHUD.Instance.EnableHud();
		if(disableMenuBlocker)
		{
			// With false, as passed from PurchaseSeeds, the blocker stays up for the plant dialog.
			cHUD.Instance.hudRefs.DisableMenuBlockerNextFrame();
		}

		var len = instantiatedObjects.Count;
		for (int i = 0; i < len; i++) 
		{
			Object.DestroyObject(instantiatedObjects[i]);
		}
		instantiatedObjects = null;
		cropItemContainerCache = null;
		marketFrameRefs = null;
	}
	
	/// <summary>
	/// Returns a factor that shrinks the image until it fits the box and never enlarges it; for
	/// example, a 200x100 image in a 100x100 box gives ratios 2 and 1, so 0.5, and an image that
	/// already fits gives 1.
	/// </summary>
	float GetImageScale(float boxWidth, float boxHeight, int imageWidth, int imageHeight)
	{
		float ratio = 1.0f;
		
		float isoWidthRatio = imageWidth / boxWidth;
		float isoHeightRatio = imageHeight / boxHeight;
		
		if(isoWidthRatio > 1.0f || isoHeightRatio > 1.0f)
		{
			if(isoWidthRatio > isoHeightRatio)
			{
				ratio = 1.0f / isoWidthRatio;
			}
			else
			{
				ratio = 1.0f / isoHeightRatio;
			}
		}
		return ratio;
	}
	
	public void CloseMarketFromAndroidBackButton()
	{
		// Goes through cCropMarket so that the buttons reset and the view data is released as well
		// as the objects.
		cCropMarket.Instance.CloseMarket (true);
	}
}
