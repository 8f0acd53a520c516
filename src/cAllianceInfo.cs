using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Controller for another alliance's profile, opened from the alliance search or from the hall of
/// legends, and for the request to join that alliance. The alliance's data is saved after the
/// profile closes, so reopening the same alliance from the same menu needs no new request; the
/// menu that opened it releases the data when it closes itself.
/// </summary>
public class cAllianceInfo : Singleton<cAllianceInfo>
{
    /// <summary>
    /// Where the profile was opened from. It stays set after the profile closes, for as long as
    /// the data is saved; Closed means nothing is saved.
    /// </summary>
    public enum AllianceInfoMenuState
    {
        Closed,
        OpenedFromSearchAlliances,
        OpenedFromHallOfLegends
    }

    /// <summary>
    /// The prefabs' names are not in the game's files; they are taken from their reference
    /// classes, rAllianceInfo and rMemberscell, as the other alliance menus are named after theirs.
    /// </summary>
    private const string MENU_PREFAB_NAME = "AllianceInfo";
    private const string MEMBER_CELL_PREFAB_NAME = "Memberscell";

    /// <summary>
    /// Alliance status values, as cCreateAlliance sets them.
    /// </summary>
    private const string STATUS_BY_REQUEST = "2";
    private const string STATUS_CLOSED = "3";

    private AllianceInfoMenuState currentState = AllianceInfoMenuState.Closed;
    private mAllianceInfoData allianceData;
    private GameObject menu;
    private rAllianceInfo referenceFile;

    protected cAllianceInfo() {}

    public void Open(string allianceId, AllianceInfoMenuState openedFrom)
    {
        currentState = openedFrom;

        if (allianceData != null && allianceData.AllianceID == allianceId)
        {
            ShowMenu();
            return;
        }

        Singleton<SNSLoader>.Instance.Show();
        allianceData = new mAllianceInfoData();
        allianceData.AllianceID = allianceId;
        Singleton<cAllianceInfoServer>.Instance.GetAllianceInfo(allianceId, GetAllianceInfoComplete, GetAllianceInfoError);
    }

    /// <summary>
    /// Removes the profile and hands focus back to the search menu when it was opened from there.
    /// The saved data and the state stay. The hall of legends may close an already closed profile
    /// when it reopens itself, so a closed profile is left as it is.
    /// </summary>
    public void Close()
    {
        if (menu == null)
        {
            return;
        }

        Destroy(menu);
        menu = null;
        referenceFile = null;
        GenericHelper.FreeMemory();

        if (currentState == AllianceInfoMenuState.OpenedFromSearchAlliances)
        {
            Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.Search);
            Singleton<cSearchAlliances>.Instance.AllianceInfoWasClosed();
        }
    }

    public void ReleaseSavedAllianceData()
    {
        allianceData = null;
        currentState = AllianceInfoMenuState.Closed;
    }

    #region ServerCallbacks

    /// <summary>
    /// Reads the reply as cMyAlliance reads the player's own: details under "i486", members under
    /// "i487". An alliance that no longer exists shows a dialog and nothing is saved.
    /// </summary>
    public void GetAllianceInfoComplete(Dictionary<string, object> resDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        string guildFound = GenericHelper.GetString("i497", resDict);
        if (guildFound != null && guildFound.Equals("5003"))
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_DOES_NOT_EXIST", cCommonDialog.dialogButtonType.Ok, null);
            ReleaseSavedAllianceData();
            return;
        }

        allianceData.SetAllianceDetails(GenericHelper.GetDictionary("i486", resDict));
        allianceData.SetMembersList(GenericHelper.GetDictionary("i487", resDict));
        ShowMenu();
    }

    public void GetAllianceInfoError(Dictionary<string, object> resDict)
    {
        Singleton<SNSLoader>.Instance.Hide();
        ReleaseSavedAllianceData();
    }

    /// <summary>
    /// With "i4" the player was taken in (an open alliance): the player data then names this
    /// alliance, and the profile swaps its join button for the go-to button. Without it the
    /// request waits for the alliance's leaders.
    /// </summary>
    public void JoinAllianceComplete(Dictionary<string, object> resDict)
    {
        Singleton<cData>.Instance.UpdateUserData(GenericHelper.GetDictionary("i4", resDict), true);

        if (allianceData.AllianceID.Equals(Singleton<cData>.Instance.PlayerData.GuildId))
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_CONGRATS_ACCEPTED_TO_ALLIANCE", "KEY_WELCOME_TO_ALLIANCE", cCommonDialog.dialogButtonType.Ok, null);
            SetButtons();
        }
        else
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_REQUEST_SENT", cCommonDialog.dialogButtonType.Ok, null);
        }
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// A player already in an alliance, or below the alliance's recruitment level, is told so and
    /// nothing is sent. An open alliance is joined at once; one that joins by request first asks
    /// for the request's message.
    /// </summary>
    public void JoinAllianceClicked()
    {
        if (Singleton<cData>.Instance.PlayerData.GuildId != null)
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALREADY_AN_ALLIANCE_MEMBER", cCommonDialog.dialogButtonType.Ok, null);
            return;
        }

        if (Singleton<cData>.Instance.PlayerData.Level < allianceData.MinJoinLevel)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("FMT_LEVEL", allianceData.MinJoinLevel.ToString());
            Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LEVEL_TOO_LOW_TO_JOIN_ALLIANCE", dict), cCommonDialog.dialogButtonType.Ok, null);
            return;
        }

        if (allianceData.AllianceStatus == STATUS_BY_REQUEST)
        {
            Singleton<cAllianceMessageDialog>.Instance.Open(AllianceMessageDialogContext.JoinAlliance, allianceData.AllianceName, allianceData.AllianceID);
            // The message dialog marks the embassy's message menu as open. From the hall of
            // legends the embassy is closed, and a marked embassy would count as open when the
            // player data next refreshes its labels.
            if (currentState == AllianceInfoMenuState.OpenedFromHallOfLegends)
            {
                Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.None);
            }
            return;
        }

        Singleton<SNSLoader>.Instance.Show();
        Singleton<cAllianceInfoServer>.Instance.JoinAlliance(allianceData.AllianceID, string.Empty);
    }

    /// <summary>
    /// The message dialog has closed itself before this runs.
    /// </summary>
    public void SendJoinRequestMessage(string message)
    {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cAllianceInfoServer>.Instance.JoinAlliance(allianceData.AllianceID, message);
    }

    /// <summary>
    /// Shown only on the player's own alliance. From the hall of legends it leaves the hall for the
    /// embassy, which opens on the player's alliance. From the search inside My Alliance it goes
    /// back to the alliance tab; from the create-or-join search, closing the profile has already
    /// taken a player who just joined on to the alliance.
    /// </summary>
    public void GoToAllianceClicked()
    {
        AllianceInfoMenuState openedFrom = currentState;
        Close();

        if (openedFrom == AllianceInfoMenuState.OpenedFromHallOfLegends)
        {
            Singleton<cHallOfLegends>.Instance.Close();
            Singleton<cAllianceEmbassy>.Instance.Open();
        }
        else if (Singleton<cSearchAlliances>.Instance.CurrentContext == cSearchAlliances.SearchMenuContext.OpenedFromMyAllianceInfo)
        {
            Singleton<cMyAlliance>.Instance.AllianceTabClicked();
        }
    }

    #endregion

    #region View

    private void ShowMenu()
    {
        menu = Instantiate(Resources.Load(MENU_PREFAB_NAME)) as GameObject;
        // Back runs the same close as the close button.
        Singleton<cViewStack>.Instance.PushView(menu, Close);
        menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        menu.transform.localScale = Vector3.one;
        menu.transform.localPosition = Vector3.zero;
        referenceFile = menu.GetComponent<rAllianceInfo>();

        // Inside the embassy the profile is the open menu, so closing the embassy closes it first.
        if (currentState == AllianceInfoMenuState.OpenedFromSearchAlliances)
        {
            Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.AllianceInfo);
        }

        SetLabels();
        SetButtons();
        AddMemberCells();
    }

    private void SetLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCES", referenceFile.title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_LEADER", referenceFile.allianceLeader);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_MEMBER", referenceFile.allianceMember);
        Singleton<cLocale>.Instance.SetLabelString("KEY_WARS_WON", referenceFile.warsWon);
        Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR_POINTS", referenceFile.honorPoints);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RANK", referenceFile.rankHeader);
        Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBER", referenceFile.memberHeader);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", referenceFile.levelHeader);
        Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR_POINTS", referenceFile.honorPtsHeader);
        Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN", referenceFile.joinLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_ALLIANCE", referenceFile.goToAllianceLabel);

        referenceFile.allianceName.text = allianceData.AllianceName;
        referenceFile.allianceDescription.text = allianceData.AllianceDesc;
        referenceFile.leaderName.text = allianceData.LeaderName;
        referenceFile.memberCount.text = allianceData.MemberCount.ToString();
        referenceFile.warsWonCount.text = allianceData.WarsWon.ToString();
        referenceFile.honorPointsCount.text = allianceData.AllianceHonorPointsString;
    }

    /// <summary>
    /// The player's own alliance offers the way to it; any other alliance offers joining, unless it
    /// is closed to new members.
    /// </summary>
    private void SetButtons()
    {
        bool isOwnAlliance = allianceData.AllianceID.Equals(Singleton<cData>.Instance.PlayerData.GuildId);
        NGUITools.SetActive(referenceFile.goToAllianceButton, isOwnAlliance);
        NGUITools.SetActive(referenceFile.joinButton, !isOwnAlliance && allianceData.AllianceStatus != STATUS_CLOSED);
    }

    /// <summary>
    /// One row per member in the order mAllianceInfoData keeps them: leader, officers, then
    /// everyone else. The player's own row is marked, as in My Alliance.
    /// </summary>
    private void AddMemberCells()
    {
        Object cellPrefab = Resources.Load(MEMBER_CELL_PREFAB_NAME);
        foreach (mMemberData memberData in allianceData.MembersList)
        {
            GameObject cell = Instantiate(cellPrefab) as GameObject;
            cell.transform.parent = referenceFile.grid.transform;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;

            rMemberscell cellRefFile = cell.GetComponent<rMemberscell>();
            cellRefFile.memberRank.text = memberData.RankTitle;
            cellRefFile.memberName.text = memberData.PlayerName;
            cellRefFile.memberLevel.text = memberData.Level.ToString();
            cellRefFile.memberHonorPoints.text = memberData.WarPoints.ToString();
            NGUITools.SetActive(cellRefFile.greenCircle, memberData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName));
        }

        // The grid lays the rows out on its next update, and the list starts at the top.
        referenceFile.grid.repositionNow = true;
        referenceFile.scrollView.ResetPosition();
    }

    #endregion

    public AllianceInfoMenuState CurrentState
    {
        get { return currentState; }
    }
}
