/*
 * Asks the server for a level-up once the player has enough experience, outside tutorial mode.
 * When the server answers, it builds an mLevelUpViewData with the new level, the gained gems and
 * skill points, and the items that unlock at exactly that level, then opens cLevelUpView. The
 * viewData field is shared between LevelUpComplete and the two Add helpers, so those helpers only
 * work after LevelUpComplete has created it. Closing through Close waits two end-of-frame yields
 * before tearing the view down and clearing viewData; CloseLevelUpDialog does the same teardown at
 * once.
 */
using System.Collections.Generic;

public class cLevelUp : Singleton<cLevelUp>
{
    private mLevelUpViewData viewData;

    private void OnLevelUpCompleted()
    {
    }

    public void CheckForLevelUp()
    {
        if (Singleton<cTutorial>.Instance.IsTutorialMode())
            return;

        // Reaching the threshold is enough: 1000 experience with ExpToNextLevel at 1000 triggers
        // the request. The answer comes back through cLevelUpServer, which calls LevelUpComplete.
        if (Singleton<cData>.Instance.PlayerData.Experience >= Singleton<cData>.Instance.GameData.ExpToNextLevel)
            Singleton<cLevelUpServer>.Instance.LevelUp();
    }

    public void LevelUpComplete(int gainedGems, int gainedSkillPoints, int gainedFarmPlots)
    {
        viewData = new mLevelUpViewData();
        viewData.playerLevel = Singleton<cData>.Instance.PlayerData.Level;

        viewData.gemsCount = gainedGems;
        viewData.skillPointsCount = gainedSkillPoints;

        viewData.unlockedItems = new List<mIsoObjectExt>();
        mGameData gameData = Singleton<cData>.Instance.GameData;
        // The farm plot is added before the category passes, so it leads the list. Only one farm
        // plot entry is added, however many plots were gained.
        if (gainedFarmPlots > 0)
            AddFarmPlot(gameData.RealEstateItems);
        AddUnlockedItems(gameData.WeaponItems);
        AddUnlockedItems(gameData.ArmorItems);
        AddUnlockedItems(gameData.VehicleItems);
        AddUnlockedItems(gameData.RealEstateItems);
		AddUnlockedItems(gameData.DefenseItems);
		AddUnlockedItems(gameData.DecorItems);
		AddUnlockedItems(gameData.GroundsItems);
        AddUnlockedItems(gameData.CropItems);
        // The false passed here is paired with the true passed in CloseLevelUpDialog, so the
        // change lasts only while the dialog is open.
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
        Singleton<cLevelUpView>.Instance.Open(viewData);
        OnLevelUpCompleted();
    }

    private void AddUnlockedItems(Dictionary<string, System.Object> categoryItems)
    {
        foreach (KeyValuePair<string, System.Object> entry in categoryItems)
        {
            mIsoObjectExt itemData = (mIsoObjectExt)entry.Value;
            // Only items whose unlock level equals the new level exactly are listed, and never VIP
            // ones. Every value must be an mIsoObjectExt, or the cast above throws.
            if (itemData.UnlockLevel == viewData.playerLevel && itemData.IsVip == false)
                viewData.unlockedItems.Add(itemData);
        }
    }

    private void AddFarmPlot(Dictionary<string, System.Object> realEstateItems)
    {
        foreach (KeyValuePair<string, System.Object> entry in realEstateItems)
        {
            mIsoObjectExt itemData = (mIsoObjectExt)entry.Value;
            // Stops at the first farm plot found, so with several, dictionary enumeration order
            // decides which one is shown.
            if (itemData.ItemType == (int)cCatalog.ITEM_TYPE.FarmPlot)
            {
                viewData.unlockedItems.Add(itemData);
                break;
            }
        }
    }

    public void Close()
    {
        CloseNextFrame();
    }

    private void CloseNextFrame()
    {
        StartCoroutine(CloseNextFrameCoroutine());
    }

    private System.Collections.IEnumerator CloseNextFrameCoroutine()
    {
        // Two end-of-frame waits push the teardown past the frame in which the close was
        // requested.
        yield return new UnityEngine.WaitForEndOfFrame();
        yield return new UnityEngine.WaitForEndOfFrame();
        CloseLevelUpDialog();
    }

    /// <summary>
    /// The spend button calls this directly, skipping the delay. After it runs viewData is null, so
    /// the Add helpers need a new LevelUpComplete first.
    /// </summary>
    public void CloseLevelUpDialog()
    {
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
        Singleton<cLevelUpView>.Instance.Close();
        viewData = null;
        GenericHelper.FreeMemory();
    }

}
