/*
 * Click handlers on a member row. They read the row's data from the sibling rMyAllianceMembersCell
 * and pass it to cMyAlliance.
 */
using UnityEngine;

public class eMyAllianceMembersCell : MonoBehaviour 
{
    // "Supply" [ISO]
    public void SupplyClicked()
    {
        // The recipient is taken from the name label's displayed text, which AddMemberCells set
        // from the member data.
        string playerName = this.GetComponent<rMyAllianceMembersCell>().memberName.text;
        Singleton<cMyAlliance>.Instance.SupplyClicked(playerName);
    }

    // "Member Info" [ISO]
    public void InfoClicked()
    {
        string playerName = this.GetComponent<rMyAllianceMembersCell>().memberName.text;
        int memberCellIndex = this.GetComponent<rMyAllianceMembersCell>().MemberCellIndex;
        Singleton<cMyAlliance>.Instance.MemberInfoClicked(playerName, memberCellIndex);
    }
}
