/*
 * Holds one member row's labels; the honor points label shows the member's war points.
 */
using UnityEngine;

public class rMemberCellLeaveAlliance : MonoBehaviour {

    public UILabel memberRank;
    public UILabel memberName;
    public UILabel memberLevel;
    public UILabel memberHonorPoints;
    public GameObject selectedButton;
    
	public rMemberCellLeaveAlliance ()
	{
	}
}
