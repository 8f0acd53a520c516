/*
 * Controls the alliance search flow. Open records where the screen was opened from, resets both
 * result lists, opens the view and requests the current page from cSearchAllianceServer. Replies
 * come back through GetAllianceListComplete and SearchAlliancesComplete, which parse each entry
 * dictionary into mAllianceInfoData and pass the lists to cSearchAllianceView for display. Page
 * numbers and the search text are kept in the view and reached through private properties, so the
 * view must be open before they are used. Close tears down the view and the data, then returns the
 * embassy to the menu recorded in the context.
 */
using System;
using System.Collections.Generic;
using StateMachine;

public class cSearchAlliances : Singleton<cSearchAlliances> {

	public enum SearchMenuContext {
		OpenedFromCreateOrJoinAlliance,
		OpenedFromMyAllianceInfo
	}
	
	public enum PagePosition {
		first,
		last 
	}
	
	/// <summary>
	/// Decides which menu Close returns to, and whether AllianceInfoWasClosed closes this screen.
	/// </summary>
	SearchMenuContext currentContext;
	
	/// <summary>
	/// allianceList holds the current browse page and searchResultsList the latest search; both are
	/// null after Close.
	/// </summary>
	List<mAllianceInfoData> allianceList;
	List<mAllianceInfoData> searchResultsList;
	
	protected cSearchAlliances(){
	
	}
	
	public void Open(SearchMenuContext context) {
		
		SetCurrentContext(context);
		Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.Search);
		allianceList = new List<mAllianceInfoData>();
		searchResultsList = new List<mAllianceInfoData>();
		Singleton<cSearchAllianceView>.Instance.Open();
		Singleton<cSearchAllianceView>.Instance.ShowCloseButton();
		
		// CurrentPage is read from the view data that the view just created, which starts at page
		// 0.
		GetAllianceList(CurrentPage);	
	}
	
	void GetAllianceList(int pageNumber) {
		// Shows the loading indicator, which GetAllianceListComplete hides. The search field is
		// emptied before every page request.
		Singleton<SNSLoader>.Instance.Show();	
		ClearSearchField();
		Singleton<cSearchAllianceServer>.Instance.GetAllianceList(pageNumber);
	}
	
	public void GetAllianceListComplete(Dictionary<string, System.Object> resDict) {
		
		Singleton<SNSLoader>.Instance.Hide();
		// The last page index arrives under i492; it becomes -1 when the key is absent.
		LastPage = GetIntForKey("i492", resDict);
		Dictionary<string, System.Object> guildsDict = GetDictForKey("i490", resDict);
		// An empty or missing guild dictionary leaves the previous list and grid unchanged.
		if(guildsDict != null && guildsDict.Count > 0) {
			allianceList.Clear();
			foreach(KeyValuePair<string, System.Object> kvp in guildsDict) {
				SetAllianceList(kvp.Value as Dictionary<string, System.Object>);
			}			
			Singleton<cSearchAllianceView>.Instance.ShowAllianceList(allianceList);
		}
		
	}
	
	public void SearchClicked() {
		
		// Empty input is ignored. Input shorter than the configured minimum shows an error dialog
		// and sends no request.
		if(SearchString.Length == 0) {
			return;
		}
		if(SearchString.Length < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameMinLength) {		
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_NAME_SHORT", cCommonDialog.dialogButtonType.Ok, null);
		}
		else {
			Singleton<SNSLoader>.Instance.Show();
			// The grid is emptied before the search request is sent.
			Singleton<cSearchAllianceView>.Instance.RemoveOldCells();
			Singleton<cSearchAllianceServer>.Instance.SearchAlliances(SearchString);
		}
	}
	
	public void SearchTyped(int currentChars) {
		
		Singleton<cSearchAllianceView>.Instance.UpdateSearchCharCount(currentChars, Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameLength, Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameMinLength);
		
	}
	
	public void SearchAlliancesComplete(Dictionary<string, System.Object> searchDict) {
		
		// A null or empty result shows the not-found label with the searched text and leaves
		// searchResultsList as it was.
		if(searchDict != null && searchDict.Count > 0) {
			searchResultsList.Clear();
			foreach(KeyValuePair<string, System.Object> kvp in searchDict) {
				SetSearchResultsList(kvp.Value as Dictionary<string, System.Object>);
			}		
			Singleton<cSearchAllianceView>.Instance.ShowSearchResults(searchResultsList);
		}else {
			Singleton<cSearchAllianceView>.Instance.ShowSearchNotFoundLabel(SearchString);
		}
		
	}
	
	public void AllianceInfoClicked(string allianceID) {
		Singleton<cAllianceInfo>.Instance.Open(allianceID, cAllianceInfo.AllianceInfoMenuState.OpenedFromSearchAlliances);
	}
	
	public void CancelSearchClicked(bool NoResultsFoundLabelVisible) {
		
		// The browse list is restored only while a search is showing, either as results or as the
		// not-found label; otherwise the click does nothing.
		if(searchResultsList.Count > 0 || NoResultsFoundLabelVisible) {
			
			Singleton<cSearchAllianceView>.Instance.HideSearchNotFoundLabel();
			searchResultsList.Clear();
			Singleton<cSearchAllianceView>.Instance.ClearSearchField();
			Singleton<cSearchAllianceView>.Instance.ShowAllianceList(allianceList);
			
		}
		
	}
	
	public void PageButtonClicked(int changePageBy) {
	
		// The buttons pass +1 or -1. For example, on page 3 with last page 3, +1 gives 4, which is
		// rejected, so only a page in range is stored and requested.
		int nextPageNumber = CurrentPage + changePageBy;
		if(nextPageNumber > LastPage || nextPageNumber < 0) {
			return;
		}
		CurrentPage = nextPageNumber;
		GetAllianceList(CurrentPage);
		
	}
	
	public void GoToPageClicked(PagePosition position) {
		
		// Returns early when already on the target page, so no repeat request is sent.
		if(position == PagePosition.first) {
			if(CurrentPage == 0) {
			return;
			}
			CurrentPage = 0;
		}
		else if(position == PagePosition.last) {
			if(CurrentPage == LastPage) {
				return;
			}
			CurrentPage = LastPage;
		}
		else {
			return;
		}
		GetAllianceList(CurrentPage);
	}
	
	
	public void Close() {
		
		Singleton<cSearchAllianceView>.Instance.Close();
		allianceList = null;
		searchResultsList = null;	
		// Saved alliance info is released only when the info screen was opened from this search.
		ReleaseAllianceInfoData();
		GenericHelper.FreeMemory();
		switch(currentContext) {
		case SearchMenuContext.OpenedFromCreateOrJoinAlliance: 
			Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.CreateOrJoin);
			Singleton<cCreateOrJoinAlliance>.Instance.ASubMenuWasClosed();
			break;
		case SearchMenuContext.OpenedFromMyAllianceInfo: 
			Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.MyAllianceInfo);
			Singleton<cMyAlliance>.Instance.SearchAllianceClosed();
			break;
		default: 
			return;
		}
		
	}
	
	public void AllianceInfoWasClosed() {
		
		// After viewing an alliance, a search opened from the create-or-join menu closes itself
		// once the player has a guild id.
		if(currentContext == SearchMenuContext.OpenedFromCreateOrJoinAlliance && Singleton<cData>.Instance.PlayerData.GuildId != null) {
			Close();
		}
		
	}
	
	void ReleaseAllianceInfoData() {
		
		if(Singleton<cAllianceInfo>.Instance.CurrentState == cAllianceInfo.AllianceInfoMenuState.OpenedFromSearchAlliances) {
			Singleton<cAllianceInfo>.Instance.ReleaseSavedAllianceData();
		}
		
	}
	
	/// <summary>
	/// Copies the fields of one server entry; a missing string key becomes null and a missing int
	/// key becomes -1.
	/// </summary>
	public void SetAllianceList(Dictionary<string, System.Object> guildsDict) {
		
		mAllianceInfoData allianceData = new mAllianceInfoData();
		
		allianceData.AllianceName = GetStringForKey("i452", guildsDict);
		allianceData.MemberCount = GetIntForKey("i456", guildsDict);
		allianceData.AllianceStatus = GetStringForKey("i3295", guildsDict);
		allianceData.LeaderName = GetStringForKey("i458", guildsDict);
		allianceData.AllianceID = GetStringForKey("i451", guildsDict);
		allianceData.AllianceHonorPoints = GetIntForKey("i3298", guildsDict);
		allianceData.AllianceStatus = GetStringForKey("i3295", guildsDict);
		
		allianceList.Add(allianceData);
	}
	
	/// <summary>
	/// Uses the same mapping as SetAllianceList but appends to the search results.
	/// </summary>
	public void SetSearchResultsList(Dictionary<string, System.Object> guildsDict) {
		
		mAllianceInfoData allianceData = new mAllianceInfoData();
		
		allianceData.AllianceName = GetStringForKey("i452", guildsDict);
		allianceData.MemberCount = GetIntForKey("i456", guildsDict);
		allianceData.AllianceStatus = GetStringForKey("i3295", guildsDict);
		allianceData.LeaderName = GetStringForKey("i458", guildsDict);
		allianceData.AllianceID = GetStringForKey("i451", guildsDict);
		allianceData.AllianceHonorPoints = GetIntForKey("i3298", guildsDict);
		
		searchResultsList.Add(allianceData);
	}
	
	void ClearSearchField() {
		Singleton<cSearchAllianceView>.Instance.ClearSearchField();
	}
	
	void SetCurrentContext(SearchMenuContext context) {
		currentContext = context;
	}
	
	
	#region Utility* ---------------

	/// <summary>
	/// Returns null instead of calling GenericHelper when the key is absent.
	/// </summary>
	string GetStringForKey(string key, Dictionary<string, System.Object> dict) {
		
		if(dict.ContainsKey(key)) { return GenericHelper.GetString(key, dict); }
		
		return null;
	}

	/// <summary>
	/// Returns -1 when the key is absent.
	/// </summary>
	int GetIntForKey(string key, Dictionary<string, System.Object> dict) {
		
		if(dict.ContainsKey(key)) { return GenericHelper.GetInt(key, dict); }
		
		return -1;
	}
	
	string SearchString {	
		get { return Singleton<cSearchAllianceView>.Instance.SearchString; }	
		set { Singleton<cSearchAllianceView>.Instance.SearchString = value; }
	}

	int CurrentPage {
		get { return Singleton<cSearchAllianceView>.Instance.CurrentPage; }	
		set { Singleton<cSearchAllianceView>.Instance.CurrentPage = value; }
	}
	
	int LastPage {
		get { return Singleton<cSearchAllianceView>.Instance.LastPage; }	
		set { Singleton<cSearchAllianceView>.Instance.LastPage = value; }
	}
	
	Dictionary<string, System.Object> GetDictForKey(string key, Dictionary<string, System.Object> dict) {
	
		return GenericHelper.GetDictionary(key, dict);
		
	}
	
	public SearchMenuContext CurrentContext{
		get{ return currentContext; }	
	}
	
	#endregion
	
}
