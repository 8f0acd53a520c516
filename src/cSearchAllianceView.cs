/*
 * Presents the alliance search screen for the cSearchAlliances controller. Open creates a fresh
 * mSearchAllianceViewData, whose lazily created menu instance is pushed on the view stack and
 * parented under the alliance embassy menu. All widget access goes through ReferenceFile, and the
 * current and last page numbers live in the view data, so the controller reads and writes them
 * through this class. Lists are shown either as a paged browse list, with rank numbers offset by
 * page, or as unpaged search results with a cancel button. Close destroys the menu and drops the
 * view data, so every member needs Open to have run first.
 */
using System;
using System.Collections.Generic;
using StateMachine;
using UnityEngine;

public class cSearchAllianceView : Singleton<cSearchAllianceView> {
	
	/// <summary>
	/// Replaced on each Open and set to null by Close; every property below reads through it.
	/// </summary>
	mSearchAllianceViewData viewData;
	
	protected cSearchAllianceView(){
	
	}
	
	public void Open() {
		viewData = new mSearchAllianceViewData();
		// Reading Menu here instantiates the prefab. The registered callback calls
		// cSearchAlliances.Close, which closes this view and also restores the previous embassy
		// menu.
		Singleton<cViewStack>.Instance.PushView(Menu, () => {	Singleton<cSearchAlliances>.Instance.Close();	});
		Menu.transform.parent = Singleton<cAllianceEmbassy>.Instance.Menu.transform;
		Menu.transform.localPosition = Vector3.zero;
		Menu.transform.localScale = Vector3.one;
		
		SetLabels();		
		HideSearchNotFoundLabel();
		HideCancelButton();
	}
	
	void SetLabels() {
		ReferenceFile.rankLabel.text = GetLocalizedString("KEY_RANK");	
		ReferenceFile.allianceNameLabel.text = GetLocalizedString("KEY_ALLIANCE_NAME");
		ReferenceFile.memberCountLabel.text = GetLocalizedString("KEY_MEMBER_COUNT");	
		ReferenceFile.leaderNameLabel.text = GetLocalizedString("KEY_LEADER");		
		ReferenceFile.actionLabel.text = GetLocalizedString("KEY_ACTION");
		ReferenceFile.pageLabel.text = GetLocalizedString("KEY_PAGE") + ":";
		ReferenceFile.searchBtnLabel.text = GetLocalizedString("KEY_SEARCH");
		ReferenceFile.cancelSearchBtnLabel.text = GetLocalizedString("KEY_CANCEL");
		// The input limit comes from the same game setting that the controller passes as the
		// maximum to the character counter.
		ReferenceFile.searchField.characterLimit = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameLength;
	}
	
	/// <summary>
	/// Shows text such as 3/20 and colours it red while the count is below the minimum. For
	/// example, with a minimum of 4, counts 0 to 3 are red and 4 upward are white.
	/// </summary>
	public void UpdateSearchCharCount(int currentChars, int maxCharsAllowed, int minCharsAllowed) {
		ShowSearchCharCount();
		ReferenceFile.searchNameCharCount.text = currentChars.ToString() + "/"  + maxCharsAllowed.ToString();
		if(currentChars < minCharsAllowed) {
			ReferenceFile.searchNameCharCount.color = Color.red;
		}
		else {
			ReferenceFile.searchNameCharCount.color = Color.white;
		}
	}
	
	void HideSearchCharCount() {
		NGUITools.SetActive(ReferenceFile.searchNameCharCount.gameObject, false);
	}
	
	void ShowSearchCharCount() {
		
		// Activation is skipped when the label is already visible.
		if(ReferenceFile.searchNameCharCount.isVisible) {
			return;
		}
		NGUITools.SetActive(ReferenceFile.searchNameCharCount.gameObject, true);
		
	}
	
	string GetLocalizedString(string key) {
		return Singleton<cLocale>.Instance.GetString(key);
	}
	
	
	public void ShowAllianceList(List<mAllianceInfoData> allianceList) {
		
		HideSearchNotFoundLabel();
		ShowPaginationButtons();
		HideCancelButton();
		AddAlliancesToGrid(allianceList);
		SetPaginationLabels(CurrentPage, LastPage);
		
	}
	
	public void ShowSearchResults(List<mAllianceInfoData> searchResults) {
		
		HideSearchNotFoundLabel();	
		ClearSearchField();
		HidePaginationButtons();
		AddAlliancesToGrid(searchResults);
		SetPaginationLabels(0, 0);
		ShowCancelButton();
		
	}
	
	void AddAlliancesToGrid(List<mAllianceInfoData> allianceList) {
		RemoveOldCells();
		
		// Sorts in place by honor points, highest first, by negating the comparison; this also
		// reorders the list the caller passed in.
		allianceList.Sort((obj1, obj2) => {
			return -1 * obj1.AllianceHonorPoints.CompareTo(obj2.AllianceHonorPoints);
		});
		
		// Ranks continue across pages. With a page size of 10, page 0 starts at 1 and page 2
		// starts at 21.
		int rankNumber = 1 + Singleton<cData>.Instance.GameData.AllianceSettings.AlliancePageSize * CurrentPage;
		foreach(mAllianceInfoData data in allianceList) {
			// Each row is a new instance of the MemberCell prefab, parented to the grid at unit
			// scale.
			GameObject memberCell = (GameObject)GameObject.Instantiate(MemberCell);			
			memberCell.transform.parent = Grid.transform;
			memberCell.transform.localScale = Vector3.one;
			memberCell.transform.localPosition = Vector3.zero;
			
			rMemberCellSearchAlliances mcr = memberCell.GetComponent<rMemberCellSearchAlliances>();
			mcr.allianceName.text = data.AllianceName;		
			mcr.leaderName.text = data.LeaderName;
			mcr.memberCount.text = data.MemberCount.ToString();
			mcr.allianceId = data.AllianceID;	
			mcr.Rank.text = rankNumber.ToString();
			mcr.status.text = GetStatusAsString(data.AllianceStatus);
			mcr.infoBtnLbl.text = Singleton<cLocale>.Instance.GetString("KEY_ISO_INFO");
			rankNumber++;
			// The player's own alliance is highlighted in orange and marked with the green circle.
			// Cells are recreated on every call, so the colours do not carry over to other rows.
			if(data.AllianceID.Equals(Singleton<cData>.Instance.PlayerData.GuildId)) {
				Color highlightTextColor = new Color(1.0f, 0.5f, 0);
				mcr.allianceName.color = highlightTextColor;
				mcr.Rank.color = highlightTextColor;
				mcr.memberCount.color = highlightTextColor;
				mcr.leaderName.color = highlightTextColor;
				mcr.greenCircle.SetActive(true);
			}
			
		}
		
		// Asks the grid to lay out the new cells and returns the scroll view to its start.
		Grid.repositionNow = true;
		ReferenceFile.scrollView.ResetPosition();
		
	}
	
	public void RemoveOldCells() {
		
		// A null child list means there is nothing to remove.
		List<Transform>	childList = ReferenceFile.grid.GetChildList();
		if(childList == null) {
			return;
		}
		foreach(UnityEngine.Transform child in childList) {
			NGUITools.Destroy(child.gameObject);
		}
		
	}
	
	public void SetPaginationLabels(int currentPage, int lastPage) {
		
		// Pages are zero-based internally and shown one-based. Current page 0 with last page 4
		// shows 1/5; search results pass 0 and 0 and show 1/1.
		ReferenceFile.pageCountLabel.text = (currentPage + 1).ToString() + "/" + (lastPage + 1).ToString();
		
	}
	
	public void ShowSearchNotFoundLabel(string searchString) {
		
		ShowCancelButton();
		// The searched text replaces the FMT_SEARCH_STRING placeholder in the localized message.
		Dictionary<string, string> replacements = new Dictionary<string, string>();
		replacements.Add("FMT_SEARCH_STRING", searchString);
		ReferenceFile.searchNotFoundLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SEARCH_NOT_FOUND", replacements);
		NGUITools.SetActive(ReferenceFile.searchNotFoundLabel.gameObject, true);
		
	}
	
	public void HideSearchNotFoundLabel() {
		
		NGUITools.SetActive(ReferenceFile.searchNotFoundLabel.gameObject, false);
		
	}
	
	void HidePaginationButtons() {
		SetBackwardPageBtnsVisible(false);
		SetForwardPageBtnsVisible(false);
	}
	
	void ShowPaginationButtons() {
		SetBackwardPageBtnsVisible(true);
		SetForwardPageBtnsVisible(true);
	}
	
	public void SetForwardPageBtnsVisible(bool areVisible) {
		// The forward buttons stay hidden on the last page, whatever value is passed.
		if(CurrentPage == LastPage) {
			areVisible = false;
		}
		NGUITools.SetActive(ReferenceFile.nextBtn, areVisible);
		NGUITools.SetActive(ReferenceFile.lastBtn, areVisible);
	}
	
	public void SetBackwardPageBtnsVisible(bool areVisible) {
		// The backward buttons stay hidden on page 0, whatever value is passed.
		if(CurrentPage == 0) {
			areVisible = false;
		}
		
		NGUITools.SetActive(ReferenceFile.firstBtn, areVisible);
		NGUITools.SetActive(ReferenceFile.prevBtn, areVisible);
	}
	
	public void ShowCancelButton() {
		NGUITools.SetActive(ReferenceFile.cancelSearchBtn.gameObject, true);
	}
	
	public void HideCancelButton() {
		NGUITools.SetActive(ReferenceFile.cancelSearchBtn.gameObject, false);
		// Hiding the cancel button also hides the character counter.
		HideSearchCharCount();
	}
	
	public void ShowCloseButton() {
		
		NGUITools.SetActive(ReferenceFile.closeBtn.gameObject, true);
		
	}
	
	public void ClearSearchField() {
		SearchString = string.Empty;
	}
	
	/// <summary>
	/// The first read instantiates the menu prefab through the view data.
	/// </summary>
	public UnityEngine.GameObject Menu {
		get {
			return viewData.ClonedMenu;
		}
	}
	
	public UnityEngine.Object MemberCell {
		get {
			return viewData.MemberCell;
		}
	}
	
	public UIGrid Grid {	
		get {
			return viewData.ReferenceFile.grid;
		}
	}
	
	public rSearchAlliance ReferenceFile {
		get {
			return viewData.ReferenceFile;
		}
	}
	
	public int CurrentPage {
		get {
			return viewData.CurrentPageNumber;
		}
		set {
			viewData.CurrentPageNumber = value;
		}
	}
	
	public int LastPage {
		get {
			return viewData.LastPage;
		}
		set {
			viewData.LastPage = value;
		}
	}
	
	public void Close() {
		// Destroys the cloned menu. Dropping the view data resets the page numbers for the next
		// Open.
		UnityEngine.Object.Destroy(viewData.ReferenceFile.gameObject);
		viewData = null;
	}
	
	/// <summary>
	/// Maps the server status codes "1", "2" and "3" to localized text; any other value returns
	/// null.
	/// </summary>
	string GetStatusAsString(string statusId) {
		switch(statusId) {
		case "1": return Singleton<cLocale>.Instance.GetString("KEY_OPEN");
		case "3": return Singleton<cLocale>.Instance.GetString("KEY_CLOSE");
		case "2": return Singleton<cLocale>.Instance.GetString("KEY_JOIN_BY_REQUEST");
		default: return null;
		}
	}
	
	/// <summary>
	/// Reads and writes the search input's value directly.
	/// </summary>
	public string SearchString {
		get {
			return viewData.ReferenceFile.searchField.value;
		}
		set {
			viewData.ReferenceFile.searchField.value = value;
		}
	}
	
}
