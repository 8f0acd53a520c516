/*
 * Holds the widgets of one alliance row, filled in by cSearchAllianceView, plus the alliance id
 * that the info button reports.
 */
using UnityEngine;

public class rMemberCellSearchAlliances : MonoBehaviour {
	
	public UILabel Rank;
	public UILabel allianceName ;
	public UILabel memberCount ;
	public UILabel leaderName;
	public UILabel status;
	public UILabel infoBtnLbl;
	public GameObject infoBtn;
	public string allianceId;
	public GameObject greenCircle;
	
	public rMemberCellSearchAlliances () {
		
	}
}
