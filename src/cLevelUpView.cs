/*
 * Builds the level-up dialog from a prefab under the HUD camera and pushes it on the view stack,
 * with cLevelUp.Close as its close callback. It fills labels from the view data. When items were
 * unlocked it lays them out in a horizontal row of cloned cells; otherwise it shrinks the
 * background. Each created object is recorded in instantiatedObjects so Close can destroy them.
 * Close also clears firstUnlockedItemContainer, so the next layout builds a fresh first cell
 * instead of cloning a destroyed one. A looping tween spins the background glow.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cLevelUpView : Singleton<cLevelUpView>
{

    private const string PREFAB_LEVEL_UP = "LevelUp";
    private const string PREFAB_UNLOCKED_ITEM = "UnlockedItem";

    private rLevelUp levelUpRefs;
    private GameObject firstUnlockedItemContainer; // When this is set, we will clone this gameobject for laying out the copied items
    private mLevelUpViewData viewData;

    private List<GameObject> instantiatedObjects = new List<GameObject>();

    public void Open(mLevelUpViewData viewData)
    {	
		Singleton<cAudio>.Instance.PlaySfxUserLevelUp ();
        this.viewData = viewData;
        GameObject levelUpObject = CreateGameObjectFromPrefab(PREFAB_LEVEL_UP, cHUD.Instance.hudRefs.camera.transform);
        cViewStack.Instance.PushView(levelUpObject, Singleton<cLevelUp>.Instance.Close); // Goes to cLevelUp.Close
        levelUpRefs = levelUpObject.GetComponent<rLevelUp>();
		// The blocker gets the opposite offset and stays hidden until EnableBlocker is called from
		// the prefab's scale-complete event.
		GenericHelper.SetLocalPositionY (levelUpObject.transform, 30);
		GenericHelper.SetLocalPositionY (levelUpRefs.blocker.transform, -30);
		NGUITools.SetActive (levelUpRefs.blocker, false);

        UpdateLocalisedImages();
        UpdateLocalisedLabels();

        if (viewData.unlockedItems.Count > 0)
        {
            LoadUnlockedItemsScroll();
        }
        else
        {
            ResizeForNoUnlockedItems();
        }
		
        // One full -360 degree turn every 25 seconds at linear ease. SetLoops(-1) repeats it
        // without end, and LocalAxisAdd makes each loop add a further turn.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(levelUpRefs.bgGlowTransform.DORotate(
            new Vector3(0, 0, -360), 25f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        mySequence.SetLoops(-1);
        mySequence.Play();
    }

    private void UpdateLocalisedImages()
    {
        Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_LEVELUP_TITLE", levelUpRefs.title, true);
    }

    private void UpdateLocalisedLabels()
    {
        levelUpRefs.lblLevelCount.text = viewData.playerLevel.ToString();
        // A count of 15 shows as "+15".
        levelUpRefs.lblGemCount.text = "+" + viewData.gemsCount.ToString();
        // The FMT_SKILL_POINTS placeholder in the localized string is replaced by the count.
        Dictionary<string, string> localeDict = new Dictionary<string, string>
        {
            {"FMT_SKILL_POINTS", viewData.skillPointsCount.ToString()}
        };
        levelUpRefs.lblGained.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GAINED_SKILL_POINTS", localeDict);
        localeDict = new Dictionary<string, string>
        {
            { "FMT_ITEM_COUNT", viewData.unlockedItems.Count.ToString() }
        };
        levelUpRefs.lblUnlocked.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NEW_ITEMS_UNLOCKED", localeDict);
        levelUpRefs.lblCongrats.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATS_LEVEL_UP");
        levelUpRefs.lblCongrats2.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATS_LEVEL_UP2");
        levelUpRefs.lblGems.text = Singleton<cLocale>.Instance.GetString("KEY_GEMS");
        levelUpRefs.lblEnergy.text = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REFILLED");
        levelUpRefs.lblStamina.text = Singleton<cLocale>.Instance.GetString("KEY_STAMINA_REFILLED");
        levelUpRefs.lblSpend.text = Singleton<cLocale>.Instance.GetString("KEY_SPEND");
        levelUpRefs.lblAdvice.text = Singleton<cLocale>.Instance.GetString("KEY_SKILL_POINTS_ADVICE");
    }	
	
    private void LoadUnlockedItemsScroll()
    {
        // x grows by 130 per item, so the third cell sits 260 units right of the first.
        float x = 0f;
        int firstUnlockedItemWidth = 0;
        int firstUnlockedItemHeight = 0;

        foreach (mIsoObjectExt itemData in viewData.unlockedItems)
        {
            GameObject itemGO;
            // Each layout starts with this as null because Close resets it. The width and height
            // read here become the reference size for scaling every icon.
            if (firstUnlockedItemContainer == null)
            {
                // First item is not a clone, this is used to get base width/height
                firstUnlockedItemContainer = CreateGameObjectFromPrefab(PREFAB_UNLOCKED_ITEM, levelUpRefs.unlockedItemsScroll.transform);
                itemGO = firstUnlockedItemContainer;
                rUnlockedItem unlockedItemRefs = itemGO.GetComponent<rUnlockedItem>();
                firstUnlockedItemWidth = unlockedItemRefs.itemIcon.width;
                firstUnlockedItemHeight = unlockedItemRefs.itemIcon.height;
            }
            else
            {
                // This item should be cloned from the first instance, which is not visible
                itemGO = CreateGameObjectAsClone(firstUnlockedItemContainer, levelUpRefs.unlockedItemsScroll.transform);
            }
            rUnlockedItem unlockedItem = itemGO.GetComponent<rUnlockedItem>();
            unlockedItem.itemIcon.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(itemData, unlockedItem.itemIcon);
            unlockedItem.itemIcon.MakePixelPerfect();
            
            // MakePixelPerfect gives each icon its native size. This scale then sizes it against
            // the first cell's original icon box, so differently sized textures share one
            // reference.
            unlockedItem.itemIcon.transform.localScale *= GenericHelper.GetImageScale(firstUnlockedItemWidth, firstUnlockedItemHeight, unlockedItem.itemIcon.width, unlockedItem.itemIcon.height, true);
            Vector3 itemGOPosition = itemGO.transform.localPosition;
            // AddToParent has already zeroed the local position, so each cell ends at x along the
            // row.
            Vector3 newPosition = new Vector3(itemGOPosition.x + x, itemGOPosition.y, itemGOPosition.z);
            itemGO.transform.localPosition = newPosition;
            x += 130f;
            unlockedItem.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(itemData.MultiLingualItemName, itemData.ItemName);
        }
        // Five or more cells stay left-pivoted and draggable. With four or fewer they are
        // centered, and the drag area is hidden.
        if (viewData.unlockedItems.Count > 4)
        {
            levelUpRefs.unlockedItemsScroll.contentPivot = UIWidget.Pivot.Left;
        }
        else
        {
            levelUpRefs.unlockedItemsScroll.contentPivot = UIWidget.Pivot.Center;
            NGUITools.SetActive(levelUpRefs.dragScrollArea, false);
        }
        levelUpRefs.unlockedItemsScroll.ResetPosition(); // This is required from preventing a drag on the first item and calculating its border
    }

    private void ResizeForNoUnlockedItems()
    {
        // Shrinks the background to a fixed height once the unlocked-items area is hidden.
        levelUpRefs.imgBackground.height = 292;
        NGUITools.SetActive(levelUpRefs.dividerLine, false);
        NGUITools.SetActive(levelUpRefs.unlockedCount, false);
    }

    private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
    {
        GameObject go = Instantiate(Resources.Load(prefabName)) as GameObject;
        AddToParent(go, parentContainer);
        // Recording every object here is what lets Close destroy the dialog and all its cells.
        instantiatedObjects.Add(go);
        return go;
    }

    private GameObject CreateGameObjectAsClone(GameObject originalObject, Transform parentContainer)
    {
        GameObject go = Instantiate(originalObject) as GameObject;
        AddToParent(go, parentContainer);
        instantiatedObjects.Add(go);
        return go;
    }

    private void AddToParent(GameObject go, Transform parentContainer)
    {
        // Resets position and scale after parenting, so the object sits at the parent's origin at
        // unit scale whatever the prefab's own transform.
        go.transform.parent = parentContainer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
	
	public void EnableBlocker ()
	{
		NGUITools.SetActive (levelUpRefs.blocker, true);
	}

    public void Close()
    {
        // Destroy takes effect at the end of the frame, while the references are cleared at once.
        foreach(GameObject go in instantiatedObjects)
        {
            Destroy(go);
        }
		levelUpRefs = null;
		firstUnlockedItemContainer = null;
		viewData = null;
		GenericHelper.FreeMemory();
    }
}
