/// <summary>
/// Forwards a row's info button click, with the row's stored alliance id, to
/// cSearchAlliances.AllianceInfoClicked.
/// </summary>
public class eMemberCellSearchAlliances : UnityEngine.MonoBehaviour {

	public eMemberCellSearchAlliances () {
	
	}
	
	public void InfoButtonClicked() {
		
		rMemberCellSearchAlliances referenceFile = GetComponent<rMemberCellSearchAlliances>();
		Singleton<cSearchAlliances>.Instance.AllianceInfoClicked(referenceFile.allianceId);
		
	}
}
