/*
 * Runs the single quantity dialog used to buy or sell market items. Each Show method loads the
 * "sellBuyDlg" prefab under the dialogs root, pushes it on the view stack with Close, stores the
 * item and callbacks, fills the labels through Init and sets the slider's steps and cap.
 * eSellBuyDlg routes the dialog's events to SliderValueUpdate, BuyItem, SellItem and Close.
 * SliderValueUpdate maps the slider step onto a fixed quantity ladder and reprices the dialog, and
 * BuyItem and SellItem hand the item and count to the stored callback before Close destroys the
 * dialog and clears the shared fields.
 */
using UnityEngine;
using DG.Tweening;
using DebugUtility;
public class cSellBuyDlg : Singleton<cSellBuyDlg>
{
		/// <summary>
		/// Set by ShowInventorySellDialog and ShowWeaponPurchaseDialog; SellItem invokes it, and
		/// Close sets it back to null.
		/// </summary>
		public delegate void SellCallback (mIsoObjectExt item, int count);
		public SellCallback sellCallback;
		
		/// <summary>
		/// Set by the boost, vehicle and weapon Show methods; BuyItem invokes it, and Close sets it
		/// back to null.
		/// </summary>
		public delegate void PurchaseCallback (mIsoObjectExt item, int count);
		public PurchaseCallback purchaseCallback;

		/// <summary>
		/// The item being priced. In the inventory sell dialog this can be the catalogue entry
		/// rather than the item that was passed in.
		/// </summary>
		mIsoObjectExt selectedItem;
		rSellBuyDlg refs;
		/// <summary>
		/// Stays false until the first Show method has set the slider's steps and limit. While it
		/// is false, SliderValueUpdate leaves the raw step index in selectedCount and skips all
		/// repricing. Close never resets it.
		/// </summary>
		bool CustomeSliderValue = false;
		/// <summary>
		/// True only in the inventory sell dialog. It makes SliderValueUpdate show sell prices
		/// instead of buy totals coloured by affordability.
		/// </summary>
		bool isSellOnlyDialog = false;
		/// <summary>
		/// The quantity ladder: slider step k (counting from 1) selects sliderValues[k-1]. With 5
		/// steps the choices are 1, 2, 3, 4 and 5.
		/// </summary>
		int[] sliderValues = new int[] { 1, 2, 3, 4, 5, 10, 25, 50, 100, 150, 200 };
		/// <summary>
		/// The cap applied to the ladder value. A ladder entry above the item's real limit still
		/// yields the limit.
		/// </summary>
		int sliderLimit = 200;
		int selectedCount = 1;
		/// <summary>
		/// Passed to GenericHelper.GetImageScale as the box size the item image is scaled against.
		/// </summary>
		float boxX = 125, boxY = 125;

	protected cSellBuyDlg ()
	{
	}

	/// <summary>
	/// Shows the boost purchase dialog.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="callback">Callback.</param>
	public void ShowBoostPurchaseDialog (mIsoObjectExt item, PurchaseCallback callback)
	{
	    // The shared blocker stays on until Close turns it off.
	    NGUITools.SetActive (Singleton<rDialogs>.Instance.dlgBlocker, true);
	    GameObject obj = MonoBehaviour.Instantiate (Resources.Load ("sellBuyDlg")) as GameObject;
	    // Close is registered with the view stack, so the dialog can be torn down from there as
	    // well as from its own button.
	    Singleton<cViewStack>.Instance.PushView (obj, Close);
	    selectedItem = item;
	    isSellOnlyDialog = false;
	    purchaseCallback = callback;
	    obj.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
	    obj.transform.localPosition = Vector3.zero;
	    obj.transform.localScale = Vector3.one;
	    Init (obj);
	    NGUITools.SetActive (refs.attackDefenceGrp, false);
	    DisableSellBtn ();
	    refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
	    // Value 0 is the first slider step, which maps to a quantity of 1.
	    refs.slider.value = 0;

	    NGUITools.SetActive (refs.diamondsGrp, true);
	    NGUITools.SetActive (refs.coinsGrp, false);
		int limit = 200;
	    // A MaxCount of zero or less means no cap, so up to 200 can be chosen. Otherwise the room
	    // left is used: with MaxCount 10 and 3 owned, the limit is 7, giving 6 slider steps whose
	    // last step yields min(7, 10) = 7.
	    if (item.MaxCount > 0) {
		limit = item.MaxCount - item.OwnedCount;
	    }
	    int min = Mathf.Min (limit, 200);
	    SetSliderStepsAndLimit (min);
	    CustomeSliderValue = true;

	    refs.diamondsCost.text = item.Diamonds.ToString ();
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, refs.itemImage);
		refs.itemCount.text = item.OwnedCount.ToString ();
	}



	/// <summary>
	/// Shows the vehicle purchase dialog.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="callback">Callback.</param>
	public void ShowVehiclePurchaseDialog (mIsoObjectExt item, PurchaseCallback callback)
	{
	    NGUITools.SetActive (Singleton<rDialogs>.Instance.dlgBlocker, true);
	    GameObject obj = MonoBehaviour.Instantiate (Resources.Load ("sellBuyDlg")) as GameObject;
	    Singleton<cViewStack>.Instance.PushView (obj, Close);
		selectedItem = item;
		isSellOnlyDialog = false;
	    purchaseCallback = callback;
	    obj.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
	    obj.transform.localPosition = Vector3.zero;
	    obj.transform.localScale = Vector3.one;
	    Init (obj);
	    NGUITools.SetActive (refs.attackDefenceGrp, true);
	    refs.attackCount.text = item.Attack.ToString ();
	    refs.defenceCount.text = item.Defense.ToString ();
	    DisableSellBtn ();
	    refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
	    refs.slider.value = 0;

	    // Vehicles are priced in diamonds when they have a diamond cost, otherwise in coins. Both
	    // cost labels are filled, but only one group is shown.
	    if (item.Diamonds > 0) {
        	    NGUITools.SetActive (refs.diamondsGrp, true);
        	    NGUITools.SetActive (refs.coinsGrp, false);
	    } else {
    	    NGUITools.SetActive (refs.diamondsGrp, false);
    	    NGUITools.SetActive (refs.coinsGrp, true);
	    }

	    // The owned count comes from the player's item counter rather than item.OwnedCount, and
	    // the remaining room under MaxCount is computed from it too.
	    refs.itemCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString ();
	    int limit = 200;
	    if (item.MaxCount > 0) {
		limit = item.MaxCount - Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID);
	    }

	    int min = Mathf.Min (limit, 200);
	    SetSliderStepsAndLimit (min);

	    CustomeSliderValue = true;

	    refs.coinsCost.text = item.Coins.ToString ();
	    refs.diamondsCost.text = item.Diamonds.ToString ();
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, refs.itemImage);
		// The scale is multiplied onto the image's current local scale, not assigned.
		refs.itemImage.transform.localScale *= GenericHelper.GetImageScale (boxX, boxY, 
		                                                                    refs.itemImage.width, 
		                                                                    refs.itemImage.height, true);
	}

	/// <summary>
	/// Shows the inventory sell dialog.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="callback">Callback.</param>
	public void ShowInventorySellDialog (mIsoObjectExt item, SellCallback callback)
	{
	    NGUITools.SetActive (Singleton<rDialogs>.Instance.dlgBlocker, true);
	    GameObject obj = MonoBehaviour.Instantiate (Resources.Load ("sellBuyDlg")) as GameObject;
	    Singleton<cViewStack>.Instance.PushView (obj, Close);
	    selectedItem = item;
	    // Weapons and armour are swapped for their GameData catalogue entry so that prices are
	    // read from it. The inventory item's InstanceId is then copied onto selectedItem, and that
	    // is what the sell callback receives.
	    if ((ItemTypes.ItemTypesEnum)item.ItemType == ItemTypes.ItemTypesEnum.WeaponItems) {
			selectedItem = (mIsoObjectExt)GenericHelper.GetObject (item.ItemID.ToString (), Singleton<cData>.Instance.GameData.WeaponItems);
	    } else if ((ItemTypes.ItemTypesEnum)item.ItemType == ItemTypes.ItemTypesEnum.ArmourItems) {
			selectedItem = (mIsoObjectExt)GenericHelper.GetObject (item.ItemID.ToString (), Singleton<cData>.Instance.GameData.ArmorItems);		
	    }
	    selectedItem.InstanceId = item.InstanceId;
	    isSellOnlyDialog = true;
	    sellCallback = callback;
	    obj.transform.parent = Singleton <rDialogs>.Instance.gameObject.transform;
	    obj.transform.localPosition = Vector3.zero;
	    obj.transform.localScale = Vector3.one;
	    Init (obj);
	    // Buying is turned off in this dialog by disabling the collider and dimming the sprite.
	    // The sell button is left enabled here.
	    refs.buyBtn.GetComponent<BoxCollider> ().enabled = false;
	    refs.buyBtnSprite.alpha = 0.6f;
	    refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
	    refs.slider.value = 0;
	    refs.itemCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
	    refs.defenceCount.text = item.Defense.ToString ();
	    refs.attackCount.text = item.Attack.ToString ();
	    NGUITools.SetActive (refs.diamondsGrp, false);
	    NGUITools.SetActive (refs.coinsGrp, true);
	    selectedCount = 1;
		
	    // The sell price is a percentage of the buy price. For example, 500 coins with a
	    // SellBuyRatio of 50 gives 500 * 50 / 100 = 250 coins per item.
	    if (selectedItem.Coins > 0) {
			int sellPrice = (int)(selectedItem.Coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100);
			refs.coinsCost.text = (selectedCount * sellPrice).ToString ();
	    } else if (selectedItem.Diamonds > 0) {
		// Diamond items sell for coins. For example, 10 diamonds with a SellBuyRatio of 50 and a
		// DiamondToCoinRatio of 100 gives 10 * 50 * 100 / 100 = 500 coins.
		int sellPrice = (int)(selectedItem.Diamonds * Singleton<cData>.Instance.GameData.SellBuyRatio 
					          * Singleton<cData>.Instance.GameData.DiamondToCoinRatio / 100);
		refs.coinsCost.text = (selectedCount  * sellPrice).ToString ();
	    }

	    int itemCount = 0;

	    if ((ItemTypes.ItemTypesEnum)item.ItemType == ItemTypes.ItemTypesEnum.DecorItems) {
		itemCount = item.OwnedCount;
		itemCount = Singleton<cInventory>.Instance.GetInventorytemCount (item.ItemID, item.ItemType, item.InstanceId);
	    } else {
		itemCount = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID);
		itemCount = Singleton<cInventory>.Instance.GetInventorytemCount (item.ItemID, item.ItemType, item.InstanceId);
	    }
	    // The limit is the owned inventory count and is not capped at 200 here. A count above 200
	    // falls through SetSliderStepsAndLimit to the full ladder with a cap of 200.
	    int min = itemCount;
	    SetSliderStepsAndLimit (min);

	    CustomeSliderValue = true;
	    // With one or none owned there is nothing to choose, so the slider is disabled and faded.
	    if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) <= 1) {
		refs.slider.enabled = false;
		refs.slider.alpha = 0.3f;
	    }
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, refs.itemImage);
		refs.itemImage.transform.localScale *= GenericHelper.GetImageScale (boxX, boxY, 
		                                                                    refs.itemImage.width, 
		                                                                    refs.itemImage.height, true);
	}

	/// <summary>
	/// Shows the weapon purchase dialog.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="purchaseCallback">Purchase callback.</param>
	/// <param name="sellCallback">Sell callback.</param>
	public void ShowWeaponPurchaseDialog (mIsoObjectExt item, PurchaseCallback purchaseCallback, SellCallback sellCallback)
	{
	    NGUITools.SetActive (Singleton<rDialogs>.Instance.dlgBlocker, true);
	    GameObject obj = MonoBehaviour.Instantiate (Resources.Load ("sellBuyDlg")) as GameObject;
	    Singleton<cViewStack>.Instance.PushView (obj, Close);
	    selectedItem = item;
	    isSellOnlyDialog = false;
	    this.purchaseCallback = purchaseCallback;
	    this.sellCallback = sellCallback;
	    obj.transform.parent = Singleton <rDialogs>.Instance.gameObject.transform;
	    obj.transform.localPosition = Vector3.zero;
	    obj.transform.localScale = Vector3.one;
	    Init (obj);
	    NGUITools.SetActive (refs.attackDefenceGrp, true);
	    refs.attackCount.text = item.Attack.ToString ();
	    refs.defenceCount.text = item.Defense.ToString ();
	    refs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
	    // The weapon dialog reads its owned count and remaining room from cInventory using the
	    // item's InstanceId, unlike the vehicle dialog.
	    refs.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount (item.ItemID, item.ItemType, item.InstanceId).ToString ();
	    if (item.Coins > 0) {
			NGUITools.SetActive (refs.coinsGrp, true);
			NGUITools.SetActive (refs.diamondsGrp, false);
			refs.coinsCost.text = item.Coins.ToString ();
	    } else {
		NGUITools.SetActive (refs.coinsGrp, false);
		NGUITools.SetActive (refs.diamondsGrp, true);
		refs.diamondsCost.text = item.Diamonds.ToString ();
	    }

	    int limit = 200;
	    if (item.MaxCount > 0) {
		limit = item.MaxCount - Singleton<cInventory>.Instance.GetInventorytemCount (item.ItemID, item.ItemType, item.InstanceId);
	    }

	    int min = Mathf.Min (limit, 200);
	    SetSliderStepsAndLimit (min);
		
	    DebugUtility.Debug.Log ("number of steps set for weapon" + refs.slider.numberOfSteps);

	    CustomeSliderValue = true;
		refs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, refs.itemImage);
		refs.itemImage.transform.localScale *= GenericHelper.GetImageScale (boxX, boxY, 
		                                                                    refs.itemImage.width, 
		                                                                    refs.itemImage.height, true);
	}

	/// <summary>
	/// Init the specified dialog.
	/// </summary>
	/// <param name="dialog">Dialog.</param>
	void Init (GameObject dialog)
	{
	    // Every Show method calls this after instantiating the prefab, so every other member that
	    // reads refs needs a dialog to be open.
	    refs = dialog.GetComponent<rSellBuyDlg> ();		

	    Singleton<cLocale>.Instance.SetLabelString ("KEY_GOLD", refs.goldLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_GEMS", refs.gemsLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_ATTACK", refs.attackLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_DEFENSE", refs.defenceLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_QUANTITY", refs.quantityLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_SELL", refs.sellLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_BUY", refs.buyLbl);
	    Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", refs.ownedLbl);

	    // The colons are appended after localisation, so they follow the translated text.
	    refs.goldLbl.text += ":";
	    refs.gemsLbl.text += ":";
	    refs.defenceLbl.text += ":";
	    refs.attackLbl.text += ":";
	    refs.quantityLbl.text += ":";
		
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close ()
	{
	    // Destroys the dialog and clears the callbacks and item. Any later BuyItem, SellItem or
	    // SliderValueUpdate call needs a new Show first.
	    GameObject.Destroy (refs.gameObject);
	    NGUITools.SetActive (Singleton<rDialogs>.Instance.dlgBlocker, false);
	    purchaseCallback = null;
	    sellCallback = null;
	    selectedItem = null;
	    GenericHelper.FreeMemory ();
	}

	/// <summary>
	/// Buys the item.
	/// </summary>
	public void BuyItem ()
	{
		// The callback runs before Close, while selectedItem and selectedCount still hold the
		// choice. purchaseCallback must have been set by a Show method.
		purchaseCallback (selectedItem, selectedCount);	
	    Close ();		
	}

	/// <summary>
	/// Sells the item.
	/// </summary>
	public void SellItem ()
	{
	    // sellCallback must have been set by a sell-capable Show method, and it runs before Close
	    // clears the fields.
	    sellCallback (selectedItem, selectedCount);
	    Close ();
	}

	/// <summary>
	/// Updates the selection after the slider value changed.
	/// </summary>
	public void SliderValueUpdate ()
	{
	    // Turns the slider value into a 1-based step index. With 5 steps, the values 0, 0.25, 0.5
	    // and 0.75 give 1 to 4. The value 1 gives (int)5 + 1 = 6, which the next check corrects to
	    // 5.
	    selectedCount = (int)(refs.slider.value * refs.slider.numberOfSteps) + 1;

	    if (refs.slider.value == 1) {
		selectedCount--;
	    }

	    if (CustomeSliderValue) {
			// For example, with 8 steps and a sliderLimit of 30, step 8 reads sliderValues[7] = 50
			// and is capped to 30.
			selectedCount = Mathf.Min (sliderLimit, sliderValues [selectedCount-1]);
			if (selectedItem.Coins > 0) {
				refs.coinsCost.text = (selectedCount * selectedItem.Coins).ToString ();
				// In buy dialogs the coin total is coloured by
				// GenericHelper.SetLessCurrencyTextColor when the player's gold is below it, and
				// reset to white otherwise.
				if (!isSellOnlyDialog && Singleton<cData>.Instance.PlayerData.Gold < (selectedCount * selectedItem.Coins)) {
					GenericHelper.SetLessCurrencyTextColor (refs.coinsCost);
				} else if (!isSellOnlyDialog) {
					refs.coinsCost.color = new Color32 (255, 255, 255, 255);
					refs.coinsCost.snsForceStyle = true;
				} else {
					// In the sell dialog the buy total written above is replaced by the sell price
					// times the count.
					int sellPrice = (int)(selectedItem.Coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100);
					refs.coinsCost.text = (selectedCount  * sellPrice).ToString ();
				}
			} else {
				// This diamond branch also runs for items with no coin price. In the sell dialog
				// the diamond label is hidden, and the coins label shows the coin sell value.
				refs.diamondsCost.text = (selectedCount * selectedItem.Diamonds).ToString ();
				if (!isSellOnlyDialog && Singleton<cData>.Instance.PlayerData.Gems < (selectedCount * selectedItem.Diamonds)) {
					GenericHelper.SetLessCurrencyTextColor (refs.diamondsCost);
				} else if (!isSellOnlyDialog) {
					refs.diamondsCost.color = new Color32 (255, 255, 255, 255);
					refs.diamondsCost.snsForceStyle = true;
				} else {
					int sellPrice = (int)(selectedItem.Diamonds * Singleton<cData>.Instance.GameData.SellBuyRatio 
					                      * Singleton<cData>.Instance.GameData.DiamondToCoinRatio / 100);
					refs.coinsCost.text = (selectedCount  * sellPrice).ToString ();
				}
			}
			
			// Boost quantities show the total boost amount, the count times BoostCount; every
			// other type shows the count.
			if ((ItemTypes.ItemTypesEnum)selectedItem.ItemType == ItemTypes.ItemTypesEnum.BoostItems) {
				refs.itemQuantity.text = (selectedCount * selectedItem.BoostCount).ToString ();
			} else if ((ItemTypes.ItemTypesEnum)selectedItem.ItemType == ItemTypes.ItemTypesEnum.WeaponItems 
				       || (ItemTypes.ItemTypesEnum)selectedItem.ItemType == ItemTypes.ItemTypesEnum.ArmourItems) {
				refs.itemQuantity.text = selectedCount.ToString ();
				// Selling weapons or armour is possible only while the chosen count does not
				// exceed the owned count, which is looked up here without an instance id.
				if (selectedCount > Singleton<cInventory>.Instance.GetInventorytemCount (selectedItem.ItemID, selectedItem.ItemType, null)) {
					DisableSellBtn ();
				} else {
					EnableSellBtn ();
				}
			} else {
				refs.itemQuantity.text = selectedCount.ToString ();
			}
	    }
	}

	/// <summary>
	/// Enables the sell button.
	/// </summary>
	void EnableSellBtn ()
	{
	    // The button's collider is switched on or off together with the fade, so the button's look
	    // and whether it takes clicks stay in step.
	    refs.sellBtnSprite.alpha = 1;
	    refs.sellBtn.GetComponent<BoxCollider> ().enabled = true;
	}

	/// <summary>
	/// Disables the sell button.
	/// </summary>
	void DisableSellBtn ()
	{
	    refs.sellBtnSprite.alpha = 0.6f;
	    refs.sellBtn.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Sets the slider steps and limit.
	/// </summary>
	/// <param name="limit">Limit.</param>
	void SetSliderStepsAndLimit (int limit)
	{
	    // Picks the first ladder entry that is at least the limit and keeps that many steps. A
	    // limit of 30 stops at 50 (index 7), giving 8 steps and a cap of 30. A limit of 0 or less
	    // stops at index 0, giving 1 step and a cap equal to that limit.
	    int i;
	    for (i = 0; i < sliderValues.Length; i++) {
			if (limit <= sliderValues [i]) {
		    	sliderLimit = limit;
		    	refs.slider.numberOfSteps = i + 1;
		    	return;
			}
	    }
	    // Limits above 200 use all 11 ladder steps with a cap of 200.
	    sliderLimit = 200;
	    refs.slider.numberOfSteps = i;
	}

}
