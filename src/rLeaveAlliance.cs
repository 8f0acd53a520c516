/*
 * Holds the leave dialog's labels, buttons, member grid and scroll view, plus the single tick mark
 * that MemberSelected moves onto the picked row.
 */
using UnityEngine;

public class rLeaveAlliance : MonoBehaviour {

    public UILabel dialogTitle;
    public GameObject appointBtn;
    public UILabel appointLbl;
    public GameObject disbandBtn;
    public UILabel disbandLbl;

    public UIScrollView scrollView;
    public UIGrid grid;

    public UILabel memberTitle;
    public UILabel memberName;
    public UILabel memberLevel;
    public UILabel memberHonorPoints;

    public Transform tickMark;

    public rLeaveAlliance ()
	{
	}

}
