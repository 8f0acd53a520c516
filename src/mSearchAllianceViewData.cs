/*
 * Holds the state of one open search screen: lazily loaded prefabs, the instantiated menu and its
 * rSearchAlliance component, and the current and last page numbers. Each getter loads or creates
 * its object on first read, so reading ReferenceFile instantiates the menu, which in turn loads
 * the SearchAlliances prefab. A new instance starts on page 0 with a last page of 0.
 */
using System;
using System.Collections.Generic;

public class mSearchAllianceViewData : UnityEngine.MonoBehaviour {
		
	UnityEngine.Object menuPrefab;
	UnityEngine.Object memberCell;
	UnityEngine.GameObject clonedMenu;
	rSearchAlliance referenceFile;
	
	List<mAllianceInfoData> allianceList;
	List<mAllianceInfoData> searchResultsList;
	
	int currentPageNumber;
	int lastPage;
		
	
	public mSearchAllianceViewData() {
		
		menuPrefab = null;
		memberCell = null;
		clonedMenu = null;
		referenceFile = null;
		allianceList = null;
		searchResultsList = null;
		currentPageNumber = 0;
		lastPage = 0;
		
	}
	
	UnityEngine.Object MenuPrefab{
		
		set{ menuPrefab = value; }
		get {
			
			if(menuPrefab == null) {
				// Loaded from a Resources folder by name and kept for later reads.
				menuPrefab = UnityEngine.Resources.Load("SearchAlliances");
			}
			return menuPrefab;
			
		}
		
	}
		
	public UnityEngine.Object MemberCell{
		
		set{ memberCell = value; }
		get {
			
			if(memberCell == null) {
				memberCell = UnityEngine.Resources.Load("MemberCellSearchAlliance");
			}
			return memberCell;
			
		}
		
	}
	
	public UnityEngine.GameObject ClonedMenu {
		
		set{ clonedMenu = value; }
		get {
			
			if(clonedMenu == null) {
				clonedMenu = UnityEngine.Object.Instantiate(MenuPrefab) as UnityEngine.GameObject;
			}
			return clonedMenu;
			
		}
		
	}
	
	public rSearchAlliance ReferenceFile {
		
		set{ referenceFile = value; }
		get {
			
			if(referenceFile == null) {
				// Cached after the first lookup on the cloned menu.
				referenceFile = ClonedMenu.GetComponent<rSearchAlliance>();
			}
			return referenceFile;
			
		}
		
	}
	
	public int CurrentPageNumber {
		set{ currentPageNumber = value; }
		get{ return currentPageNumber; }	
	}
	
	public int LastPage {
		set{ lastPage = value; }
		get{ return lastPage; }	
	}
	
	string GetStringForKey(string key, Dictionary<string, System.Object> dict) {
		
		if(dict.ContainsKey(key)) { return GenericHelper.GetString(key, dict); }
		
		return null;
	}

	int GetIntForKey(string key, Dictionary<string, System.Object> dict) {
		
		if(dict.ContainsKey(key)) { return GenericHelper.GetInt(key, dict); }
		
		return -1;
	}
	
}
