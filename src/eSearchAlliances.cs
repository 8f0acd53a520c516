/// <summary>
/// Receives UI events from the search screen and forwards each one to the cSearchAlliances
/// singleton. Typing passes the current input length, the next and previous buttons pass a step of
/// +1 or -1, the first and last buttons pass a page position, and cancel passes whether the
/// not-found label is visible. The two tab handlers do nothing. The rSearchAlliance component is
/// looked up on first use and cached.
/// </summary>
public class eSearchAlliances : UnityEngine.MonoBehaviour {

	public eSearchAlliances () {
	
	}
	
	public void SearchTyped() {
		
		Singleton<cSearchAlliances>.Instance.SearchTyped(ReferenceFile.searchField.value.Length);
		
	}
	
	public void SearchClicked() {
		
		Singleton<cSearchAlliances>.Instance.SearchClicked();
		
	}
	
	public void CloseClicked() {
		
		Singleton<cSearchAlliances>.Instance.Close();
		
	}
	
	public void NextClicked() {
		
		Singleton<cSearchAlliances>.Instance.PageButtonClicked(1);
		
	}
	
	public void LastClicked() {
		
		Singleton<cSearchAlliances>.Instance.GoToPageClicked(cSearchAlliances.PagePosition.last);
		
	}
	
	public void PrevClicked() {
		
		Singleton<cSearchAlliances>.Instance.PageButtonClicked(-1);
		
	}
	
	public void FirstClicked() {
		
		Singleton<cSearchAlliances>.Instance.GoToPageClicked(cSearchAlliances.PagePosition.first);
		
	}
	
	public void TabActivatedClicked() {
		
	}
	
	public void TabDeactivatedClicked() {
		
	}
	
	public void CancelSearchClicked() {
		
		Singleton<cSearchAlliances>.Instance.CancelSearchClicked(ReferenceFile.searchNotFoundLabel.isVisible);
		
	}
	
	rSearchAlliance referenceFile;
	rSearchAlliance ReferenceFile {
		
		get {
			
			if(referenceFile == null) {
				referenceFile = GetComponent<rSearchAlliance>();
			}
			return referenceFile;
			
		}
		
	}
	
}
