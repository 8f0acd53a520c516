/*
 * Runs the leave-alliance screens. One is a yes/no confirmation with no member list. The other is
 * a dialog listing the other members, where one can be appointed before leaving or the alliance
 * can be disbanded. Each action shows the loader and hands off to cLeaveAllianceServer. On
 * success, the server code calls LeftAlliance through its dialog's OK button, which closes this
 * screen and tells cMyAlliance.
 */
using System.Collections.Generic;
using UnityEngine;

public class cLeaveAlliance : Singleton<cLeaveAlliance> {

    private GameObject menu;
    private rLeaveAlliance referenceFile;
    private List<mMemberData> membersList;
    /// <summary>
    /// Name of the member to appoint, set by MemberSelected and cleared on Close. While it is null,
    /// AppointClicked does nothing.
    /// </summary>
    private string memberSelected;

	protected cLeaveAlliance(){}

    public void Open (List<mMemberData> allianceMembers)
    {
        membersList = allianceMembers;
        menu = Instantiate(Resources.Load("LeaveAlliance")) as GameObject;

        Singleton<cViewStack>.Instance.PushView(menu, Close);

        // The dialog is parented under the my-alliance menu and reset to its origin at unit scale.
        menu.transform.parent = Singleton<cMyAlliance>.Instance.MenuTransform;
        menu.transform.localScale = Vector3.one;
        menu.transform.localPosition = Vector2.zero;
        referenceFile = menu.GetComponent<rLeaveAlliance>();
        
        SetLabels();
        AddMemberCells();
    }

    /// <summary>
    /// Confirmation path with no member list. Only Yes does anything; No just lets the dialog
    /// close.
    /// </summary>
    public void OpenMemberLeave ()
    {   
        Singleton<cYesNoDialog>.Instance.Show(
            "KEY_LEAVE_ALLIANCE",
            "KEY_SURE_WANT_TO_LEAVE",
            "KEY_YES",
            "KEY_NO",
            YesMemberLeave,
            NoMemberLeave
        );
    }

    private void SetLabels ()
    {
        referenceFile.appointLbl.text = Singleton<cLocale>.Instance.GetString("KEY_APPOINT_AND_LEAVE");
        referenceFile.disbandLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DISBAND_ALLIANCE");

        referenceFile.dialogTitle.text = Singleton<cLocale>.Instance.GetString("KEY_ASSIGN_NEW_ALLIANCE_LEADER");

        referenceFile.memberTitle.text = Singleton<cLocale>.Instance.GetString("KEY_TITLE");
        referenceFile.memberName.text = Singleton<cLocale>.Instance.GetString("KEY_NAME");
        referenceFile.memberLevel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL");
        referenceFile.memberHonorPoints.text = Singleton<cLocale>.Instance.GetString("KEY_HONOR_POINTS");
    }

    private void YesMemberLeave ()
    {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cLeaveAllianceServer>.Instance.LeaveAlliance();
    }

    private void NoMemberLeave ()
    {
    }

    private void AddMemberCells()
    {
        Object prefab = Resources.Load("LeaveMenuMembersCell");

        foreach (mMemberData aMember in membersList)
        {
            // The player's own row is skipped by a case-insensitive name match, so only other
            // members can be chosen.
            if(aMember.PlayerName.ToLower().Equals(Singleton<cData>.Instance.PlayerData.PlayerName.ToLower()))
            {
                continue;
            }
            GameObject cell = Instantiate(prefab) as GameObject;
            cell.transform.parent = referenceFile.grid.transform;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;
            
            rMemberCellLeaveAlliance cellReferenceFile = cell.GetComponent<rMemberCellLeaveAlliance>();

            cellReferenceFile.memberName.text = aMember.PlayerName;
            cellReferenceFile.memberRank.text = aMember.RankTitle;
            cellReferenceFile.memberHonorPoints.text = aMember.WarPoints.ToString();
            cellReferenceFile.memberLevel.text = aMember.Level.ToString();
        }
        // Grid layout is deferred to the grid's next update.
        referenceFile.grid.repositionNow = true;
        // Subscribed on each fill. The handler pulls the list back when it is dragged below its
        // top.
        referenceFile.scrollView.onMomentumMove += SpringScrollViewBack;
    }

    /// <summary>
    /// Only a downward overshoot (y below 0) is corrected, by springing the panel to y 0 at
    /// strength 5; positions above 0 are left alone.
    /// </summary>
    private void SpringScrollViewBack()
    {
        Vector3 panelPos = referenceFile.scrollView.transform.localPosition;
        if(panelPos.y < 0) {
            panelPos.y = 0f;
            SpringPanel.Begin(referenceFile.scrollView.gameObject, panelPos, 5);
        }
    }

    /// <summary>
    /// A single shared tick mark is moved under the pressed button, so picking another member moves
    /// it instead of adding a second one.
    /// </summary>
    public void MemberSelected (Transform selectBtn, string name)
    {
        NGUITools.SetActive(referenceFile.tickMark.gameObject, true);
        referenceFile.tickMark.transform.parent = selectBtn;
        referenceFile.tickMark.transform.localPosition = Vector3.zero;
        memberSelected = name;
    }

    public void AppointClicked () 
    {
        if(memberSelected!=null) {
            Singleton<SNSLoader>.Instance.Show();   
            Singleton<cLeaveAllianceServer>.Instance.AppointAndLeaveAlliance(memberSelected);
        }
    }

    public void DisbandClicked ()
    {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cLeaveAllianceServer>.Instance.DisbandGuild();
    }

    /// <summary>
    /// Close here leaves the embassy state untouched, so it is set to MyAllianceInfo. A later
    /// cascade close then targets cMyAlliance instead of this dialog.
    /// </summary>
    public void LeftAlliance()
    {
        Singleton<SNSLoader>.Instance.Hide();
        Close();
        Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.MyAllianceInfo);
        Singleton<cMyAlliance>.Instance.LeftAlliance();
    }

    /// <summary>
    /// Also reached from the view stack's back action and from the close button.
    /// </summary>
    public void Close ()
    {
        referenceFile = null;
        membersList = null;
        memberSelected = null;
        Object.Destroy(menu);
        menu = null;
    }
}
