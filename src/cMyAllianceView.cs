/*
 * Builds and drives the My Alliance menu. Open creates a fresh mMyAllianceInfoData, whose
 * properties load and clone the menu prefab on first use. It then parents the clone under the
 * embassy menu, adds one row per member, sets the header, count and title labels, and selects the
 * alliance tab. The later public calls all work through viewData and the rMyAllianceInfo component
 * on the clone, so they need Open to have run and Close not to have run since. Close destroys the
 * clone and drops viewData, so the next Open starts from a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMyAllianceView : Singleton<cMyAllianceView>  
{
    /// <summary>
    /// Holds the cloned menu and the per-open state; null before the first Open and after Close.
    /// </summary>
    private mMyAllianceInfoData viewData;
    
    protected cMyAllianceView()
    {
    
    }

    public void Open(mAllianceInfoData allianceData)
    {
        // Replaces any earlier viewData, so the first touch of ClonedMenu below instantiates a new
        // menu from the prefab.
        Init();

        // Parenting the clone and then resetting its scale and position puts it at the embassy
        // menu's origin, at the parent's scale.
        viewData.ClonedMenu.transform.parent = Singleton<cAllianceEmbassy>.Instance.Menu.transform;
        viewData.ClonedMenu.transform.localScale = Vector3.one;
        viewData.ClonedMenu.transform.localPosition = Vector3.zero;
        
        // Whenever the scroll view moves by momentum, RepositionScrollViewIfTooLow checks whether
        // it has dropped below its start.
        viewData.ReferenceFile.scrollView.onMomentumMove += RepositionScrollViewIfTooLow; 

        // A null member list leaves the grid empty, but the rest of the menu is still filled.
        if (allianceData.MembersList != null)
        {
            AddMemberCells(allianceData.MembersList);
        }

        // Hide message all button for Recruits
        if (Singleton<cData>.Instance.PlayerData.GuildRank == 3)
        {
            NGUITools.SetActive(viewData.ReferenceFile.messageAllBtn.gameObject, false);
        }

        // SetLabels runs after AddMemberCells, so the UpdateSuppliesLeftLabel call inside it can
        // disable the supply buttons just created.
        SetLabels(allianceData);

        EnableAllianceTab();
    }
    private void Init()
    {
        viewData = new mMyAllianceInfoData();
    }

    /// <summary>
    /// Clones one member cell per entry under the grid, in list order. Each cell's supply button is
    /// recorded so the supply limit can enable or disable all of them at once.
    /// </summary>
    private void AddMemberCells(List<mMemberData> membersList)
    {
        int memberCount = 0;

        foreach (mMemberData memberData in membersList)
        {
            GameObject cell = Instantiate(viewData.CachedMemberCellPrefab) as GameObject;
            cell.transform.parent = viewData.ReferenceFile.grid.transform;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;

            rMyAllianceMembersCell cellRefFile = cell.GetComponent<rMyAllianceMembersCell>();
            // Every cell overwrites this, so the stored height is the last cell's name-label
            // height. It stays 0 when the list is empty.
            viewData.MemberCellHeight = cellRefFile.memberName.height;
            cellRefFile.memberName.text = memberData.PlayerName;
            cellRefFile.memberRank.text = memberData.RankTitle;
            cellRefFile.memberHonorPoints.text = memberData.WarPoints.ToString();
            cellRefFile.memberLevel.text = memberData.Level.ToString();
            // The row's position in membersList, read back by eMyAllianceMembersCell when Info is
            // clicked.
            cellRefFile.MemberCellIndex = memberCount;

            // Setup supply and info buttons
            SetLabelTextFromKey("KEY_SUPPLY", cellRefFile.supplyBtnLbl);
            SetLabelTextFromKey("KEY_ISO_INFO", cellRefFile.infoBtnLbl);

            viewData.SupplyBtnsList.Add(cellRefFile.supplyBtn);

            // The player's own row is found by name match. It gets the green circle, and its
            // supply button starts disabled.
            if (memberData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName))
            {
                NGUITools.SetActive(cellRefFile.greenCircle, true);
                cellRefFile.supplyBtn.isEnabled = false;
            }

            memberCount++;
        }

        // All cells were placed at zero above; the grid lays them out on its next reposition.
        viewData.ReferenceFile.grid.repositionNow = true;
    }

    ////// Set Label Text //////

    private void SetLabels(mAllianceInfoData allianceData)
    {
        // Fills the menu from allianceData and from the player's own cData. The alliance name is
        // set first so its label can be capped at width 284.
        viewData.ReferenceFile.AllianceName.text = allianceData.AllianceName;
        SetLabelToMaxWidth(viewData.ReferenceFile.AllianceName, 284);

        ////// Set labels ////////

        SetLabelTextFromKey("KEY_LEADER", ReferenceFile.leaderHeader);
        SetLabelTextFromKey("KEY_MEMBERS", ReferenceFile.memberCountHeader);
        SetLabelTextFromKey("KEY_HONOR_POINTS", ReferenceFile.honorPointsHeader);
        SetLabelTextFromKey("KEY_WARS_WON", ReferenceFile.warsWonHeader);
        SetLabelTextFromKey("KEY_TITLE", ReferenceFile.memberTitleHeader);
        SetLabelTextFromKey("KEY_MEMBER", ReferenceFile.memberNameHeader);
        SetLabelTextFromKey("KEY_LEVEL", ReferenceFile.memberLevelHeader);
        SetLabelTextFromKey("KEY_HONOR_POINTS", ReferenceFile.memberHonorPointsHeader);
        SetLabelTextFromKey("KEY_SUPPLY_LIMIT", ReferenceFile.supplyLimitHeader);
        SetLabelTextFromKey("KEY_YOUR_TITLE", ReferenceFile.yourTitleFooter);
        SetLabelTextFromKey("KEY_NEXT_TITLE", ReferenceFile.nextTitleFooter);

        SetLabelTextFromKey("KEY_MESSAGE_ALL", ReferenceFile.messageAllLabel);

        // Tabs
        SetLabelTextFromKey("KEY_MY_ALLIANCE", ReferenceFile.myAllianceTabLabel);


        SetLabelTextFromKey("KEY_SEARCH", ReferenceFile.searchAlliancesTab);
        SetLabelTextFromKey("KEY_MANAGE", ReferenceFile.manage);


        // Computes the remaining supplies and may disable the member supply buttons added by
        // AddMemberCells.
        UpdateSuppliesLeftLabel();

        ReferenceFile.leaderName.text = allianceData.LeaderName;
        ReferenceFile.memberCount.text = allianceData.MemberCount.ToString();
        ReferenceFile.honorPointsCount.text = allianceData.AllianceHonorPointsString;
        ReferenceFile.warsWonCount.text = allianceData.WarsWon.ToString();

        // Placeholders only: GetCurrentRankTitle overwrites both out values, giving "N/A" for any
        // rank other than 1, 2 or 3.
        string playerTitle = "---";
        string nextTitle = "----";
        GetCurrentRankTitle(Singleton<cData>.Instance.PlayerData.GuildRank,
                            Singleton<cData>.Instance.PlayerData.HonourPts, out playerTitle, out nextTitle);
        ReferenceFile.playerTitle.text = playerTitle;
        // Rank 1 has no next title, so the whole next-title group is hidden rather than showing
        // the "-" that GetCurrentRankTitle returns for it.
        if (Singleton<cData>.Instance.PlayerData.GuildRank == 1)
        {
            // This player is the leader
            NGUITools.SetActive(ReferenceFile.nextTitleGo, false);
        }
        else
        {
            ReferenceFile.nextTitle.text = nextTitle;
        }
    }
    /// <summary>
    /// Only a label wider than width is changed. It is narrowed to width and set to ShrinkContent
    /// so the text scales down to fit. The local position is saved and put back around the change,
    /// so the label stays where it was.
    /// </summary>
    private void SetLabelToMaxWidth(UILabel lbl, int width)
    {
        if (lbl.width > width)
        {
            Vector3 pos = lbl.transform.localPosition;
            lbl.width = width;
            lbl.overflowMethod = UILabel.Overflow.ShrinkContent;
            lbl.transform.localPosition = pos;
        } 
    }

    /// <summary>
    /// Runs on each momentum move but acts only when the scroll view's local y is below 0,
    /// springing it back up at strength 15.
    /// </summary>
    private void RepositionScrollViewIfTooLow()
    {
        Vector3 scrollViewPos  = viewData.ReferenceFile.scrollView.transform.localPosition;
        if (scrollViewPos.y < 0f  )
        {
            // Calculate offset required
            int offsetMultiplier = 1;
            // Both divisions are integer divisions. A cell height of 40 gives 20 here and a target
            // y of 10 below, and any height under 4 gives a target of 0.
            offsetMultiplier = viewData.MemberCellHeight / 2 ; 
            scrollViewPos.y = offsetMultiplier / 2;
            
            SpringPanel.Begin(viewData.ReferenceFile.scrollView.gameObject, scrollViewPos, 15f) ;
        }
    }
    /// <summary>
    /// Remaining supplies are the limit from cMyAlliance minus the player's sent count, floored at
    /// 0; a limit of 5 with 7 sent shows 0. At 0 every supply button is disabled. A positive count
    /// does not re-enable them; that is left to EnableSupplyButtons.
    /// </summary>
    public void UpdateSuppliesLeftLabel()
    {
        int supplyLimit = Singleton<cMyAlliance>.Instance.GetSupplyLimit() -
                          Singleton<cData>.Instance.PlayerData.SendSupplyCount;
        supplyLimit = supplyLimit <= 0 ? 0 : supplyLimit;

        ReferenceFile.supplyLimitCount.text = supplyLimit.ToString();

        if (supplyLimit <= 0)
        {
            DisableSupplyButtons();
        }
    }
    /// <summary>
    /// Enables every stored supply button, including the one on the player's own row that
    /// AddMemberCells disabled.
    /// </summary>
    public void EnableSupplyButtons()
    {
        for (int i = 0; i < viewData.SupplyBtnsList.Count; i++)
        {
            UIButton btn = viewData.SupplyBtnsList[i] as UIButton;
            btn.isEnabled = true;
        }
    }
    public void DisableSupplyButtons()
    {
        for (int i = 0; i < viewData.SupplyBtnsList.Count; i++)
        {
            UIButton btn = viewData.SupplyBtnsList[i] as UIButton;
            btn.isEnabled = false;
        }
    }

    public void UpdateAllianceNameLabel(string newName)
    {
        viewData.ReferenceFile.AllianceName.text = newName;
    }

    /// <summary>
    /// Shows the My Alliance tab's on-state and the Search tab's off-state, swaps the tab text
    /// colours and shows the menu items. It leaves the close button alone, so undoing
    /// EnableSearchTab's hiding takes a separate EnableCloseButton call.
    /// </summary>
    public void EnableAllianceTab()
    {
        NGUITools.SetActive(ReferenceFile.myAlTabOn, true);
        NGUITools.SetActive(ReferenceFile.myAlTabOff, false);
        NGUITools.SetActive(ReferenceFile.searchTabOn, false);
        NGUITools.SetActive(ReferenceFile.searchTabOff, true);

        GenericHelper.SetUnselectedTabTextColor(ReferenceFile.searchAlliancesTab);
        GenericHelper.SetSelectedTabTextColor(ReferenceFile.myAllianceTabLabel);

        SetMenuItemsVisible(true);
    }

    /// <summary>
    /// Mirror of EnableAllianceTab that also hides the menu items and the close button.
    /// </summary>
    public void EnableSearchTab()
    {
        NGUITools.SetActive(ReferenceFile.searchTabOn, true);
        NGUITools.SetActive(ReferenceFile.searchTabOff, false);
        NGUITools.SetActive(ReferenceFile.myAlTabOn, false);
        NGUITools.SetActive(ReferenceFile.myAlTabOff, true);

        GenericHelper.SetSelectedTabTextColor(ReferenceFile.searchAlliancesTab);
        GenericHelper.SetUnselectedTabTextColor(ReferenceFile.myAllianceTabLabel);

        SetMenuItemsVisible(false);

        DisableCloseButton();
    }

    private void SetMenuItemsVisible(bool areVisible)
    {
        NGUITools.SetActive(ReferenceFile.menuItems, areVisible);
    }

    public void Close()
    {
        // ReferenceFile is the rMyAllianceInfo on ClonedMenu, so this destroys the cloned menu
        // itself.
        Destroy(viewData.ReferenceFile.gameObject);
        viewData = null;
    }

    public void DisableCloseButton()
    {
        NGUITools.SetActive(ReferenceFile.closeBtn, false);
    }
    public void EnableCloseButton()
    {
        NGUITools.SetActive(ReferenceFile.closeBtn, true);
    }

    ////////////////////////////
    //
    // Properties
    //
    ////////////////////////////

    public Transform Menu
    {
        get { return viewData.ClonedMenu.transform; }
    }

    /// <summary>
    /// Shorthand for viewData.ReferenceFile; like it, it throws when viewData is null.
    /// </summary>
    private rMyAllianceInfo ReferenceFile
    {
        get { return viewData.ReferenceFile; }
    }

    public void DisableMenu()
    {
        NGUITools.SetActive(viewData.ClonedMenu, false);
    }

    public void EnableMenu()
    {
        NGUITools.SetActive(viewData.ClonedMenu, true);
    }

    /// <summary>
    /// Looks titles up in AllianceRanksSettingArray. Rank 1 uses entry 0 and rank 2 uses entry 1,
    /// both with next title "-". For rank 3 the scan starts at entry 2. Each dictionary entry it
    /// meets becomes the current title, and the previous dictionary entry (or "-" for the first)
    /// becomes the next title. The scan stops at the first entry whose i494 value is below
    /// warPoints. With entries 2, 3 and 4 needing 1000, 500 and 0, a player with 600 points stops
    /// at entry 3, with entry 2's title as next.
    /// </summary>
    private void GetCurrentRankTitle(int rank, int warPoints, out string currentTitle, out string nextTitle)
    {
        currentTitle = "N/A";
        nextTitle = "N/A";

        if (rank == 1)  // leader
        {
            Dictionary<string, object> leaderTitleDict =
                Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[0] as 
                Dictionary<string, object>;
            if (leaderTitleDict != null)
            {
                currentTitle = GetLocalizedTitleString(leaderTitleDict);
                nextTitle = "-";
            }
        }
        else if (rank == 2)  // Co-Leader
        {
            Dictionary<string, object> leaderTitleDict =
            Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[1] as
                Dictionary<string, object>;
            if (leaderTitleDict != null)
            {
                currentTitle = GetLocalizedTitleString(leaderTitleDict);
                nextTitle = "-";
            }

        }
        else if (rank == 3) // Recruit
        {
            string nextTitleString = "--";
            string currentTitleString = "-";

            // With fewer than three entries the loop never runs, so both titles stay "N/A".
            if (Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray.Count > 0)
            {
                // Skip Leader and Co-Leader Roles
                for (int i = 2; i < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray.Count; i++)
                {
                    Dictionary<string, object> currentOrNextTitleDict =
                        Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[i] as
                        Dictionary<string, object>;

                    if (currentOrNextTitleDict != null)
                    {
                        nextTitleString = GetLocalizedTitleString(currentOrNextTitleDict);

                        currentTitle = nextTitleString;
                        nextTitle = currentTitleString;

                        int requiredPoints = GenericHelper.GetInt("i494", currentOrNextTitleDict);
                        // The test is strictly greater, so points equal to the requirement do not
                        // stop the scan. If nothing stops it, the last dictionary entry stays as
                        // the current title.
                        if (warPoints > requiredPoints) // we found our new position, and the next title we can obtain
                        {
                            break;
                        }

                        currentTitleString = nextTitleString;
                    }
                }
            }
        }
    }


    private string GetLocalizedTitleString(Dictionary<string, object> dict)
    {
        // The title name under i493 is upper-cased and prefixed, so a value of "captain" is looked
        // up as KEY_CAPTAIN.
        string term = "KEY_" + GenericHelper.GetString("i493", dict).ToUpper();
        return Singleton<cLocale>.Instance.GetString(term);
    }

    private void SetLabelTextFromKey(string key, UILabel label)
    {
        Singleton<cLocale>.Instance.SetLabelString(key, label);
    }
}
