/*
 * Shows what a summon crate can contain and lets the player buy it. Open instantiates the
 * "SummonCrateInfo" prefab, registers Close with the view stack, stores the crate and fills the
 * banner, the cost and the static labels. It then calls PopulateCrateInfoScrollView.
 * LoadCrateHeroList turns the crate's six slots per rarity into one dictionary per rarity group.
 * PopulateCrateInfoScrollView fills one prefab cell per group and stacks a hero card in it for
 * each hero. BuyCrate hands the stored crate to cSummonPanel, so it depends on Open having run
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MonoBehavior for Summon Crate View
/// </summary>
public class cSummonCrateInfo : Singleton<cSummonCrateInfo>
{
    /// <summary>
    /// Set by Open and read by LoadCrateHeroList and BuyCrate, so both see whichever crate was
    /// opened last.
    /// </summary>
    private mCrate crate;
    private rSummonCrateInfo summonCrateInfoRef = null;
    /// <summary>
    /// The CrateInfoHeroCard prefab asset, loaded on first use by CachedHeroCellObject and then
    /// reused for every card and every later opening.
    /// </summary>
    private Object heroCellObject;
    private GameObject summonCrateInfo = null;

    // Constructor sets class instance to itself
    protected cSummonCrateInfo()
    {
    }

    // Open SummonCrateInfo Panel
    public void Open(mCrate crate)
    {
        summonCrateInfo = Instantiate(Resources.Load("SummonCrateInfo")) as GameObject;
        // Unlike the altar panel, this view's own Close is registered directly, so closing it
        // through the stack only destroys this popup.
        cViewStack.Instance.PushView(summonCrateInfo, Close);

        // Reparenting keeps the world transform, so the local position and scale are reset
        // afterwards, as in the altar view.
        summonCrateInfo.transform.parent = cHUD.Instance.hudRefs.camera.transform;
        summonCrateInfo.transform.localPosition = Vector3.zero;
        summonCrateInfo.transform.localScale = Vector3.one;

        summonCrateInfoRef = summonCrateInfo.GetComponent<rSummonCrateInfo>();

        this.crate = crate;

        summonCrateInfoRef.crateBanner.mainTexture = cCatalog.Instance.GetCrateImage(crate, false);

        // Localization titles     
        cLocale.Instance.SetLabelString("KEY_BUY", summonCrateInfoRef.buyButtonLabel);
        cLocale.Instance.SetLabelString("KEY_BONUS", summonCrateInfoRef.bonusChanceLabel);

        // The cost shown is the crate's Gems value as plain integer text.
        summonCrateInfoRef.crateCostLabel.text = crate.Gems.ToString();

        // Must come last, because it reads both summonCrateInfoRef and crate, which are set above.
        PopulateCrateInfoScrollView();
    }

    /// <summary>
    /// Returns Dictionary&lt;string, object&gt; entries typed as object. Each entry has these keys:
    /// "crateHeroArray" (a List&lt;mHero&gt;), "probability", "name" (a locale key) and
    /// "backgroundNumber". The order is Uncommon, Legendary, Epic, Rare. A slot value of -1 means
    /// empty and is skipped. Each other slot id is turned into a string and used as the key into
    /// HeroBaseItems, and the result is wrapped in a new mHero.
    /// </summary>
    private List<object> LoadCrateHeroList()
    {
        List<object> heroLists = new List<object>();

        List<mHero> uncommonHeroList = new List<mHero>();
        Dictionary<string, object> uncommonCrateDictionary = new Dictionary<string, object>();
        mHero tempHero = null;

        // Example: uncommon slots 4, 9, -1, -1, -1, -1 give a two-hero uncommon list, and the four
        // -1 slots are skipped.
        if (this.crate.UncommonItem1 != -1)
        {
            // The integer id is converted with ToString because HeroBaseItems is keyed by string.
            mHeroBase lHeroBase1 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem1.ToString());
            tempHero = new mHero(null, lHeroBase1, null);
            uncommonHeroList.Add(tempHero);
        }

        if (this.crate.UncommonItem2 != -1)
        {
            mHeroBase lHeroBase2 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem2.ToString());
            tempHero = new mHero(null, lHeroBase2, null);
            uncommonHeroList.Add(tempHero);
        }

        if (this.crate.UncommonItem3 != -1)
        {
            mHeroBase lHeroBase3 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem3.ToString());
            tempHero = new mHero(null, lHeroBase3, null);
            uncommonHeroList.Add(tempHero);
        }

        if (this.crate.UncommonItem4 != -1)
        {
            mHeroBase lHeroBase4 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem4.ToString());
            tempHero = new mHero(null, lHeroBase4, null);
            uncommonHeroList.Add(tempHero);
        }

        if (this.crate.UncommonItem5 != -1)
        {
            mHeroBase lHeroBase5 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem5.ToString());
            tempHero = new mHero(null, lHeroBase5, null);
            uncommonHeroList.Add(tempHero);
        }

        if (this.crate.UncommonItem6 != -1)
        {
            mHeroBase lHeroBase6 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.UncommonItem6.ToString());
            tempHero = new mHero(null, lHeroBase6, null);
            uncommonHeroList.Add(tempHero);
        }

        // The Uncommon group is added unconditionally, even when all six slots are -1. In that
        // case it produces a titled cell with no hero cards.
        uncommonCrateDictionary.Add("crateHeroArray", uncommonHeroList);
        uncommonCrateDictionary.Add("probability", 100); // Always 100% for Uncommon heroes.
        uncommonCrateDictionary.Add("name", "KEY_UNCOMMON");
        uncommonCrateDictionary.Add("backgroundNumber", 0);
        heroLists.Add(uncommonCrateDictionary);

        // Legendary
        List<mHero> legendaryHeroList = new List<mHero>();
        Dictionary<string, object> legendaryCrateDictionary = new Dictionary<string, object>();

        if (this.crate.LegendaryItem1 != -1)
        {
            mHeroBase lHeroBase1 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem1.ToString());
            tempHero = new mHero(null, lHeroBase1, null);
            legendaryHeroList.Add(tempHero);
        }

        if (this.crate.LegendaryItem2 != -1)
        {
            mHeroBase lHeroBase2 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem2.ToString());
            tempHero = new mHero(null, lHeroBase2, null);
            legendaryHeroList.Add(tempHero);
        }

        if (this.crate.LegendaryItem3 != -1)
        {
            mHeroBase lHeroBase3 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem3.ToString());
            tempHero = new mHero(null, lHeroBase3, null);
            legendaryHeroList.Add(tempHero);
        }

        if (this.crate.LegendaryItem4 != -1)
        {
            mHeroBase lHeroBase4 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem4.ToString());
            tempHero = new mHero(null, lHeroBase4, null);
            legendaryHeroList.Add(tempHero);
        }

        if (this.crate.LegendaryItem5 != -1)
        {
            mHeroBase lHeroBase5 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem5.ToString());
            tempHero = new mHero(null, lHeroBase5, null);
            legendaryHeroList.Add(tempHero);
        }

        if (this.crate.LegendaryItem6 != -1)
        {
            mHeroBase lHeroBase6 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.LegendaryItem6.ToString());
            tempHero = new mHero(null, lHeroBase6, null);
            legendaryHeroList.Add(tempHero);
        }

        // Legendary, Epic and Rare groups are added only when at least one of their slots is
        // filled. The result therefore has one to four entries, and later groups move up when one
        // is skipped.
        if(legendaryHeroList.Count > 0)
        {
            legendaryCrateDictionary.Add("crateHeroArray", legendaryHeroList);
            // The crate's value is stored as it stands and later shown with a "%" suffix. No check
            // is made that the groups add up to any total.
            legendaryCrateDictionary.Add("probability", this.crate.ProbabilityLegendary);
            legendaryCrateDictionary.Add("name", "KEY_LEGENDARY");
            // backgroundNumber is fixed per rarity: 0 Uncommon, 1 Legendary, 2 Epic, 3 Rare. It
            // picks the background sprite no matter which cell the group ends up in.
            legendaryCrateDictionary.Add("backgroundNumber", 1);
            heroLists.Add(legendaryCrateDictionary);
        }

        // Epic
        List<mHero> epicHeroList = new List<mHero>();
        Dictionary<string, object> epicCrateDictionary = new Dictionary<string, object>();

        if (this.crate.EpicItem1 != -1)
        {
            mHeroBase lHeroBase1 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem1.ToString());
            tempHero = new mHero(null, lHeroBase1, null);
            epicHeroList.Add(tempHero);
        }

        if (this.crate.EpicItem2 != -1)
        {
            mHeroBase lHeroBase2 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem2.ToString());
            tempHero = new mHero(null, lHeroBase2, null);
            epicHeroList.Add(tempHero);
        }

        if (this.crate.EpicItem3 != -1)
        {
            mHeroBase lHeroBase3 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem3.ToString());
            tempHero = new mHero(null, lHeroBase3, null);
            epicHeroList.Add(tempHero);
        }

        if (this.crate.EpicItem4 != -1)
        {
            mHeroBase lHeroBase4 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem4.ToString());
            tempHero = new mHero(null, lHeroBase4, null);
            epicHeroList.Add(tempHero);
        }

        if (this.crate.EpicItem5 != -1)
        {
            mHeroBase lHeroBase5 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem5.ToString());
            tempHero = new mHero(null, lHeroBase5, null);
            epicHeroList.Add(tempHero);
        }

        if (this.crate.EpicItem6 != -1)
        {
            mHeroBase lHeroBase6 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.EpicItem6.ToString());
            tempHero = new mHero(null, lHeroBase6, null);
            epicHeroList.Add(tempHero);
        }

        if (epicHeroList.Count > 0)
        {
            epicCrateDictionary.Add("crateHeroArray", epicHeroList);
            epicCrateDictionary.Add("probability", this.crate.ProbabilityEpic);
            epicCrateDictionary.Add("name", "KEY_EPIC");
            epicCrateDictionary.Add("backgroundNumber", 2);
            heroLists.Add(epicCrateDictionary);
        }

        // Rare
        List<mHero> rareHeroList = new List<mHero>();
        Dictionary<string, object> rareCrateDictionary = new Dictionary<string, object>();

        if (this.crate.RareItem1 != -1)
        {
            mHeroBase lHeroBase1 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem1.ToString());
            tempHero = new mHero(null, lHeroBase1, null);
            rareHeroList.Add(tempHero);
        }

        if (this.crate.RareItem2 != -1)
        {
            mHeroBase lHeroBase2 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem2.ToString());
            tempHero = new mHero(null, lHeroBase2, null);
            rareHeroList.Add(tempHero);
        }

        if (this.crate.RareItem3 != -1)
        {
            mHeroBase lHeroBase3 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem3.ToString());
            tempHero = new mHero(null, lHeroBase3, null);
            rareHeroList.Add(tempHero);
        }

        if (this.crate.RareItem4 != -1)
        {
            mHeroBase lHeroBase4 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem4.ToString());
            tempHero = new mHero(null, lHeroBase4, null);
            rareHeroList.Add(tempHero);
        }

        if (this.crate.RareItem5 != -1)
        {
            mHeroBase lHeroBase5 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem5.ToString());
            tempHero = new mHero(null, lHeroBase5, null);
            rareHeroList.Add(tempHero);
        }

        if (this.crate.RareItem6 != -1)
        {
            mHeroBase lHeroBase6 = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, this.crate.RareItem6.ToString());
            tempHero = new mHero(null, lHeroBase6, null);
            rareHeroList.Add(tempHero);
        }

        if (rareHeroList.Count > 0)
        {
            rareCrateDictionary.Add("crateHeroArray", rareHeroList);
            rareCrateDictionary.Add("probability", this.crate.ProbabilityRare);
            rareCrateDictionary.Add("name", "KEY_RARE");
            rareCrateDictionary.Add("backgroundNumber", 3);
            heroLists.Add(rareCrateDictionary);
        }

        // Example: a crate with uncommon and rare heroes but no legendary or epic ones returns two
        // entries, Uncommon then Rare.
        return heroLists;
    }

    public void PopulateCrateInfoScrollView()
    {
        List<object> list = LoadCrateHeroList();
        // heroCellCount is the position of the group in the list. It selects the prefab cell, so
        // CellList must have at least as many entries as there are groups.
        int heroCellCount = 0;
        foreach (Dictionary<string, object> dictionary in list)
        {
            string title = GenericHelper.GetString("name", dictionary);

            // Cells are filled by group position, not by rarity. If Legendary and Epic are absent,
            // the Rare group goes into cell 1 but still uses background 3.
            rSummonCrateInfoCell summonCrateInfoCell = summonCrateInfoRef.CellList[heroCellCount].GetComponent<rSummonCrateInfoCell>();

            NGUITools.SetActive(summonCrateInfoCell.titleLabel.gameObject, true);
            NGUITools.SetActive(summonCrateInfoCell.percentageChanceLabel.gameObject, true);
            cLocale.Instance.SetLabelString(title, summonCrateInfoCell.titleLabel);
            // The stored integer is read back as a string, so a probability of 25 is shown as
            // "25%".
            summonCrateInfoCell.percentageChanceLabel.text = GenericHelper.GetString("probability", dictionary) + "%";

            List<mHero> heroList = GenericHelper.GetValue<string, object>(dictionary, "crateHeroArray") as List<mHero>;
            // The background is sized for this group's hero count before any cards are placed.
            LoadCellBackground(summonCrateInfoCell, GenericHelper.GetInt("backgroundNumber", dictionary), heroList.Count);

            int topPosition = 95;
            int spacing = 186;
            int tempCalculatedPosition = 0;

            for (int i = 0; i < heroList.Count; i++)
            {
                mHero hero = heroList[i];

                // The cards run downward from y = 95 in steps of 186: the first is at 95, the
                // second at -91 and the third at -277.
                tempCalculatedPosition = topPosition - i * spacing;

                // Each card is a fresh instance of the single cached prefab asset, parented under
                // the cell so that it is placed in the cell's local space.
                GameObject summonCrateCell = Instantiate(CachedHeroCellObject()) as GameObject;
                summonCrateCell.transform.parent = summonCrateInfoCell.gameObject.transform;
                summonCrateCell.transform.localPosition = new Vector3(0, tempCalculatedPosition, 0);
                summonCrateCell.transform.localScale = Vector3.one;

                rCrateInfoHeroCard lItemBanner = summonCrateCell.GetComponent<rCrateInfoHeroCard>();
                NGUITools.SetActive(lItemBanner.gameObject, true);

                lItemBanner.heroName.text = hero.GetModifiedHeroName();
                lItemBanner.heroImage.mainTexture = hero.GetImageNameAccToEvolution();
                lItemBanner.heroAttack.text = hero.BaseAttack.ToString();
                lItemBanner.heroDefense.text = hero.BaseDefense.ToString();
                // The card keeps the mHero itself, not just the text and image copied onto it
                // above.
                lItemBanner.hero = hero;
            }

            heroCellCount++;
        }
    }

    // Caching the heroCellObject.
    public Object CachedHeroCellObject()
    {
        // Resources.Load runs only when nothing is cached yet. Later calls return the same asset.
        if (this.heroCellObject == null)
        {
            this.heroCellObject = Resources.Load("CrateInfoHeroCard");
        }

        return this.heroCellObject;
    }

    // Destroy SummonCrateInfo Panel
    public void Close()
    {
        summonCrateInfo = null;
        // The popup is destroyed through the cached component's GameObject, which is the object
        // created in Open. Both references are then cleared.
        Destroy(summonCrateInfoRef.gameObject);
        summonCrateInfoRef = null;
    }

    public void BuyCrate()
    {
        // Only forwards the stored crate; this method does not close the popup.
        cSummonPanel.Instance.BuyCrate(crate);
    }

    /// <summary>
    /// The background index picks the sprite and the hero count sets its height, as 100 + count ×
    /// 186. Three heroes give 658. The 186 is the same step used between cards, so the sprite grows
    /// by one card step per hero.
    /// </summary>
    public void LoadCellBackground(rSummonCrateInfoCell crateInfoCell, int background, int numberOfCells)
    {
        UISprite backgroundSprite = crateInfoCell.backgroundSpriteList[background];
        // Only the chosen sprite is activated. No other sprite in backgroundSpriteList is changed
        // here.
        NGUITools.SetActive(crateInfoCell.backgroundSpriteList[background].gameObject, true);
        backgroundSprite.height = 100 + numberOfCells * 186;
    }
}
