using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kingdom map: builds the world (map, backgrounds, props, objects, denizens) from the
/// player's inventory, or from another player's while spying, and takes it down; sends taps on
/// the map to the NGUI iso UI, the income and the farming; runs placing (buying or restoring),
/// moving, turning, storing and selling of objects; keeps the moved objects for the edits sent
/// every 30 seconds; and each Tick shows the crops' growth stages and the ready icons.
///
/// An inventory entry (GameData.CurrentPlayerInventory or SpyInventory: instance id -> entry)
/// holds "i57" the item id and "i67" the owned count, as the server's instance lists carry them,
/// "timeStamp", "cropItemID" and "cropTimeStamp" as cData.UpdatePlayerInventory writes them,
/// "x", "y", "flipped" and "regionId" as cGame writes the edits, and "isStored" for an object in
/// storage.
/// </summary>
public class cIso : Singleton<cIso>
{
	/// <summary>
	/// Set while a panel is open over the map; the map takes no taps then.
	/// </summary>
	public bool isUIOpen { get; set; }

	/// <summary>
	/// The map's objects and drawing; null while no world is built.
	/// </summary>
	public IsoLib isoLib { get; private set; }

	/// <summary>
	/// The models (mIsoObjectExt) of the objects on the map; null while no world is built.
	/// </summary>
	public ArrayList updateObjectsArray { get; private set; }

	/// <summary>
	/// Models moved or turned since the last edit request, by instance id.
	/// </summary>
	public Dictionary<string, object> updateObjectsDictionary { get; private set; }

	/// <summary>
	/// The type of the panel a spy visit was started from.
	/// </summary>
	public System.Type spyState { get; private set; }

	/// <summary>
	/// The object being placed (bought or restored), until it is confirmed or cancelled.
	/// </summary>
	private mIsoObjectExt addingObject;
	private bool isRestoringItem;
	private mIsoObjectExt sellingObject;
	private bool isGiftIconShown;
	private CCSprite giftIcon;
	/// <summary>
	/// The player's own inventory (cInventory.inventoryObjectsDictionary) while a player is visited.
	/// </summary>
	private Dictionary<string, object> ownInventoryObjects;

	/// <summary>
	/// Tag of the ready icon child on an object's sprite.
	/// </summary>
	private const int READY_ICON_TAG = 1;

	protected cIso()
	{
		updateObjectsDictionary = new Dictionary<string, object>();
	}

	#region World

	/// <summary>
	/// Builds the first world, when the game has loaded.
	/// </summary>
	public void Initialize()
	{
		CreateIsoWorld();
	}

	/// <summary>
	/// Builds the world of the current region from the player's inventory, or from the visited
	/// player's in spy mode.
	/// </summary>
	public void CreateIsoWorld()
	{
		if (isoLib != null)
		{
			DestroyIsoWorld();
		}
		mGameData gameData = Singleton<cData>.Instance.GameData;
		Dictionary<string, object> inventory = gameData.IsSpyMode ? gameData.SpyInventory : gameData.CurrentPlayerInventory;

		IsoMap isoMap = new IsoMap();
		isoMap.initWithFile(gameData.IsSpyMode, false);
		isoMap.mapRegion = gameData.CurrentRegion;
		isoMap.mapSize = GetMapSize(inventory);
		isoMap.createTiles();
		isoLib = new IsoLib(isoMap);

		IsoViewBackgrounds backgrounds = new IsoViewBackgrounds();
		backgrounds.CreateBackground();
		backgrounds.CenterBackground();

		updateObjectsArray = new ArrayList();
		Singleton<cFarming>.Instance.Init();
		foreach (KeyValuePair<string, object> entry in inventory)
		{
			mIsoObjectExt model = GetMapObject(entry.Key, entry.Value as Dictionary<string, object>);
			if (model != null)
			{
				Dictionary<string, object> item = entry.Value as Dictionary<string, object>;
				AddObjectToMap(model, GenericHelper.GetInt("x", item), GenericHelper.GetInt("y", item), GenericHelper.GetBool("flipped", item));
			}
		}
		Tick();
		if (isGiftIconShown)
		{
			ShowGiftIcon();
		}
		Singleton<cDenizenMap>.Instance.CreateDenizens();
	}

	public void DestroyIsoWorld()
	{
		if (isoLib == null)
		{
			return;
		}
		ResetModes();
		// Moves not sent yet are kept with the saved edits, while the objects still tell where
		// they stand; the next edit request sends them.
		if (updateObjectsDictionary.Count > 0)
		{
			Singleton<cData>.Instance.GameData.IsoEditedObjects = Singleton<cGame>.Instance.EditedObjectsToDictionary(updateObjectsDictionary);
			updateObjectsDictionary.Clear();
		}
		foreach (mIsoObjectExt model in updateObjectsArray)
		{
			model.IsoUserData = null;
		}
		isoLib.theIsoView.destroy();
		isoLib = null;
		updateObjectsArray = null;
		giftIcon = null;
	}

	/// <summary>
	/// Side of the map in tiles: the largest expansion owned, between the smallest and the
	/// largest map.
	/// </summary>
	private int GetMapSize(Dictionary<string, object> inventory)
	{
		int size = IsoMapDefinition.MAP_SIZE_MIN;
		foreach (object entry in inventory.Values)
		{
			mIsoObjectExt expansion = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.ExpansionItems, GenericHelper.GetInt("i57", entry as Dictionary<string, object>).ToString()) as mIsoObjectExt;
			if (expansion != null)
			{
				size = Mathf.Max(size, expansion.MapSize);
			}
		}
		return Mathf.Min(size, IsoMapDefinition.MAP_SIZE_MAX);
	}

	/// <summary>
	/// The model of an inventory entry that stands on the current region's map, made from the
	/// catalogue of buildings and farm plots, defences, decorations and floors; null for anything
	/// else (stored, elsewhere, or not a map item).
	/// </summary>
	private mIsoObjectExt GetMapObject(string instanceId, Dictionary<string, object> item)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		string itemId = GenericHelper.GetInt("i57", item).ToString();
		int regionId = GenericHelper.GetInt("regionId", item);
		if (GenericHelper.GetBool("isStored", item) || (regionId < 0 ? 0 : regionId) != gameData.CurrentRegion)
		{
			return null;
		}
		mIsoObjectExt catalogItem = null;
		foreach (Dictionary<string, object> catalog in new Dictionary<string, object>[] { gameData.RealEstateItems, gameData.DefenseItems, gameData.DecorItems, gameData.GroundsItems })
		{
			if (catalog != null && catalog.ContainsKey(itemId))
			{
				catalogItem = catalog[itemId] as mIsoObjectExt;
			}
		}
		if (catalogItem == null)
		{
			return null;
		}
		mIsoObjectExt model = new mIsoObjectExt();
		model = model.Clone(catalogItem);
		model.InstanceId = instanceId;
		model.RegionID = gameData.CurrentRegion;
		model.OwnedCount = GenericHelper.GetInt("i67", item);
		model.TimeStamp = GenericHelper.GetInt("timeStamp", item);
		model.CropTimeStamp = GenericHelper.GetInt("cropTimeStamp", item);
		int cropItemId = GenericHelper.GetInt("cropItemID", item);
		if (cropItemId > 0)
		{
			model.CropItemID = cropItemId;
		}
		return model;
	}

	/// <summary>
	/// Puts a placed model on the map at (x, y), or at the first free place when it has none or
	/// that place is taken.
	/// </summary>
	private void AddObjectToMap(mIsoObjectExt model, int x, int y, bool flipped)
	{
		IsoObject obj = isoLib.addObject(model, 0, 0, flipped);
		if (!isoLib.canPlace(obj, x, y))
		{
			isoLib.findFreeTile(obj, out x, out y);
		}
		isoLib.moveObject(obj, x, y, false);
		isoLib.occupy(obj, true);
		updateObjectsArray.Add(model);
		if (model.ItemType == (int)eCoreItemType.FARM_PLOT)
		{
			Singleton<cFarming>.Instance.AddFarmPlot(model);
		}
	}

	/// <summary>
	/// Records an expansion bought: the player owns it, and the next world is as large as it.
	/// setMapItemsCountArray lays the map out again.
	/// </summary>
	public void SetMapSize(mIsoObjectExt expansion)
	{
		addToCurrentPlayerInventory(expansion);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(expansion.ItemID, 1);
	}

	/// <summary>
	/// Lays the map out again at the size of the expansions owned and puts every object and denizen
	/// back on its tiles.
	/// </summary>
	public void setMapItemsCountArray()
	{
		DestroyIsoWorld();
		Singleton<cDenizenMap>.Instance.DestroyDenizens();
		CreateIsoWorld();
	}

	#endregion

	#region Taps

	/// <summary>
	/// A tap on an object: while the tutorial runs, only what its step asks for answers (an empty
	/// plot is planted in the farming step, a building whose income is ready is collected in the
	/// collect step); in spy mode its info; a building whose income is ready is collected; otherwise
	/// the object is selected and its dialog shown. A second tap on the selected object unselects it.
	/// </summary>
	public void ObjectTapped(IsoObject obj)
	{
		mIsoObjectExt model = obj.userData as mIsoObjectExt;
		// Still being bought, or in a placement: the object answers no taps.
		if (addingObject != null || model.InstanceId == null || Singleton<cIsoUI>.Instance.IsBusy(model.InstanceId))
		{
			return;
		}
		cTutorial tutorial = Singleton<cTutorial>.Instance;
		if (tutorial.IsTutorialMode())
		{
			if (model.ItemType == (int)eCoreItemType.FARM_PLOT && tutorial.IsTutorialFarmingStep())
			{
				if (Singleton<cFarming>.Instance.IsFarmPlotEmpty(model) && !tutorial.IsPlantingCrop())
				{
					tutorial.PlantCrop(model);
				}
			}
			else if (tutorial.IsTutorialCollectIncomeStep() && IsIncomeReady(model))
			{
				Singleton<cIncome>.Instance.CollectIncome(model);
			}
			return;
		}
		if (Singleton<cData>.Instance.GameData.IsSpyMode)
		{
			Singleton<cIsoUI>.Instance.ScoutInfoTapped(model);
			return;
		}
		if (isoLib.selectedObject == obj)
		{
			UnselectObject();
			return;
		}
		if (IsIncomeReady(model))
		{
			Singleton<cIncome>.Instance.CollectIncome(model);
			return;
		}
		isoLib.selectObject(obj);
		Singleton<cGame>.Instance.SelectedObject(model);
		Singleton<cIsoUI>.Instance.ObjectTapped(model);
	}

	/// <summary>
	/// A tap on a tile: the object being placed goes there; the selected object moves there when it
	/// fits (a drag ended on that tile), else it is unselected.
	/// </summary>
	public void TileTapped(IsoTile tile)
	{
		if (addingObject != null)
		{
			IsoObject ghost = addingObject.IsoUserData as IsoObject;
			isoLib.moveObject(ghost, tile.xIndex, tile.yIndex, false);
			UpdatePlaceButton(ghost);
			return;
		}
		IsoObject selected = isoLib.selectedObject;
		if (selected != null && !Singleton<cData>.Instance.GameData.IsSpyMode && isoLib.canPlace(selected, tile.xIndex, tile.yIndex))
		{
			Singleton<cIsoUI>.Instance.Dragging();
			isoLib.moveObject(selected, tile.xIndex, tile.yIndex, true);
			RecordEdit(selected.userData as mIsoObjectExt);
			Singleton<cIsoUI>.Instance.DraggingEnd();
			return;
		}
		UnselectObject();
	}

	private void UnselectObject()
	{
		isoLib.selectObject(null);
		Singleton<cIsoUI>.Instance.ObjectUnselected();
	}

	private bool IsIncomeReady(mIsoObjectExt model)
	{
		return model.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY && model.Income > 0 && model.MaturityTime > 0
			&& Singleton<cIncome>.Instance.IsReadyForCollection(model);
	}

	/// <summary>
	/// Leaves any placement and selection, as a HUD button does before opening its panel.
	/// </summary>
	public void ResetModes()
	{
		if (isoLib == null)
		{
			return;
		}
		if (addingObject != null)
		{
			CancelObjectAdding();
		}
		if (isoLib.selectedObject != null)
		{
			UnselectObject();
		}
	}

	#endregion

	#region Placing

	/// <summary>
	/// Restoring from storage: the next object added is put back rather than bought.
	/// </summary>
	public void SetRestoringItemStatus(bool restoring)
	{
		isRestoringItem = restoring;
	}

	/// <summary>
	/// Starts placing item (bought or restored): it stands on the first free place until a tile
	/// tap moves it, and the place, rotate and cancel dialog shows.
	/// </summary>
	public void addIsoObject(mIsoObjectExt item)
	{
		ResetModes();
		IsoObject ghost = isoLib.addObject(item, 0, 0, false);
		int x;
		int y;
		isoLib.findFreeTile(ghost, out x, out y);
		isoLib.moveObject(ghost, x, y, false);
		addingObject = item;
		Singleton<cIsoUI>.Instance.PrePurchase(item);
		UpdatePlaceButton(ghost);
	}

	private void UpdatePlaceButton(IsoObject ghost)
	{
		if (isoLib.canPlace(ghost, (int)ghost.locationOnMap.x, (int)ghost.locationOnMap.y))
		{
			Singleton<cIsoUIView>.Instance.ResetPlaceButton();
		}
		else
		{
			Singleton<cIsoUIView>.Instance.DisablePlaceButton();
		}
	}

	/// <summary>
	/// Places the object where it stands, if it fits, and asks the server: a purchase (paid from
	/// the vault when the coins on hand do not cover it) or a restore.
	/// </summary>
	public void ConfirmObjectAddingClicked()
	{
		if (addingObject == null)
		{
			return;
		}
		mIsoObjectExt item = addingObject;
		IsoObject obj = item.IsoUserData as IsoObject;
		if (!isoLib.canPlace(obj, (int)obj.locationOnMap.x, (int)obj.locationOnMap.y))
		{
			return;
		}
		addingObject = null;
		isoLib.occupy(obj, true);
		item.RegionID = Singleton<cData>.Instance.GameData.CurrentRegion;
		updateObjectsArray.Add(item);
		if (isRestoringItem)
		{
			isRestoringItem = false;
			Singleton<cIsoUI>.Instance.UnstoreStart(item);
			Singleton<cIsoServer>.Instance.RestoreObject(item);
		}
		else
		{
			Singleton<cIsoUI>.Instance.PurchaseStart(item);
			int purchaseFromVault = item.Coins > Singleton<cData>.Instance.PlayerData.Gold ? 1 : 0;
			Singleton<cMarketServer>.Instance.DoPurchase(item, purchaseFromVault);
		}
		Singleton<cHUD>.Instance.EnableHud();
	}

	/// <summary>
	/// Takes the object being placed off the map; a stored one stays in storage.
	/// </summary>
	public void CancelObjectAdding()
	{
		if (addingObject == null)
		{
			return;
		}
		isoLib.removeObject(addingObject.IsoUserData as IsoObject);
		addingObject = null;
		isRestoringItem = false;
		Singleton<cIsoUI>.Instance.PurchaseCancel();
	}

	/// <summary>
	/// Turns the object being placed, or the selected one (an edit to save).
	/// </summary>
	public void RotateObject()
	{
		if (addingObject != null)
		{
			isoLib.flipObject(addingObject.IsoUserData as IsoObject);
		}
		else if (isoLib.selectedObject != null)
		{
			isoLib.flipObject(isoLib.selectedObject);
			RecordEdit(isoLib.selectedObject.userData as mIsoObjectExt);
		}
	}

	/// <summary>
	/// The server has sold item: it is owned from now on, and one on the map takes its instance id
	/// and, if a farm plot, starts growing crops. A region bought on the dominion map is only owned.
	/// </summary>
	public void PurchaseCompleteOnServer(mIsoObjectExt item)
	{
		item.IsStored = false;
		addToCurrentPlayerInventory(item);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(item.ItemID, 1);
		IsoObject obj = item.IsoUserData as IsoObject;
		if (obj == null)
		{
			return;
		}
		obj.sprite.gameObject.name = item.InstanceId;
		if (item.ItemType == (int)eCoreItemType.FARM_PLOT)
		{
			Singleton<cFarming>.Instance.AddFarmPlot(item);
		}
		Singleton<cIsoUI>.Instance.PurchaseComplete(item);
		Tick();
	}

	/// <summary>
	/// The server refused the purchase: the object leaves the map.
	/// </summary>
	public void PurchaseCanceled(mIsoObjectExt item, int count)
	{
		isoLib.removeObject(item.IsoUserData as IsoObject);
		updateObjectsArray.Remove(item);
		Singleton<cIsoUI>.Instance.DestroyPurchaseProgressBar(item);
	}

	/// <summary>
	/// The server has put a stored object back where it stands.
	/// </summary>
	public void RestoreCompleteOnServer(mIsoObjectExt item)
	{
		item.IsStored = false;
		Singleton<cInventory>.Instance.RemoveItemFromInventoryObjectsDict(item);
		addToCurrentPlayerInventory(item);
		if (item.ItemType == (int)eCoreItemType.FARM_PLOT)
		{
			Singleton<cFarming>.Instance.AddFarmPlot(item);
		}
		Singleton<cIsoUI>.Instance.UnstoreComplete(item);
		Tick();
	}

	#endregion

	#region Store and sell

	/// <summary>
	/// Puts the selected object into storage.
	/// </summary>
	public void StoreObject()
	{
		mIsoObjectExt item = isoLib.getSelectedObject() as mIsoObjectExt;
		if (item == null)
		{
			return;
		}
		Singleton<cIsoUI>.Instance.StoreStart(item);
		Singleton<cIsoServer>.Instance.StoreObject(item);
	}

	/// <summary>
	/// The server has stored item: it leaves the map for the inventory's storage.
	/// </summary>
	public void StoreCompleteOnServer(mIsoObjectExt item)
	{
		RemoveObjectFromMap(item);
		item.IsStored = true;
		Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict(item);
		addToCurrentPlayerInventory(item);
		Singleton<cIsoUI>.Instance.StoreComplete(item);
	}

	/// <summary>
	/// Asks whether to sell the selected object.
	/// </summary>
	public void SellItem()
	{
		sellingObject = isoLib.getSelectedObject() as mIsoObjectExt;
		if (sellingObject == null)
		{
			return;
		}
		Singleton<cSellObjectDlg>.Instance.Show(sellingObject, Singleton<cLocale>.Instance.GetString(gLocale.KEY_SELL), string.Empty);
	}

	public void SellObjectConfirmed()
	{
		Singleton<cIsoUI>.Instance.SellStart(sellingObject);
		Singleton<cIsoServer>.Instance.SellObject(sellingObject);
		sellingObject = null;
	}

	/// <summary>
	/// The server has sold the object: it leaves the map and the player's inventory.
	/// </summary>
	public void SellCompleteOnServer(mIsoObjectExt item)
	{
		RemoveObjectFromMap(item);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(item.ItemID, -1);
		Singleton<cData>.Instance.GameData.CurrentPlayerInventory.Remove(item.InstanceId);
		Singleton<cIsoUI>.Instance.SellComplete(item);
	}

	/// <summary>
	/// soldCount of a stack held in the inventory (vehicles) were sold: the counts follow, and an
	/// emptied stack leaves the inventory.
	/// </summary>
	public void SellingCompleteOnServer(mIsoObjectExt obj, int soldCount)
	{
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(obj.ItemID, -soldCount);
		if (obj.OwnedCount <= 0)
		{
			Singleton<cInventory>.Instance.RemoveItemFromInventoryObjectsDict(obj);
		}
		else
		{
			Singleton<cInventory>.Instance.UpdateInventoryItemCount(obj);
		}
		Singleton<cInventory>.Instance.ReloadInventory();
	}

	private void RemoveObjectFromMap(mIsoObjectExt item)
	{
		if (item.ItemType == (int)eCoreItemType.FARM_PLOT)
		{
			Singleton<cFarming>.Instance.RemoveFarmPlot(item);
		}
		updateObjectsArray.Remove(item);
		updateObjectsDictionary.Remove(item.InstanceId);
		isoLib.removeObject(item.IsoUserData as IsoObject);
	}

	#endregion

	#region Inventory and edits

	/// <summary>
	/// Writes item into the player's inventory entry of its instance (made when missing): its item
	/// id, count, time stamps, crop, region, storage, and where it stands when on the map.
	/// </summary>
	public void addToCurrentPlayerInventory(mIsoObjectExt item)
	{
		Dictionary<string, object> inventory = Singleton<cData>.Instance.GameData.CurrentPlayerInventory;
		Dictionary<string, object> entry = GenericHelper.GetDictionary(item.InstanceId, inventory);
		if (entry == null)
		{
			entry = new Dictionary<string, object>();
			inventory[item.InstanceId] = entry;
		}
		entry["i57"] = item.ItemID;
		entry["i67"] = item.OwnedCount;
		entry["timeStamp"] = item.TimeStamp;
		entry["cropItemID"] = item.CropItemID;
		entry["cropTimeStamp"] = item.CropTimeStamp;
		entry["regionId"] = item.RegionID;
		entry["isStored"] = item.IsStored;
		IsoObject obj = item.IsoUserData as IsoObject;
		if (obj != null)
		{
			entry["x"] = (int)obj.locationOnMap.x;
			entry["y"] = (int)obj.locationOnMap.y;
			entry["flipped"] = obj.flipped;
		}
	}

	/// <summary>
	/// Keeps a moved or turned object for the next edit request and in the inventory.
	/// </summary>
	private void RecordEdit(mIsoObjectExt item)
	{
		updateObjectsDictionary[item.InstanceId] = item;
		addToCurrentPlayerInventory(item);
	}

	/// <summary>
	/// Sends the moved and turned objects with the edits saved from the last session. They stay
	/// saved (GameData.IsoEditedObjects) until the server has them.
	/// </summary>
	public void EditPlistWithObject()
	{
		Dictionary<string, object> edits = Singleton<cGame>.Instance.EditedObjectsToDictionary(updateObjectsDictionary);
		if (edits == null)
		{
			return;
		}
		Singleton<cData>.Instance.GameData.IsoEditedObjects = edits;
		updateObjectsDictionary.Clear();
		Singleton<cIsoServer>.Instance.EditObjects(edits);
	}

	public void EditPlistCompleteOnServer()
	{
		Singleton<cGame>.Instance.ClearIsoEditedObjects();
	}

	#endregion

	#region Spying

	/// <summary>
	/// Fetches userName's kingdom to look at it.
	/// </summary>
	public void GetUserInventory(string userName)
	{
		if (Singleton<cChat>.Instance.isOpen)
		{
			spyState = typeof(cChat);
		}
		else if (Singleton<cHallOfLegends>.Instance.IsOpen)
		{
			spyState = typeof(cHallOfLegends);
		}
		else if (Singleton<cRaids>.Instance.isOpen)
		{
			spyState = typeof(cRaids);
		}
		else
		{
			spyState = typeof(cInbox);
		}
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cIsoServer>.Instance.GetUserInventory(userName);
	}

	/// <summary>
	/// The visited player's data ("i4"), kingdom ("i62"), heroes ("i3160") and champions by slot
	/// ("i2007", as cViewChampionsDialog reads them) have come: the world shows their base region,
	/// and the inventory lists their weapons and armour, as cLoading lists the player's own.
	/// </summary>
	public void UserInventoryReceived(Dictionary<string, object> responseDict)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		gameData.SpyUserData = GenericHelper.GetDictionary("i4", responseDict);
		gameData.SpyInventory = GenericHelper.GetDictionary("i62", responseDict) ?? new Dictionary<string, object>();
		gameData.EnemyHeroDictionary.Clear();
		Dictionary<string, object> heroes = GenericHelper.GetDictionary("i3160", responseDict);
		Dictionary<string, object> champions = GenericHelper.GetDictionary("i2007", responseDict);
		if (heroes != null && champions != null)
		{
			foreach (string slot in champions.Keys)
			{
				string heroId = GenericHelper.GetString(slot, champions);
				Dictionary<string, object> heroData = heroId == null ? null : GenericHelper.GetDictionary(heroId, heroes);
				if (heroData == null)
				{
					continue;
				}
				mHeroBase heroBase = GenericHelper.GetValue(gameData.HeroBaseItems, GenericHelper.GetString("i57", heroData));
				gameData.EnemyHeroDictionary[slot] = new mHero(heroData, heroBase, heroId);
			}
		}
		if (!gameData.IsSpyMode)
		{
			gameData.SpyingFromRegion = gameData.CurrentRegion;
			ownInventoryObjects = Singleton<cInventory>.Instance.inventoryObjectsDictionary;
		}
		Singleton<cInventory>.Instance.InitIventoryObjectsArray();
		foreach (KeyValuePair<string, object> entry in gameData.SpyInventory)
		{
			Dictionary<string, object> inventoryItem = entry.Value as Dictionary<string, object>;
			string itemId = GenericHelper.GetString("i57", inventoryItem);
			mIsoObjectExt item = new mIsoObjectExt(GenericHelper.GetDictionary(itemId, gameData.LiveCatalogDictionary), GenericHelper.IntValue(itemId));
			if (item.ItemType == (int)eCoreItemType.WEAPON || item.ItemType == (int)eCoreItemType.ARMOUR)
			{
				item.InstanceId = entry.Key;
				item.OwnedCount = GenericHelper.GetInt("i67", inventoryItem);
				Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict(item);
			}
		}
		if (spyState == typeof(cChat))
		{
			Singleton<cChat>.Instance.Close();
		}
		else if (spyState == typeof(cHallOfLegends))
		{
			Singleton<cHallOfLegends>.Instance.Close();
		}
		else
		{
			Singleton<cBattle>.Instance.CloseRespectiveViewBeforeBattle();
		}
		gameData.IsSpyMode = true;
		gameData.CurrentRegion = 0;
		gameData.PlistName = "VisitPlayer";
		Singleton<cGame>.Instance.CreateAndDestroyIsoWorld();
	}

	/// <summary>
	/// Back from a visit: the player's own region and inventory again, with the HUD.
	/// </summary>
	public void BackToBaseFromSpying()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		gameData.IsSpyMode = false;
		gameData.SpyInventory = null;
		Singleton<cInventory>.Instance.inventoryObjectsDictionary = ownInventoryObjects;
		gameData.CurrentRegion = gameData.SpyingFromRegion;
		gameData.PlistName = "CurrentPlayer.plist";
		Singleton<cGame>.Instance.CreateAndDestroyIsoWorld();
		Singleton<cHUD>.Instance.EnableHud();
		Singleton<SNSLoader>.Instance.Hide();
	}

	#endregion

	#region Tick

	/// <summary>
	/// Runs every second and after each change: brings the farm plots' growth stages up to date and
	/// shows each changed plot's stage, then the ready icons over grown crops and collectable
	/// buildings, unless a placement or drag is on.
	/// </summary>
	public void Tick()
	{
		if (isoLib == null)
		{
			return;
		}
		cFarming farming = Singleton<cFarming>.Instance;
		farming.UpdateFarmPlotStates();
		bool showIcons = !Singleton<cIsoUI>.Instance.DisableNotificationIcons();
		foreach (mIsoObjectExt model in updateObjectsArray)
		{
			IsoObject obj = model.IsoUserData as IsoObject;
			bool ready = false;
			// Plots being bought or put back are not growing yet.
			if (model.ItemType == (int)eCoreItemType.FARM_PLOT && model.InstanceId != null && !Singleton<cIsoUI>.Instance.IsBusy(model.InstanceId))
			{
				if (farming.IsFarmPlotDirtyFlagSet(model))
				{
					ShowGrowthStage(obj, model);
					farming.ClearFarmPlotDirtyFlag(model);
				}
				ready = farming.IsFarmPlotGrown(model);
			}
			else if (model.InstanceId != null)
			{
				ready = IsIncomeReady(model);
			}
			ShowReadyIcon(obj, showIcons && ready && !Singleton<cIsoUI>.Instance.IsBusy(model.InstanceId));
		}
	}

	/// <summary>
	/// The plot's image for its stage: the plot alone when empty, the crop's image when seeded and
	/// in phase one, half grown in phase two, full grown when grown, and full grown greyed when
	/// wilted (the catalogue has no wilted image).
	/// </summary>
	private void ShowGrowthStage(IsoObject obj, mIsoObjectExt plot)
	{
		cFarming farming = Singleton<cFarming>.Instance;
		mIsoObjectExt crop = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.CropItems, plot.CropItemID.ToString()) as mIsoObjectExt;
		Dictionary<string, object> image = plot.DisplayImage;
		if (farming.IsFarmPlotSeeded(plot) || farming.IsFarmPlotPhaseOne(plot))
		{
			image = crop.SeededImage ?? crop.DisplayImage;
		}
		else if (farming.IsFarmPlotPhaseTwo(plot))
		{
			image = crop.CropHalfGrownImage;
		}
		else if (farming.IsFarmPlotGrown(plot))
		{
			image = crop.CropFullGrownImage;
		}
		else if (farming.IsFarmPlotWilted(plot))
		{
			image = crop.WiltedImage ?? crop.CropFullGrownImage;
		}
		obj.spriteFileName = image;
		isoLib.setSprite(obj, Singleton<cCatalog>.Instance.GetCropIsoImage(obj));
		if (farming.IsFarmPlotWilted(plot) && crop.WiltedImage == null)
		{
			obj.sprite.color = Color.gray;
		}
	}

	private void ShowReadyIcon(IsoObject obj, bool show)
	{
		CCSprite icon = obj.sprite.getChildByTag(READY_ICON_TAG);
		if (show && icon == null)
		{
			mIsoObjectExt model = obj.userData as mIsoObjectExt;
			// The game's files do not name the icons' sprites; these are the General collection's.
			icon = CCSprite.spriteWithCollectionData("General", model.ItemType == (int)eCoreItemType.FARM_PLOT ? "icon_harvest" : "icon_coins", false);
			if (icon == null)
			{
				return;
			}
			icon.gameObject.name = "readyIcon";
			obj.sprite.addChild(icon, 1, READY_ICON_TAG);
			icon.setPosition(0, obj.sprite.contentSize.height / 2);
		}
		else if (!show && icon != null)
		{
			icon.removeSelf();
			Object.Destroy(icon.gameObject);
		}
	}

	/// <summary>
	/// Before a plant, harvest, clean or revive: the plot's ready icon goes and it is no longer
	/// selected.
	/// </summary>
	public void PrepareFarmPlotForAction(mIsoObjectExt plot)
	{
		IsoObject obj = plot.IsoUserData as IsoObject;
		ShowReadyIcon(obj, false);
		if (isoLib.selectedObject == obj)
		{
			isoLib.selectObject(null);
		}
	}

	/// <summary>
	/// A gift icon over the map's top corner while gifts or supplies wait; a tap on it opens them.
	/// </summary>
	public void ShowGiftIcon()
	{
		isGiftIconShown = true;
		if (isoLib == null || giftIcon != null)
		{
			return;
		}
		IsoMap map = isoLib.theIsoView.theIsoMap;
		giftIcon = CCSprite.spriteWithCollectionData("General", "icon_gift", false);
		giftIcon.gameObject.name = "giftIcon";
		isoLib.theIsoView.isoPopupLayer.addChild(giftIcon);
		giftIcon.setPosition(map.boundaryPoints.top.x, map.boundaryPoints.top.y + 2 * map.tileYOffset);
		giftIcon.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(giftIcon.gameObject).onClick = go => Singleton<cGifts>.Instance.OpenGiftShop();
	}

	public void HideGiftIcon()
	{
		isGiftIconShown = false;
		if (giftIcon != null)
		{
			giftIcon.removeSelf();
			Object.Destroy(giftIcon.gameObject);
			giftIcon = null;
		}
	}

	#endregion

	#region Notifications

	/// <summary>
	/// Each income building on the map whose income is not ready yet: its name and the seconds
	/// until it is.
	/// </summary>
	public List<KeyValuePair<string, int>> GetRealStateMaturityTime()
	{
		List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
		foreach (mIsoObjectExt model in updateObjectsArray)
		{
			int seconds = model.TimeStamp + model.MaturityTime - Singleton<cData>.Instance.GameData.GameTimer;
			if (model.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY && model.Income > 0 && seconds > 0)
			{
				list.Add(new KeyValuePair<string, int>(Singleton<cLocale>.Instance.GetLocalizedDynamicString(model.MultiLingualItemName, model.ItemName), seconds));
			}
		}
		return list;
	}

	/// <summary>
	/// The crop that wilts first among those not wilted yet, with the seconds until it does; a null
	/// key when no crop grows.
	/// </summary>
	public KeyValuePair<mIsoObjectExt, int> GetCropAboutToBeWilted()
	{
		KeyValuePair<mIsoObjectExt, int> first = new KeyValuePair<mIsoObjectExt, int>(null, 0);
		foreach (mIsoObjectExt plot in GrowingPlots())
		{
			mIsoObjectExt crop = CropOf(plot);
			int seconds = plot.CropTimeStamp + crop.WiltTime - Singleton<cData>.Instance.GameData.GameTimer;
			if (seconds > 0 && (first.Key == null || seconds < first.Value))
			{
				first = new KeyValuePair<mIsoObjectExt, int>(crop, seconds);
			}
		}
		return first;
	}

	/// <summary>
	/// The crop that is ready first and the most costly one growing, each with the seconds until it
	/// is ready (one entry when they are the same crop, none when no crop grows).
	/// </summary>
	public List<KeyValuePair<mIsoObjectExt, int>> GetFristToHarvestAndExpenseiveCrop()
	{
		KeyValuePair<mIsoObjectExt, int> firstReady = new KeyValuePair<mIsoObjectExt, int>(null, 0);
		KeyValuePair<mIsoObjectExt, int> mostCostly = new KeyValuePair<mIsoObjectExt, int>(null, 0);
		foreach (mIsoObjectExt plot in GrowingPlots())
		{
			mIsoObjectExt crop = CropOf(plot);
			int seconds = plot.CropTimeStamp + crop.MaturityTime - Singleton<cData>.Instance.GameData.GameTimer;
			if (seconds <= 0)
			{
				continue;
			}
			if (firstReady.Key == null || seconds < firstReady.Value)
			{
				firstReady = new KeyValuePair<mIsoObjectExt, int>(crop, seconds);
			}
			if (mostCostly.Key == null || crop.Coins > mostCostly.Key.Coins)
			{
				mostCostly = new KeyValuePair<mIsoObjectExt, int>(crop, seconds);
			}
		}
		List<KeyValuePair<mIsoObjectExt, int>> list = new List<KeyValuePair<mIsoObjectExt, int>>();
		if (firstReady.Key != null)
		{
			list.Add(firstReady);
			if (mostCostly.Key != firstReady.Key)
			{
				list.Add(mostCostly);
			}
		}
		return list;
	}

	/// <summary>
	/// The income building on the map that pays the most, with the seconds until its income is
	/// ready (0 when it is); null when there is none.
	/// </summary>
	public Eppy.Tuple<mIsoObjectExt, int> GetGoldNotification()
	{
		Eppy.Tuple<mIsoObjectExt, int> best = null;
		foreach (mIsoObjectExt model in updateObjectsArray)
		{
			if (model.ItemType == (int)kIso.ISO_OBJECT_TYPES.ITEM_MONEY_PROPERTY && model.Income > 0 && (best == null || model.Income > best.Item1.Income))
			{
				int seconds = model.TimeStamp + model.MaturityTime - Singleton<cData>.Instance.GameData.GameTimer;
				best = new Eppy.Tuple<mIsoObjectExt, int>(model, Mathf.Max(seconds, 0));
			}
		}
		return best;
	}

	/// <summary>
	/// The farm plots on the map holding a crop.
	/// </summary>
	private List<mIsoObjectExt> GrowingPlots()
	{
		List<mIsoObjectExt> plots = new List<mIsoObjectExt>();
		foreach (mIsoObjectExt model in updateObjectsArray)
		{
			if (model.ItemType == (int)eCoreItemType.FARM_PLOT && model.CropItemID != GenericHelper.IntValue(GameConstants.NOTGROWABLECROP))
			{
				plots.Add(model);
			}
		}
		return plots;
	}

	private mIsoObjectExt CropOf(mIsoObjectExt plot)
	{
		return GenericHelper.GetValue(Singleton<cData>.Instance.GameData.CropItems, plot.CropItemID.ToString()) as mIsoObjectExt;
	}

	#endregion
}
