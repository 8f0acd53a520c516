/*
 * Builds and manages the item lists of the base market dialog, one list per tab: buildings,
 * defences, decorations and floors. Opening the dialog shows the menu, sets the tab captions and
 * the top counters, and starts the buildings list. Each list is built by a coroutine that sorts
 * the catalog items, skips VIP and hidden ones, clones a cell per item from the previous cell,
 * places it, and passes it to a fill method that sets the locked, sold-out and price state from
 * player data. Closing a tab stops its coroutine and destroys every cell. A gems and gold snapshot
 * taken at each load lets RefreshItemsCosts recolor prices only after the player's currency has
 * changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DebugUtility;

/// <summary>
/// All state is reached through Singleton&lt;cBaseView&gt;.Instance. The coroutine handles below
/// are static, so every instance shares them.
/// </summary>
public class cBaseView :  Singleton<cBaseView>
{

    public GameObject scroll;

    /// <summary>
    /// Holds the last cell spawned by the buildings or defence loader. While a list builds, each
    /// new cell is cloned from this one rather than from the prefab, so anything a fill method does
    /// not reset carries over from the cell before. When it is null, the next cell comes from the
    /// "marketBaseItem" resource.
    /// </summary>
    private GameObject baseCell;

    /// <summary>
    /// Works like baseCell, but for the decor and floor loaders. When it is null, the next cell
    /// comes from the "marketDecoreFloorItem" resource.
    /// </summary>
    private GameObject decoreCell;


    /// <summary>
    /// The constructor is protected, so only this class and its subclasses can call new on it.
    /// </summary>
    protected cBaseView ()
    {

    }

    #region Loading Datas

    /// <summary>
    /// There is one handle per tab, so CloseTab can stop the loader of the tab being left. A null
    /// handle means there is nothing to stop. Each handle is set when its Load method starts the
    /// coroutine and cleared only by CloseTab.
    /// </summary>
    private static Coroutine loadBuildingCoroutine = null, loadDecoreCoroutine = null, loadDefenceCoroutine = null,loadFloorCoroutine =null;
    //initialise the view
    private void Initialize ()
    {
      
        // Sets the four tab captions from locale keys. The defence tab caption uses KEY_BASE, not
        // a defence key.
        Singleton<cLocale>.Instance.SetLabelString ("KEY_BUILDINGS", Singleton<cBase>.Instance.baseMarketRef.baseBuildingTabLabel);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_BASE", Singleton<cBase>.Instance.baseMarketRef.baseDefenceTabLabel);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_DECORE", Singleton<cBase>.Instance.baseMarketRef.baseDecoreTabLabel);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_FLOORS", Singleton<cBase>.Instance.baseMarketRef.baseFloorsTabLabel);
    }

    // Makes the Dialog Visible
    public void OpenBaseDlg ()
    {
       
        // Shows the menu blocker and the base menu before any content is filled, so the labels and
        // cells below are written into objects that are already active.
        NGUITools.SetActive (Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
        NGUITools.SetActive (Singleton<cMarket>.Instance.marketRef.baseMenu, true);
        // SelectTab runs before the buildings list starts loading.
        Singleton<cBase>.Instance.SelectTab ();  
        Initialize ();
        // RefreshLabels fills the currency and score counters. Its RefreshItemsCosts step compares
        // against whatever snapshot the last load left, and LoadBaseBuildings then takes a fresh
        // snapshot.
        RefreshLabels ();
        // The buildings list is the one shown when the dialog opens. Its coroutine resets the
        // scroll and fills the shared grid.
        LoadBaseBuildings ();
    }
    public void CloseBaseDlg ()
    {
        // CloseTab runs first, so the current tab's loader is stopped before the cells are
        // destroyed. If it still ran, it would keep adding cells to the grid that was just
        // emptied.
        CloseTab ();
        scroll = null;
        // Clearing both templates makes the next load start from the prefab. Otherwise it would
        // clone a cell that DestroyCells has already marked for destruction, and the loaders only
        // clear the template when they reach their last item.
        baseCell = null;
        decoreCell = null;        
        Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame ();
        Singleton<cMarket>.Instance.CloseMarketMainDialog ();
    }
    public void CloseTab ()
    {
        // Only the coroutine of the tab recorded in cBase.currentTab is stopped. Each branch nulls
        // its handle after stopping it, so a second call does not stop it again. When currentTab
        // is None, no branch matches and only the cell cleanup runs.
        if (Singleton<cBase>.Instance.currentTab == cBase.CurrentTab.baseBuildings) {
            if (loadBuildingCoroutine != null) {
                StopCoroutine (loadBuildingCoroutine);
                loadBuildingCoroutine = null;
            }
        } else if (Singleton<cBase>.Instance.currentTab == cBase.CurrentTab.defence) {
            if (loadDefenceCoroutine != null) {
                StopCoroutine (loadDefenceCoroutine);
                loadDefenceCoroutine = null;
            }
        } else if (Singleton<cBase>.Instance.currentTab == cBase.CurrentTab.decores) {
            if (loadDecoreCoroutine != null) {
                StopCoroutine (loadDecoreCoroutine);
                loadDecoreCoroutine = null;
            }
        } else if (Singleton<cBase>.Instance.currentTab == cBase.CurrentTab.floors) {
            if (loadFloorCoroutine != null) {
                StopCoroutine (loadFloorCoroutine);
                loadFloorCoroutine = null;
            }
        }
        // DestroyCells empties all three grids whatever the tab was. Setting currentTab to None
        // then makes a repeated CloseTab skip every StopCoroutine branch.
        DestroyCells ();
        Singleton<cBase>.Instance.currentTab = cBase.CurrentTab.None;
    }

    //load base buildings in a coroutine
    public void LoadBaseBuildings ()
    {
        // The gems and gold snapshot is taken before the cells are built, so it matches the values
        // the fill methods use to color prices. RefreshItemsCosts later skips all work until gems
        // or gold differ from these values.
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
        // The handle is kept so CloseTab can stop this load when the buildings tab is left or the
        // dialog closes.
        loadBuildingCoroutine = StartCoroutine (LoadBaseBuildingsCoroutine ());
    }

    //load defence in a coroutine
    public void LoadDefenceBuildings ()
    {
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
        // The handle goes into loadDefenceCoroutine, the one CloseTab checks when the current tab
        // is defence.
        loadDefenceCoroutine = StartCoroutine (LoadDefenceBuildingsCoroutine ());
    }

    //loadDecors in a coroutine
    public void LoadDecors ()
    {
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;    
        // The handle goes into loadDecoreCoroutine, which CloseTab stops when the current tab is
        // decores.
        loadDecoreCoroutine = StartCoroutine (LoadDecorsCoroutine ());

    }

    //load floors in a coroutine
    public void LoadFloors ()
    {
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;         
        // The handle goes into loadFloorCoroutine, which CloseTab stops when the current tab is
        // floors.
        loadFloorCoroutine = StartCoroutine (LoadFloorsCoroutine ());
    }
    /// <summary>
    /// These are the target boxes passed to GenericHelper.GetImageScale. Building and defence
    /// images use boxX by boxY, decor images use smallBoxX by smallBoxY, and floor images use a
    /// fixed factor instead.
    /// </summary>
    private float boxX = 200, boxY = 190, smallBoxX = 110, smallBoxY = 110 ;

    //coroutine to load the bases buildings 
    public IEnumerator LoadBaseBuildingsCoroutine ()
    {
        // The scroll panel's position and clip offset are set as a pair, with x values of -264 and
        // 264. The list therefore starts from the same scrolled state every time the tab loads,
        // whatever scroll the last visit left.
        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.transform.localPosition = new Vector3 (-264, -20, 0);
        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.GetComponent<UIPanel>().clipOffset = new Vector2 (264, 0);
        // Index i counts sorted entries, skipped ones included, so the yield thresholds below
        // count hidden and VIP items too.
        List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds (Singleton<cData>.Instance.GameData.RealEstateItems);
        float posX = 0;        
        //check for each and comapre it with the player's level
        for (int i = 0; i < myList.Count; i ++) {
            
                mIsoObjectExt entry = myList [i];
                // Entries 0 to 3 are built in the first frame. From i = 4 the loop yields once
                // here and again after the image is sized. Each later visible item therefore takes
                // two frames and each later skipped item one. With six visible entries, the last
                // two appear over four further frames.
                if (i >= 4) {
                    yield return null;
                }
                mIsoObjectExt item = entry;
                rMarketItem itemRefs = null;
                // VIP items and items whose IsVisible is 0 get no cell and do not advance posX, so
                // the row has no gaps where they would have been.
                if (item.IsVip || item.IsVisible == 0) {
                    continue;
                }
                // The first cell comes from the prefab. Each later one is a copy of the cell just
                // placed, including its labels, colors and active blocks. That is why the fill
                // methods reset so much state on every cell.
                if (baseCell == null) {
                    baseCell = Instantiate (Resources.Load ("marketBaseItem")) as GameObject;
                } else {
                    baseCell = Instantiate (baseCell) as GameObject;
                }
                // Every cell gets the same name, so cells are told apart by the ItemId the fill
                // method stores, not by name.
                baseCell.name = "item";
                    
                itemRefs = baseCell.GetComponent<rMarketItem> ();
                // Assigning transform.parent keeps the world transform. The local scale and local
                // position set just after give the cell its final placement inside the grid.
                baseCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.grid.transform;
            baseCell.transform.localScale = Vector3.one;
            // Visible cells sit 260 units apart along x: the first at 0, the second at 260, the
            // third at 520.
            baseCell.transform.localPosition = new Vector3 (posX, 0, 0);
            // assign the item texture
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, itemRefs.image);
            // The scale is assigned from the prefab's image scale, so the scale of the cloned
            // previous cell does not carry over.
            itemRefs.image.transform.localScale = (Resources.Load ("marketBaseItem") as GameObject).GetComponent<rMarketItem> ().image.transform.localScale * GenericHelper.GetImageScale (boxX, boxY, itemRefs.image.width, itemRefs.image.height, true);
            if (i >= 4) {
                    yield return null;
                }
                    
                // SetBaseItemData runs after the image is sized. It decides the locked, sold-out
                // and owned state and which stat and price blocks the cell shows.
                SetBaseItemData (itemRefs, item);
            posX += 260;                
        }
        // The template is cleared after the last entry, so the next buildings or defence load
        // starts from the prefab. A loader stopped by CloseTab never reaches this line;
        // CloseBaseDlg clears baseCell itself for that case.
        baseCell = null;
    }

    //coroutine to load the defence buildings 
    public IEnumerator LoadDefenceBuildingsCoroutine ()
    {
        // The defence list reuses the buildings list's scroll panel, grid and baseCell template,
        // and resets the scroll the same way.
        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.transform.localPosition = new Vector3 (-264, -20, 0);
        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.GetComponent<UIPanel>().clipOffset = new Vector2 (264, 0);
        // Defence items are sorted with the same helper as buildings, SortOnLevelsCoinsDiamonds,
        // over GameData.DefenseItems.
        List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds (Singleton<cData>.Instance.GameData.DefenseItems);
        float posX = 0;        
        //check for each and comapre it with the player's level
        for (int i = 0; i < myList.Count; i ++) {
            
                mIsoObjectExt entry = myList [i];
                // Pacing matches the buildings loader: four entries in the first frame, then two
                // yields for each later visible item.
                if (i >= 4) {
                    yield return null;
                }
                mIsoObjectExt item = entry;
                rMarketItem itemRefs = null;
            if (item.IsVip || item.IsVisible == 0) {
                continue;
            }
            
            // Here, as in the buildings loader, the first cell comes from the prefab and the rest
            // are clones of the previous defence cell.
            if (baseCell == null) {
                baseCell = Instantiate (Resources.Load ("marketBaseItem")) as GameObject;
            } else {
                baseCell = Instantiate (baseCell) as GameObject;
            }
            baseCell.name = "item";
            itemRefs = baseCell.GetComponent<rMarketItem> ();
            baseCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.grid.transform;
            // Position is set before scale here, but both are local values applied after
            // reparenting, so the order does not change the result.
            baseCell.transform.localPosition = new Vector3 (posX, 0, 0);
            baseCell.transform.localScale = Vector3.one;
            // assign the item texture
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, itemRefs.image);
            // The image scale starts from the prefab's image scale, not the clone's, times the
            // factor that fits the image into the boxX by boxY box.
            itemRefs.image.transform.localScale = (Resources.Load ("marketBaseItem") as GameObject).GetComponent<rMarketItem> ().image.transform.localScale * GenericHelper.GetImageScale (boxX, boxY, itemRefs.image.width, itemRefs.image.height, true);
            if (i >= 4) {
                    yield return null;
                }
                    
                // AddDefenceItem, unlike the buildings fill, also repositions the defence and
                // price blocks inside the cell.
                AddDefenceItem (itemRefs, item);
            // Defence cells use the same 260-unit spacing as building cells.
            posX += 260;                
        }
        baseCell = null;
    }

    //Load Decor Items
    public IEnumerator LoadDecorsCoroutine ()
    {
        
        float posX = 0;       
        // Decor and floor lists share decoreFloorScroll. It is reset to the same position and clip
        // offset pair as the building list's scroll.
        Singleton<cBase>.Instance.baseMarketRef.decoreFloorScroll.transform.localPosition = new Vector3 (-264, -20, 0);
        Singleton<cBase>.Instance.baseMarketRef.decoreFloorScroll.GetComponent<UIPanel>().clipOffset = new Vector2 (264, 0);
        // Visible items alternate between the upper grid (decoreFloorGrid1) and the lower grid
        // (decoreFloorGrid2), starting with the upper one. Visible items 1 and 2 sit at x = 0,
        // items 3 and 4 at x = 250, and item 5 at x = 500 in the upper grid.
        bool isUperGridItem = true;
        // Decor items are sorted with SortOnLevelsDiamondsCoins, a different helper from the one
        // used for buildings and defences.
        List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsDiamondsCoins (Singleton<cData>.Instance.GameData.DecorItems);
        //check for each and comapre it with the player's level
        for (int i = 0; i < myList.Count; i ++) {
            
                mIsoObjectExt entry = myList [i];
                // The decor list builds entries 0 to 7 in the first frame. From i = 8, each
                // visible item costs two yields and each skipped item one.
                if (i >= 8) {
                    yield return null;
                }
                mIsoObjectExt item = entry;
                rMarketItem itemRefs = null;
            if (item.IsVip || item.IsVisible == 0) {
                continue;
            }
            //first instantiate the item prefab then assign it the grid
            if (decoreCell == null) {
                // The first decor cell comes from the small-cell prefab. It keeps the name
                // Instantiate gives it, because only the clones below are renamed "item".
                decoreCell = Instantiate (Resources.Load ("marketDecoreFloorItem")) as GameObject;
            } else {
                decoreCell = Instantiate (decoreCell) as GameObject;
                decoreCell.name = "item";
            }
            itemRefs = decoreCell.GetComponent<rMarketItem> ();
            // An upper placement does not move posX, so the next visible item lands in the lower
            // grid at the same x.
            if (isUperGridItem) {
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform;
                decoreCell.transform.localPosition = new Vector3 (posX, 0, 0);
                decoreCell.transform.localScale = Vector3.one;
                isUperGridItem = false;
            } else {
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform;
                decoreCell.transform.localScale = Vector3.one;
                decoreCell.transform.localPosition = new Vector3 (posX, 0, 0);
                // posX moves on by 250 only after a lower-grid placement, so each column holds one
                // upper and one lower cell.
                posX += 250;
                isUperGridItem = true;
            }
            // assign the item texture
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, itemRefs.image);
            // The image is fitted into the smallBoxX by smallBoxY box, starting from the prefab's
            // image scale.
            itemRefs.image.transform.localScale = (Resources.Load ("marketDecoreFloorItem") as GameObject).GetComponent<rMarketItem> ().image.transform.localScale * GenericHelper.GetImageScale (smallBoxX, smallBoxY, itemRefs.image.width, itemRefs.image.height, true);
            if (i >= 8) {
                    yield return null;
                }
                    
                // AddDecoreItem handles reputation, price, owned and sold state only. It leaves
                // the building stat blocks alone.
                AddDecoreItem (itemRefs, item);
        }
        // Clearing the shared decor and floor template lets the next decor or floor load start
        // from the prefab.
        decoreCell = null;
    }

    //Load Floor items
    public IEnumerator LoadFloorsCoroutine ()
    {
        // The floor list shares decoreFloorScroll and both decor grids with the decor list, and
        // resets the scroll the same way.
        Singleton<cBase>.Instance.baseMarketRef.decoreFloorScroll.transform.localPosition = new Vector3 (-264, -20, 0);
        Singleton<cBase>.Instance.baseMarketRef.decoreFloorScroll.GetComponent<UIPanel>().clipOffset = new Vector2 (264, 0);
        bool isUperGridItem = true;
        // Floors are sorted with SortOnLevelsCoins over GameData.GroundsItems.
        List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoins(Singleton<cData>.Instance.GameData.GroundsItems);
        float posX = 0;
        //check for each and comapre it with the player's level
        for (int i = 0; i < myList.Count; i ++) {
            
                mIsoObjectExt entry = myList [i];
                // The first yield starts at i = 8 here, but the second one below starts at i = 4.
                // Entries 4 to 7 therefore cost one frame each, and from entry 8 each visible item
                // costs two.
                if (i >= 8) {
                    yield return null;
                }
                mIsoObjectExt item = entry;
                rMarketItem itemRefs = null;
            if (item.IsVip || item.IsVisible == 0) {
                continue;
            }
            //first instantiate the item prefab then assign it the grid
            if (decoreCell == null) {
                decoreCell = Instantiate (Resources.Load ("marketDecoreFloorItem")) as GameObject;
            } else {
                decoreCell = Instantiate (decoreCell) as GameObject;
                decoreCell.name = "item";
            }
            itemRefs = decoreCell.GetComponent<rMarketItem> ();
            if (isUperGridItem) {
                // Floors use the same upper and lower alternation as decor: two visible items per
                // column, with the column advancing by 250 after the lower one.
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform;
                decoreCell.transform.localPosition = new Vector3 (posX, 0, 0);
                decoreCell.transform.localScale = Vector3.one;
                isUperGridItem = false;
            } else {
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform;
                decoreCell.transform.localScale = Vector3.one;
                decoreCell.transform.localPosition = new Vector3 (posX, 0, 0);
                posX += 250;
                isUperGridItem = true;
            }
                    
                    
            // assign the item texture
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (item, itemRefs.image);
            // A fixed 1.6x enlargement instead of fitting into the small box. It is applied to
            // the prefab's image scale, not to the scale the cloned cell already had.
            itemRefs.image.transform.localScale = (Resources.Load ("marketDecoreFloorItem") as GameObject).GetComponent<rMarketItem> ().image.transform.localScale * 1.6f;
            if (i >= 4) {
                    yield return null;
                }
                    
                // AddFloorItem mirrors AddDecoreItem without the reputation block.
                AddFloorItem (itemRefs, item);
        }
        // The shared template is cleared so the next decor or floor load starts from the prefab.
        decoreCell = null;
    }

    #endregion

    //function to add base item 
    private void SetBaseItemData (rMarketItem itemRefs, mIsoObjectExt item)
    {
        //get the item name
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;
        //if the item is sold then set sold back 
        NGUITools.SetActive (itemRefs.sold, false);
        // Farm plots are locked by how many the player owns, not by level. With FarmPlotLimit 4
        // and 4 owned, the cell locks and shows FarmPlotNextLevel as the requirement. With 3
        // owned, it stays unlocked.
        if (item.ItemType == mIsoObject.ItemTypes.farmPlot) {
            if (Singleton<cData>.Instance.GameData.FarmPlotLimit <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID)) {
                itemRefs.isLocked = true;
                NGUITools.SetActive (itemRefs.unlockedState, false);
                NGUITools.SetActive (itemRefs.lockedState, true);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL", itemRefs.unlockLevel);
                itemRefs.unlockLevelCount.text = Singleton<cData>.Instance.GameData.FarmPlotNextLevel.ToString ();
                // Locked cells show their image at 0.6 alpha. Every unlocked branch sets the alpha
                // back to 1.0, because a clone keeps the alpha of the cell it was copied from.
                itemRefs.image.alpha = 0.6f;
            } else {
                itemRefs.image.alpha = 1.0f;
                itemRefs.isLocked = false;
                // Frame tint is chosen in this order: a diamond price first, then themed,
                // otherwise white. The RGB components are divided by 255 to fit Color's 0 to 1
                // range.
                if (item.Diamonds > 0) {
                    itemRefs.itemBgUnlockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
                } else if (item.IsThemed) {
                    itemRefs.itemBgUnlockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
                } else {
                    itemRefs.itemBgUnlockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
                }
                NGUITools.SetActive (itemRefs.unlockedState, true);
                // The stat and price blocks are hidden, so nothing the cloned cell showed for
                // those stays visible on a farm-plot cell.
                NGUITools.SetActive (itemRefs.army, false);
                NGUITools.SetActive (itemRefs.energy, false);
                NGUITools.SetActive (itemRefs.income, false);
                NGUITools.SetActive (itemRefs.reputation, false);
                NGUITools.SetActive (itemRefs.stamina, false);
                NGUITools.SetActive (itemRefs.defence, false);
                NGUITools.SetActive (itemRefs.coins, false);
                NGUITools.SetActive (itemRefs.diamonds, false);
                // Unlocked farm plot cells show the localized farm plot description in place of
                // stats and price.
                NGUITools.SetActive (itemRefs.description.gameObject, true);
                NGUITools.SetActive (itemRefs.lockedState, false);
                // The owned badge is shown only when at least one is owned. Otherwise it is
                // hidden, since the clone may have shown it.
                if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
                    NGUITools.SetActive (itemRefs.ownedItems, true);
                    itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
                } else {
                    NGUITools.SetActive (itemRefs.ownedItems, false);
                }
                Singleton<cLocale>.Instance.SetLabelString ("KEY_FARM_PLOT_DESC", itemRefs.description);
            }
        } else {
            //if the item requires unlocking show it as disabled
            if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
                if (item.Diamonds > 0) {
                    itemRefs.itemBgLockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
                } else if (item.IsThemed) {
                    itemRefs.itemBgLockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
                } else {
                    itemRefs.itemBgLockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
                }
                NGUITools.SetActive (itemRefs.unlockedState, false);
                NGUITools.SetActive (itemRefs.lockedState, true);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL", itemRefs.unlockLevel);
                itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString ();
                itemRefs.isLocked = true;
                itemRefs.image.alpha = 0.6f;
            } else {
                if (item.Diamonds > 0) {
                    itemRefs.itemBgUnlockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
                } else if (item.IsThemed) {
                    itemRefs.itemBgUnlockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
                } else {
                    itemRefs.itemBgUnlockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
                }
                itemRefs.image.alpha = 1.0f;
                NGUITools.SetActive (itemRefs.unlockedState, true);
                NGUITools.SetActive (itemRefs.lockedState, false);
                // Every stat and price block is hidden first, and the checks below turn back on
                // only those with positive values. Without this, blocks from the cloned cell would
                // stay visible.
                NGUITools.SetActive (itemRefs.army, false);
                NGUITools.SetActive (itemRefs.energy, false);
                NGUITools.SetActive (itemRefs.income, false);
                NGUITools.SetActive (itemRefs.reputation, false);
                NGUITools.SetActive (itemRefs.stamina, false);
                NGUITools.SetActive (itemRefs.defence, false);
                NGUITools.SetActive (itemRefs.coins, false);
                NGUITools.SetActive (itemRefs.diamonds, false);
                NGUITools.SetActive (itemRefs.description.gameObject, false);
                itemRefs.isLocked = false;
                Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", itemRefs.ownedText);
                // The owned count text is written here even though the owned badge may be hidden
                // further down.
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
                //check for income
                if (item.Income > 0) {
                    NGUITools.SetActive (itemRefs.income, true);
                    itemRefs.incomeCount.text = item.Income.ToString ();
                    // MaturityTime is shown through GenericHelper.GetTimeFormat next to the income
                    // amount.
                    itemRefs.incomeTime.text = GenericHelper.GetTimeFormat (item.MaturityTime);
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_GOLD", itemRefs.incomeCollectionText);
                } else if (item.ArmyCapacity > 0) {
                    NGUITools.SetActive (itemRefs.army, true);
                    itemRefs.armyCount.text = "+" + item.ArmyCapacity;
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_MAX", itemRefs.armyMax);
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY", itemRefs.armyText);
                } else if (item.BuildingEnergy > 0) {
                    NGUITools.SetActive (itemRefs.energy, true);
                    itemRefs.energyCount.text = "+" + item.BuildingEnergy;
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_MAX", itemRefs.energyMax);
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY", itemRefs.energyText);
                } else if (item.BuildingStamina > 0) {
                    NGUITools.SetActive (itemRefs.stamina, true);
                    itemRefs.staminaCount.text = "+" + item.BuildingStamina;
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_MAX", itemRefs.staminaMax);
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA", itemRefs.staminaText);
                }
                //check for the defence value
                if (item.Defense > 0) {
                    NGUITools.SetActive (itemRefs.defence, true);
                    NGUITools.SetActive (itemRefs.armyDefence, false);
                    NGUITools.SetActive (itemRefs.buildingDefence, true);
                    itemRefs.defenceCount.text = item.Defense.ToString ();
                    itemRefs.defenceText.MakePixelPerfect ();
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_DEF", itemRefs.defenceText);
                }
            
                if (item.Reputation > 0) {
                    NGUITools.SetActive (itemRefs.reputation, true);
                    itemRefs.reputationCount.text = (item.Reputation > 0 ? item.Reputation : 0).ToString ();
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_REP", itemRefs.reputationText);
                
                }
                //and add whether its in paid mode or not
                if (item.Coins > 0) {
                    NGUITools.SetActive (itemRefs.coins, true);
                    itemRefs.coinsCount.text = item.Coins.ToString ();
                    //see if the player can aford it or not
                    if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                        GenericHelper.SetLessCurrencyTextColor (itemRefs.coinsCount);
                        itemRefs.coinsCount.snsForceStyle = false;
                    } else {
                        itemRefs.coinsCount.color = Color.white;
                    }
                } else if (item.Diamonds > 0) {
                    NGUITools.SetActive (itemRefs.diamonds, true);
                    itemRefs.diamondsCount.text = item.Diamonds.ToString ();
                    //see if the player can aford it or not
                    if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                        GenericHelper.SetLessCurrencyTextColor (itemRefs.diamondsCount);
                    } else {
                        itemRefs.diamondsCount.color = Color.white;
                    }
                }
                if (item.ItemType == mIsoObject.ItemTypes.farmPlot) {
                    NGUITools.SetActive (itemRefs.reputation, false);
                    NGUITools.SetActive (itemRefs.description.gameObject, true);
                    itemRefs.description.text = item.LongDesc;
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_FARM_PLOT_DESC", itemRefs.description);
                }
                // A MaxCount of 0 or less means no cap here. With MaxCount 2 and 2 owned, the
                // sold-out badge shows and isLocked becomes true while the unlocked layout stays
                // visible.
                if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) && item.ItemType != mIsoObject.ItemTypes.farmPlot) {
                    NGUITools.SetActive (itemRefs.sold, true);
                    Singleton<cLocale>.Instance.SetLabelString ("KEY_SOLD_OUT", itemRefs.soldLbl);
                    itemRefs.isLocked = true;
                }
                // The owned badge follows the same count as the sold-out check: it shows when the
                // player has at least one.
                if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
                    NGUITools.SetActive (itemRefs.ownedItems, true);
                    itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
                } else {
                    NGUITools.SetActive (itemRefs.ownedItems, false);
                }
            }
        
        }
    }
    //function to add defence item 
    private void AddDefenceItem (rMarketItem itemRefs, mIsoObjectExt item)
    {
        //get the item name
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;
        //if the item is sold then set sold back 
        NGUITools.SetActive (itemRefs.sold, false);
        //if the item requires unlocking show it as disabled
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            if (item.Diamonds > 0) {
                itemRefs.itemBgLockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            NGUITools.SetActive (itemRefs.unlockedState, false);
            NGUITools.SetActive (itemRefs.lockedState, true);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL", itemRefs.unlockLevel);
            itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString ();
            itemRefs.isLocked = true;
            itemRefs.image.alpha = 0.6f;
        } else {
            if (item.Diamonds > 0) {
                itemRefs.itemBgUnlockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            itemRefs.image.alpha = 1.0f;
            NGUITools.SetActive (itemRefs.unlockedState, true);
            NGUITools.SetActive (itemRefs.lockedState, false);
            // All stat and price blocks are hidden before the defence and price checks turn the
            // relevant ones back on.
            NGUITools.SetActive (itemRefs.army, false);
            NGUITools.SetActive (itemRefs.energy, false);
            NGUITools.SetActive (itemRefs.income, false);
            NGUITools.SetActive (itemRefs.reputation, false);
            NGUITools.SetActive (itemRefs.stamina, false);
            NGUITools.SetActive (itemRefs.defence, false);
            NGUITools.SetActive (itemRefs.coins, false);
            NGUITools.SetActive (itemRefs.diamonds, false);
            NGUITools.SetActive (itemRefs.description.gameObject, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", itemRefs.ownedText);
            itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
            //check for the defence value
            if (item.Defense > 0) {
                NGUITools.SetActive (itemRefs.defence, true);
                NGUITools.SetActive (itemRefs.armyDefence, false);
                NGUITools.SetActive (itemRefs.buildingDefence, true);
                itemRefs.defenceCount.text = item.Defense.ToString ();
                itemRefs.defenceText.MakePixelPerfect ();
                itemRefs.defence.transform.localPosition = new Vector3 (-85, 0, 0);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_DEF", itemRefs.defenceText);
            }
            //and add whether its in paid mode or not
            if (item.Coins > 0) {
                NGUITools.SetActive (itemRefs.coins, true);
                itemRefs.coins.transform.localPosition = new Vector3 (20, 40, 0);
                itemRefs.coinsCount.text = item.Coins.ToString ();
                //see if the player can aford it or not
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.coinsCount);
                    itemRefs.coinsCount.snsForceStyle = false;
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            } else if (item.Diamonds > 0) {
                NGUITools.SetActive (itemRefs.diamonds, true);
                itemRefs.diamonds.transform.localPosition = new Vector3 (20, 40, 0);
                itemRefs.diamondsCount.text = item.Diamonds.ToString ();
                //see if the player can aford it or not
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            // The sold-out check matches the building one: a positive MaxCount reached by the
            // owned count locks the cell.
            if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID)) {
                NGUITools.SetActive (itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
                NGUITools.SetActive (itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
            } else {
                NGUITools.SetActive (itemRefs.ownedItems, false);
            }
        }
    }
    //function to add decor item 
    private void AddDecoreItem (rMarketItem itemRefs, mIsoObjectExt item)
    {
        //get the item name
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;
        //if the item requires unlocking show it as disabled
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            if (item.Diamonds > 0) {
                itemRefs.itemBgLockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            NGUITools.SetActive (itemRefs.unlockedState, false);
            NGUITools.SetActive (itemRefs.lockedState, true);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL", itemRefs.unlockLevel);
            itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString ();
            itemRefs.isLocked = true;
            itemRefs.image.alpha = 0.6f;
        } else {
            if (item.Diamonds > 0) {
                itemRefs.itemBgUnlockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            itemRefs.image.alpha = 1.0f;
            NGUITools.SetActive (itemRefs.unlockedState, true);
            NGUITools.SetActive (itemRefs.lockedState, false);
            // Only reputation, price, owned and sold blocks are reset for decor cells. These are
            // the only blocks this method turns on.
            NGUITools.SetActive (itemRefs.reputation, false);
            NGUITools.SetActive (itemRefs.coins, false);
            NGUITools.SetActive (itemRefs.diamonds, false);
            NGUITools.SetActive (itemRefs.ownedItems, false);
            NGUITools.SetActive (itemRefs.sold, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", itemRefs.ownedText);
            // The owned badge, hidden just above, comes back only when the owned count is
            // positive.
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
                NGUITools.SetActive (itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
            }
            //check for the reputation value
            if (item.Reputation > 0) {
                NGUITools.SetActive (itemRefs.reputation, true);
                itemRefs.reputationCount.text = item.Reputation.ToString ();
                Singleton<cLocale>.Instance.SetLabelString ("KEY_REP", itemRefs.reputationText);
            }
            //and add whether its in paid mode or not
            if (item.Coins > 0) {
                NGUITools.SetActive (itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString ();
                //see if the player can aford it or not
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.coinsCount);
                    itemRefs.coinsCount.snsForceStyle = false;
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            } else if (item.Diamonds > 0) {
                NGUITools.SetActive (itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString ();
                //see if the player can aford it or not
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            // A decor item whose owned count has reached a positive MaxCount is shown as sold out
            // and flagged locked.
            if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID)) {
                NGUITools.SetActive (itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
        }
    }
    //function to add floor item 
    private void AddFloorItem (rMarketItem itemRefs, mIsoObjectExt item)
    {
        //get the item name
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;
        //if the item requires unlocking show it as disabled
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            if (item.Diamonds > 0) {
                itemRefs.itemBgLockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgLockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            NGUITools.SetActive (itemRefs.unlockedState, false);
            NGUITools.SetActive (itemRefs.lockedState, true);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL", itemRefs.unlockLevel);
            itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString ();
            itemRefs.isLocked = true;
            itemRefs.image.alpha = 0.6f;
        } else {
            if (item.Diamonds > 0) {
                itemRefs.itemBgUnlockedFrame.color = new Color (85.0f/255.0f, 41.0f/255.0f, 251.0f/255.0f);
            } else if (item.IsThemed) {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f/255.0f, 156.0f/255.0f, 169.0f/255.0f);
            } else {
                itemRefs.itemBgUnlockedFrame.color = new Color (1.0f, 1.0f, 1.0f);
            }
            itemRefs.image.alpha = 1.0f;
            NGUITools.SetActive (itemRefs.unlockedState, true);
            NGUITools.SetActive (itemRefs.lockedState, false);
            // The same reset as for decor cells hides reputation, price, owned and sold blocks
            // before the checks below.
            NGUITools.SetActive (itemRefs.reputation, false);
            NGUITools.SetActive (itemRefs.coins, false);
            NGUITools.SetActive (itemRefs.diamonds, false);
            NGUITools.SetActive (itemRefs.ownedItems, false);
            NGUITools.SetActive (itemRefs.sold, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", itemRefs.ownedText);
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
                NGUITools.SetActive (itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
            }
            //and add whether its in paid mode or not
            if (item.Coins > 0) {
            // Logs the floor price and the player's gold for every coin-priced floor cell.
            DebugUtility.Debug.Log((item.Coins + "  and   " + Singleton<cData>.Instance.PlayerData.Gold));
                NGUITools.SetActive (itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString ();
                
                //see if the player can aford it or not
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.coinsCount);
                    itemRefs.coinsCount.snsForceStyle = false;
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            } else if (item.Diamonds > 0) {
                NGUITools.SetActive (itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString ();
                //see if the player can aford it or not
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor (itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            // The floor sold-out state uses the same MaxCount rule, and sets isLocked on top of
            // the unlocked layout.
            if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID)) {
                NGUITools.SetActive (itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString ("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
        }
    }


    #region functions to be called per check
    /// <summary>
    /// The counters are rewritten from PlayerData on every call, which is cheap. The per-cell price
    /// recoloring in RefreshItemsCosts runs only when gems or gold have changed since the last
    /// snapshot.
    /// </summary>
    public void RefreshLabels ()
    {
        Singleton<cBase>.Instance.baseMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString ();
        Singleton<cBase>.Instance.baseMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString ();
        Singleton<cBase>.Instance.baseMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString ();
        Singleton<cBase>.Instance.baseMarketRef.attackLabel.text = Singleton<cData>.Instance.PlayerData.AttackScore.ToString ();
        Singleton<cBase>.Instance.baseMarketRef.defenseLabel.text = Singleton<cData>.Instance.PlayerData.DefenseScore.ToString ();
        RefreshItemsCosts ();
    }
    /// <summary>
    /// Clears all three grids whatever tab is open. Destroy takes effect at the end of the frame,
    /// so looping over the transform while destroying children works, and childCount still includes
    /// them until then.
    /// </summary>
    private void DestroyCells ()
    {       
        if (Singleton<cBase>.Instance.baseMarketRef.grid.transform.childCount > 0) {
            foreach (Transform child in Singleton<cBase>.Instance.baseMarketRef.grid.transform) {
                GameObject.Destroy (child.gameObject);
            }
        }
        if (Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform.childCount > 0) {
            foreach (Transform child in Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform) {
                GameObject.Destroy (child.gameObject);
            }
        }
        if (Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform.childCount > 0) {
            foreach (Transform child in Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform) {
                GameObject.Destroy (child.gameObject);
            }
        }
    }
    #endregion

    #region Refreshing Items

    /// <summary>
    /// This snapshot is written by each Load method and by RefreshItemsCosts. Both values are 0
    /// until the first load.
    /// </summary>
    private int previousCoins;
    private int previousGems;

    private void RefreshItemsCosts ()
    {
        // Returns at once when neither gems nor gold changed. A change in BankCoins alone does not
        // trigger a recolor, even though the coin test below reads it.
        if (previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold) {
            return;
        }
        int coins;
        int diamonds;        
        // The snapshot is updated before recoloring, so the next call compares against the values
        // used here.
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins= Singleton<cData>.Instance.PlayerData.Gold;
        // Only cells under the shared buildings and defence grid are scanned. Cells in the decor
        // and floor grids are not recolored here.
        rMarketItem[] items = Singleton<cBase>.Instance.baseMarketRef.grid.GetComponentsInChildren<rMarketItem> ();
        foreach (rMarketItem item in items) {
            // The price is read back from the label text through GenericHelper.IntValue. A label
            // of "1200" with 1000 gold and 800 in the bank turns the low-currency color, and turns
            // white again once gold reaches 1200.
            coins = GenericHelper.IntValue (item.coinsCount.text);
            diamonds = GenericHelper.IntValue (item.diamondsCount.text);
            //Update coins
            if (coins > 0 && coins > Singleton<cData>.Instance.PlayerData.Gold && coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                GenericHelper.SetLessCurrencyTextColor (item.coinsCount);
            } else {
                item.coinsCount.color = Color.white;
            }
            //Update diamonds
            if (diamonds > 0 && diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                GenericHelper.SetLessCurrencyTextColor (item.diamondsCount);
            } else {
                item.diamondsCount.color = Color.white;
            }
            
        }

    }
    #endregion
}
