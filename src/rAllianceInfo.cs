/*
 * Holds inspector-assigned references to the alliance info panel's labels, its join and
 * go-to-alliance buttons, and its scroll view and grid, for controller code to fill in.
 */
using UnityEngine;

public class rAllianceInfo : MonoBehaviour 
{
	
	public UILabel title;
	public UILabel allianceName;
	public UILabel allianceDescription;
	public UILabel rankHeader;
	public UILabel memberHeader;
	public UILabel levelHeader;
	public UILabel honorPtsHeader;
	public UILabel allianceLeader;
	public UILabel allianceMember;
	public UILabel warsWon;
	public UILabel honorPoints;
	public UILabel leaderName;
	public UILabel memberCount;
	public UILabel warsWonCount;
	public UILabel honorPointsCount;
	public GameObject joinButton;
	public UILabel joinLabel;
	public GameObject goToAllianceButton;
    public UILabel goToAllianceLabel;
	public UIScrollView scrollView;
	public UIGrid grid;
}
