/*
 * Builds, fills and tears down an info dialog for a single iso item. ShowInfoDialog instantiates
 * the dialog prefab under the HUD camera and pushes it on the view stack with Close as its
 * callback. It then fills the name, picture, attribute slots or income section, owned count, sell
 * or income value and description from the given mIsoUIItemData. The item and the dialog's
 * rIsoInfo references are kept in fields that UpdateIncomeUI and UpdateSlotInfo read, so those
 * helpers only work after ShowInfoDialog has set them. Close hides the dialog's listed parts at
 * once, then a coroutine on the dialog waits two end-of-frame points before destroying the objects
 * this view created.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DebugUtility;
using cDebug = DebugUtility.Debug;

public class cIsoInfoView
{
	public const string PREFAB_INFO_DLG = "IsoInfoDlg";
	
	#region Attribute icons
	public const string ICON_ARMY = "icon_army";
	public const string ICON_ATTACK = "icon_attack";
	public const string ICON_DEFENSE = "icon_defense";
	public const string ICON_BASE_DEFENSE = "icon_base_defense";
	public const string ICON_ENERGY = "icon_energy";
	public const string ICON_REPUTATION = "icon_reputation";
	public const string ICON_STAMINA = "icon_stamina";
	public const string ICON_COIN = "icon_gold";
	public const string ICON_XP = "icon_xp";
	public const string ICON_INCOME = "icon_income";
	#endregion
	
	#region Value bar icons
	private const string VALUE_BAR_COINS = "sell_price_bg";
	private const string VALUE_BAR_INCOME = "income_bg";
	#endregion
	
	/// <summary>
	/// The rIsoInfo component of the instantiated dialog. It stays null until ShowInfoDialog runs,
	/// and Close uses that to do nothing.
	/// </summary>
	private rIsoInfo refs;
	private mIsoUIItemData item;
	
	/// <summary>
	/// Every object made through CreateGameObjectFromPrefab goes here so that CloseExecute can
	/// destroy it.
	/// </summary>
	List<GameObject> instantiatedObjects = new List<GameObject>();

	public cIsoInfoView ()
	{
	}

	/// <summary>
	/// With scoutMode true, the bottom value bar is hidden. Everything else is filled as usual.
	/// </summary>
	public void ShowInfoDialog(mIsoUIItemData item, bool scoutMode = false)
	{
		this.item = item;
		
		GameObject infoDlg = CreateGameObjectFromPrefab (PREFAB_INFO_DLG, 
													Singleton<cHUD>.Instance.hudRefs.camera.transform);
		
		// Close is handed to the view stack as this dialog's callback, so the stack and callers of
		// Close share one teardown path.
		Singleton<cViewStack>.Instance.PushView(infoDlg, Close);
		
		refs = infoDlg.GetComponent<rIsoInfo>();
		
		if(scoutMode)
		{
			refs.bottomValueBar.gameObject.SetActive(false);
		}
		
		//Name
		if(item.cropMarketItem!=null)
		{
			refs.itemName.text = item.cropMarketItem.cropName;
			
			// The value bar background depends on the item kind: crop items get the income
			// background, all other items the sell-price one.
			refs.bottomValueBar.spriteName = VALUE_BAR_INCOME;
		}
		else
		{
			refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.isoObject.MultiLingualItemName, item.name);
			
			refs.bottomValueBar.spriteName = VALUE_BAR_COINS;
		}
		
		//<name> (xCount)
		if(item.itemType==20)//Vehicles
		{
			// Item type 20 appends the owned count to the name. For example, a name of Tank with
			// ownedCount 3 becomes "Tank (x3)".
			refs.itemName.text += " (x" + item.ownedCount + ")";
		}
		
		//Image
		UITexture tex = refs.itemPic;
		
		//calculate dimensions
		int w = tex.width;
		// The widget size is captured before a texture is assigned, because GetUIImage receives
		// the widget and the scaling below compares this earlier size with the size it has
		// afterwards.
		int h = tex.height;
	
		if(item.cropMarketItem!=null)
		{
			tex.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item.cropMarketItem.catalogItem, tex);
		}
		else
		{
			tex.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item.isoObject, tex);
		}

		// The factor multiplies the widget's existing scale from the prefab instead of replacing
		// it. The captured size is enlarged 1.8 times before the comparison.
		tex.transform.localScale *= GenericHelper.GetImageScale(w*1.8f, h*1.8f, tex.width, tex.height);
		
		//For Income: Don't show any attributes, just the Income section
		if(item.itemType==5 && item.income>0)	///Reason for check: An Income machine can have Army, Energy and/or Stamina attributes
		{
			// In this branch the attribute slots and crop time box are left as the prefab has
			// them; only the income section is shown.
			UpdateIncomeUI();
		}
		else
		{
			// slotIndex is the next free slot, starting at 1. After all checks it equals the
			// number of shown attributes plus one. For example, attack and army both set leaves it
			// at 3.
			int slotIndex = 1;
			
			#region Attributes
			//Attack
			if(item.attack>0)
			{ 
				UpdateSlotInfo(slotIndex, ICON_ATTACK, Singleton<cLocale>.Instance.GetString("KEY_ATTACK"), item.attack.ToString());
				
				slotIndex++;
			}
			
			//Defense
			if(item.defense>0)
			{ 
				//Barricades, walls, Vehicles
				if(item.itemType==20 || 
					item.itemType==7 || 
					item.itemType==6)	
				{
					// Item types 20, 7 and 6 use the plain defense icon and caption. Every other
					// type with defense uses the base defense ones.
					UpdateSlotInfo(slotIndex, ICON_DEFENSE, Singleton<cLocale>.Instance.GetString("KEY_DEFENSE"), item.defense.ToString());
				}
				//BaseShield
				else
				{
					UpdateSlotInfo(slotIndex, ICON_BASE_DEFENSE, Singleton<cLocale>.Instance.GetString("KEY_BASE_DEFENSE"), item.defense.ToString());	
				}
				
				slotIndex++;
			}
			
			//Army
			if(item.army>0)
			{
				UpdateSlotInfo(slotIndex, ICON_ARMY, Singleton<cLocale>.Instance.GetString("KEY_MAX_ARMY"), item.army.ToString());
				
				slotIndex++;
			}
			
			//Energy
			if(item.energy>0)
			{
				UpdateSlotInfo(slotIndex, ICON_ENERGY, Singleton<cLocale>.Instance.GetString("KEY_ENERGY"), item.energy.ToString());
				
				slotIndex++;
			}
			
			//Stamina
			if(item.stamina>0)
			{
				UpdateSlotInfo(slotIndex, ICON_STAMINA, Singleton<cLocale>.Instance.GetString("KEY_STAMINA"), item.stamina.ToString());
				
				slotIndex++;
			}
			
			//Reputation
			if(item.reputation>0)
			{
				UpdateSlotInfo(slotIndex, ICON_REPUTATION, Singleton<cLocale>.Instance.GetString("KEY_REPUTATION"), item.reputation.ToString());
				
				slotIndex++;
			}
			#endregion Attributes
			
			#region Farming Crops
			// Crops fill two more slots, income and XP, from crop-market values passed as they are
			// without conversion. So a crop with attack set would push XP into slot 3.
			if(item.cropMarketItem!=null)
			{
				//Income
				UpdateSlotInfo(slotIndex, ICON_INCOME, 
								Singleton<cLocale>.Instance.GetString("KEY_INCOME"), 
								item.cropMarketItem.saleValue);
				
				slotIndex++;
				
				//Exp
				UpdateSlotInfo(slotIndex, ICON_XP, 
								Singleton<cLocale>.Instance.GetString("KEY_EXP"), 
								item.cropMarketItem.expValue);
				
				slotIndex++;
				
				//Time
				refs.timeBox.SetActive(true);
				
				refs.timeCaption.text = Singleton<cLocale>.Instance.GetString("KEY_TIME")+":";
				
				refs.timeValue.text = GenericHelper.GetTimeFormat(item.cropMarketItem.maturityTime);
			}
			#endregion Farming Crops
			
			//Move the first attribute closer to center if there is only one attribute
			if(slotIndex==2)
			{
				// A value of 2 means exactly one slot was filled. Only the first icon is moved to
				// the second icon's position; its caption and value labels stay where they are.
				refs.attIcon1.transform.localPosition = refs.attIcon2.transform.localPosition;
			}
		}
		
		/// OWNED ///
		refs.ownedCaption.text = Singleton<cLocale>.Instance.GetString("KEY_OWNED");
		
		if(item.cropMarketItem!=null)
		{
			// For crops, the owned figure comes from cFarming by the object's CropItemID, not from
			// item.count.
			refs.ownedCount.text = Singleton<cFarming>.Instance.GetOwnedCrops(item.isoObject.CropItemID).ToString();
		}
		else
		{
			refs.ownedCount.text = item.count.ToString();
		}
		
		/// SELL ////
		if(item.cropMarketItem!=null)
		{
			refs.sellCaption.text = Singleton<cLocale>.Instance.GetString("KEY_INCOME");
			
			// For crops, the sell row repeats saleValue under the income caption instead of
			// showing a sell price.
			refs.sellValue.text = item.cropMarketItem.saleValue;
		}
		else
		{
			refs.sellCaption.text = Singleton<cLocale>.Instance.GetString("KEY_SELL_PRICE");
			
			refs.sellValue.text = item.sellValue.ToString();
		}
		
		//// DESCRIPTION////
		//Description by item type, Vehicle, decor, base defense, etc..
		if(item.itemType==20)
		{
			// Item types not matched by this chain leave the description text as the prefab has
			// it.
			refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_VEHICLE");
		}
		else if(item.itemType==2)
		{
			refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_GENERAL_DEFENSE");
		}
		else if(item.itemType==1)
		{
			refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_DECOR");
		}
		else if(item.itemType==3)
		{
			refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_FLOOR");
		}
		else if(item.itemType==5)
		{
			// For type 5 the checks run in order income, army, energy, stamina, and the first
			// positive one wins. An item with both army and energy gets the army housing text. If
			// none is positive, only an error is logged.
			if(item.income>0)
			{
				refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_INCOME");
			}
			else if(item.army>0)
			{
				refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_ARMY_HOUSING");
			}
			else if(item.energy>0)
			{
				refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_ENERGY");
			}
			else if(item.stamina>0)
			{
				refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_STAMINA");
			}
			else
			{
				cDebug.LogError("Invalid item type for info description! "+ item.name);
			}
		}
		else if(item.itemType==19)
		{
			refs.description.text = Singleton<cLocale>.Instance.GetString("KEY_INFO_CROPS");
		}
	}
	
	/// <summary>
	/// Fills and shows the collect box from item.maturityTime and item.income. It relies on refs
	/// and item having been set by ShowInfoDialog.
	/// </summary>
	private void UpdateIncomeUI()
	{
		//Collect time
		refs.collectTime.text = GenericHelper.GetTimeFormat(item.maturityTime);
		
		//Collect gold value
		refs.collectGoldCaption.text = Singleton<cLocale>.Instance.GetString("KEY_GOLD");
		
		refs.collectGoldValue.text = item.income.ToString();
		
		refs.collectBox.SetActive(true);
		
		//Daily income
		refs.dailyIncomeCaption.text = Singleton<cLocale>.Instance.GetString("KEY_DAILY_INCOME");
		
		// Income per cycle is scaled to a day, with maturityTime counted in seconds. For example,
		// income 100 with maturityTime 3600 gives 100*86400/3600 = 2400.
		refs.dailyIncomeValue.text = Mathf.CeilToInt((float)(item.income*24*60*60/item.maturityTime)).ToString();
	}
	
	/// <summary>
	/// Writes one attribute into slot 1, 2 or 3. It activates the icon, sets its sprite and resizes
	/// it with MakePixelPerfect. Only slots 1 and 2 append the owned count for item types 20 and
	/// 60; slot 3 never does.
	/// </summary>
	private void UpdateSlotInfo(int slotIndex, string spriteName, string caption, string value)
	{
		if(slotIndex==1)
		{
			refs.attIcon1.gameObject.SetActive(true);
			
			refs.attIcon1.spriteName = spriteName;
			
			refs.attIcon1.MakePixelPerfect();
			
			//Caption, for farming crops income
			refs.attCaption1.text = caption;
			
			refs.attValue1.text = value;
			
			//Vehicles: Defense with number of vehicles owned. example: 30 (x3)
			if(item.itemType==20 ||
				item.itemType==60)
			{
				refs.attValue1.text = value + " (x"+item.ownedCount+")";
			}
		}
		else if(slotIndex==2)
		{
			refs.attIcon2.gameObject.SetActive(true);
			
			refs.attIcon2.spriteName = spriteName;
			
			refs.attIcon2.MakePixelPerfect();
			
			//Caption, for farming crops income
			refs.attCaption2.text = caption;
			
			refs.attValue2.text = value;
			
			//Vehicles: Defense with number of vehicles owned. example: 30 (x3)
			if(item.itemType==20 ||
				item.itemType==60)
			{
				refs.attValue2.text = value + " (x"+item.ownedCount+")";
			}
		}
		else if(slotIndex==3)
		{
			refs.attIcon3.gameObject.SetActive(true);
			
			refs.attIcon3.spriteName = spriteName;
			
			refs.attIcon3.MakePixelPerfect();
			
			//Caption, for farming crops income
			refs.attCaption3.text = caption;
			
			refs.attValue3.text = value;
		}
		else
		{
			// A fourth attribute or more is dropped and only logged.
			cDebug.Log("More than three attributes for info dialog.");
		}
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		// The prefab is loaded from Resources by name, and the new instance is recorded so Close
		// can later destroy it.
		GameObject go = GameObject.Instantiate(Resources.Load(prefabName)) as GameObject;
		
		AddToParent(go, parentContainer);
		
		instantiatedObjects.Add(go);
		
		return go;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		// After parenting, local position and scale are reset, so the dialog sits at the
		// container's origin at unit scale whatever transform the prefab was saved with.
		go.transform.parent = parentContainer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
	}
	
	public void Close()
	{
		if(refs==null)
			return;
		
		//Hiding does not remove items from ui-stack,
		//so it must be disabled.
		
		foreach(UISprite sprite in refs.hideSprites)
		{
			if(sprite!=null)
			{
				sprite.enabled = false;
			}
		}
		
		foreach(GameObject go in refs.hideObjects)
		{
			if(go!=null)
			{
				go.SetActive(false);
			}
		}
		
		// The coroutine runs on the dialog's own component, which is one of the objects
		// CloseExecute later destroys.
		refs.StartCoroutine(CloseNextFrameCoroutine(this));
	}
	
	IEnumerator CloseNextFrameCoroutine(cIsoInfoView infoView)
	{
		// Teardown waits for two end-of-frame points, so the parts hidden above are drawn hidden
		// before anything is destroyed.
		yield return new WaitForEndOfFrame();
		
		//Wait another frame, may need to draw gui.
		yield return new WaitForEndOfFrame();
		
		CloseExecute(infoView);
	}
	
	/// <summary>
	/// Destroys the objects listed in the view passed in, which need not be this instance, then
	/// calls GenericHelper.FreeMemory.
	/// </summary>
	public void CloseExecute(cIsoInfoView infoView)
	{
		foreach(GameObject instantiatedObject in infoView.instantiatedObjects)
		{
			cDebug.Log("instantiatedObject "+instantiatedObject);
			
			GameObject.Destroy(instantiatedObject);
		}
		
        infoView = null;
        
    	GenericHelper.FreeMemory();
	}
}
