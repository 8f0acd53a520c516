/*
 * On a member cell's select click, passes the cell's button transform and shown member name to
 * cLeaveAlliance.
 */
using UnityEngine;

public class eMemberCellLeaveAlliance : MonoBehaviour {

    public void SelectedClicked() {
        rMemberCellLeaveAlliance memberCell = GetComponent<rMemberCellLeaveAlliance>();
        Singleton<cLeaveAlliance>.Instance.MemberSelected(memberCell.selectedButton.transform,memberCell.memberName.text);
    }

}
