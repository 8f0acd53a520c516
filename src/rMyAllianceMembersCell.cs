/*
 * References to one member row's widgets. AddMemberCells fills them in, and eMyAllianceMembersCell
 * reads them back.
 */
using UnityEngine;

public class rMyAllianceMembersCell : MonoBehaviour
{
    public UILabel memberRank;
    public UILabel memberName;
    public UILabel memberLevel;
    public UILabel memberHonorPoints;

    public UIButton supplyBtn;
    public UILabel supplyBtnLbl;

    public UIButton infoBtn;
    public UILabel infoBtnLbl;

    public GameObject greenCircle;

    /// <summary>
    /// Position of the row in the member list it was built from.
    /// </summary>
    private int memberCellIndex;

    public int MemberCellIndex
    {
        get { return memberCellIndex; }
        set { memberCellIndex = value; }
    }
}
