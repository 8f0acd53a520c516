/*
 * Drives the ignored-players screen. Open instantiates the prefab under the HUD camera and
 * registers Close with cViewStack. Init then sets the labels and expires finished ignores, and
 * PopulateList builds one cell per entry of a copy of the game data's ignored players. Cell taps
 * toggle names in selectedCellDictionary, and the unignore button is enabled only while it holds
 * at least one name; UnignoreUser removes those names, saves, and rebuilds the list.
 */
using System.Collections.Generic;
using DebugUtility;
using fastJSON;
using UnityEngine;

public class cIgnoredUserList : Singleton<cIgnoredUserList>
{
    /// <summary>
    /// Set by Open and cleared by Close; most other methods dereference it, so they work only while
    /// the screen is open.
    /// </summary>
    private rIgnoredUserList ignoredUserRef;
    /// <summary>
    /// Cell prefab, loaded once by CachedIgnoredUserCellObject and reused for every row.
    /// </summary>
    private Object ignoredUserCell;
    /// <summary>
    /// Selected player names mapped to their cells; recreated by Init and emptied by UnignoreUser.
    /// </summary>
    private Dictionary<string, rIgnoredName> selectedCellDictionary;

    protected cIgnoredUserList() {}

    public void Open()
    {
    	GameObject ignoredUserListGo = Object.Instantiate(Resources.Load("IgnoredUserList")) as GameObject;
    	Singleton<cViewStack>.Instance.PushView(ignoredUserListGo, Close);

    	ignoredUserListGo.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
    	ignoredUserListGo.transform.localPosition = Vector3.zero;
    	ignoredUserListGo.transform.localScale = Vector3.one;

    	ignoredUserRef = ignoredUserListGo.GetComponent<rIgnoredUserList>();

    	this.UnignoreButtonEnabled(false);

    	this.Init();
    	this.PopulateList();
    }

    public void UnignoreButtonEnabled(bool enable)			//Shows Yellow button if user selects users to unignore
    {
    	UIButton yellowUnginoreButton = ignoredUserRef.ignoreBtn.GetComponent<UIButton>();
    	UIButton yellowUnignoreLabel = ignoredUserRef.ignoreBtnLbl.GetComponent<UIButton>();

    	yellowUnginoreButton.isEnabled = enable;
    }

    public void Init()
    {
    	Singleton<cLocale>.Instance.SetLabelString("KEY_IGNORED_PLAYERS", ignoredUserRef.headerLbl);
    	Singleton<cLocale>.Instance.SetLabelString("KEY_UNIGNORE", ignoredUserRef.ignoreBtnLbl);

    	this.CheckAndUnignoreUsersIfTimeComplete();
    	selectedCellDictionary = new Dictionary<string, rIgnoredName>();
    }

    public void ClearList()
    {
		var ignoredUserCellList = ignoredUserRef.ignoredUserGrid.GetComponent<UIGrid>().GetChildList();

		foreach(Transform ignoredUserCell in ignoredUserCellList)
		{
			bool removed = ignoredUserRef.ignoredUserGrid.RemoveChild(ignoredUserCell);

			// Each cell is detached from the grid before it is destroyed, and the grid is
			// repositioned once after the loop.
			Destroy(ignoredUserCell.gameObject);
		}
		ignoredUserRef.ignoredUserGrid.repositionNow = true;
    }

    public void PopulateList()
    {
    	this.CheckAndUnignoreUsersIfTimeComplete();
    	// Each key is a player name; cellNumber records the cell's zero-based position in this
    	// enumeration.
    	Dictionary<string, object> ignoredPlayersDictCopy = Singleton<cData>.Instance.GameData.GetIgnoredPlayersCopy();

    	int nameCounter = 0;

    	foreach(KeyValuePair<string, object> pair in ignoredPlayersDictCopy)
    	{
    		GameObject ignoredUserCell = Object.Instantiate(CachedIgnoredUserCellObject()) as GameObject;

    		string playerTimeLeft = pair.Value.ToString();
    		string playerName = pair.Key;

    		rIgnoredName refItem = ignoredUserCell.GetComponent<rIgnoredName>();
    		refItem.nameLbl.text = playerName;
    		refItem.cellNumber = nameCounter;

    		ignoredUserCell.transform.parent = ignoredUserRef.ignoredUserGrid.transform;
			ignoredUserCell.transform.localScale = new Vector3(1f, 1f, 1f);
			ignoredUserCell.transform.localPosition = new Vector3(0f, 0f, 0f);

			nameCounter++;
    	}
    	// Reposition and scroll reset run once after every cell is added, and the button is
    	// disabled again for the fresh list.
    	ignoredUserRef.ignoredUserGrid.repositionNow = true;
		ignoredUserRef.ignoredUserList.ResetPosition();

		this.UnignoreButtonEnabled(false);
    }

    private void CheckAndUnignoreUsersIfTimeComplete()
    {
    	Singleton<cData>.Instance.GameData.RunAnUnignorePass();
    }


    public Object CachedIgnoredUserCellObject()
    {
		// Resources.Load runs only on the first call, or again if the stored object has become
		// null.
		if(ignoredUserCell == null)
		{
			ignoredUserCell = Resources.Load("IgnoredUserName");
		}
		return ignoredUserCell;
    }

    public void HighlightCells(rIgnoredName selectedCell, string selectedName)
    {
    	// Toggle: a name already selected is removed and its check mark hidden; otherwise it is
    	// added and the check mark shown. Tapping the same name twice leaves the dictionary as it
    	// was.
    	if(GenericHelper.GetValue<string, rIgnoredName>(selectedCellDictionary, selectedName))
    	{
    		selectedCellDictionary.Remove(selectedName);
    		NGUITools.SetActive(selectedCell.checkMark.gameObject, false);
    	}
    	else
    	{
    		selectedCellDictionary.Add(selectedName, selectedCell);
    		NGUITools.SetActive(selectedCell.checkMark.gameObject, true);
    	}

    }
    public void SelectIgnoredUser(rIgnoredName refItem)
    {
    	UILabel labelNameLabel = refItem.nameLbl.GetComponent<UILabel>();

    	string selectedIgnoredUserName = labelNameLabel.text;

    	// An empty label is ignored, so a blank cell never changes the selection.
    	if(selectedIgnoredUserName.Length > 0)
    	{
    		this.HighlightCells(refItem, selectedIgnoredUserName);

    		if(selectedCellDictionary.Count >= 1)
    		{
    			this.UnignoreButtonEnabled(true);
    		}
    		else
    		{
    			this.UnignoreButtonEnabled(false);
    		}
    	}
    }

    public void UnignoreUser()
    {
    	if(selectedCellDictionary.Count >= 1)
    	{
    		// The dictionary is only read inside this loop, so indexing its key list by i visits
    		// each selected name once.
    		for(int i = 0; i < selectedCellDictionary.Count; i++)
    		{
    			string pName = new List<string>(selectedCellDictionary.Keys)[i];
    			Singleton<cData>.Instance.GameData.RemovePlayerFromIgnoredPlayersList(pName);
    		}

    		selectedCellDictionary.Clear();

    		this.UnignoreButtonEnabled(false);

    		Singleton<cData>.Instance.GameData.SaveIgnoredPlayersPrefs();
			this.ClearList();
			this.PopulateList();
    	}
    }

    public void Close()
    {
    	// Destroys the whole screen and drops the reference; Open must run again before methods
    	// that use ignoredUserRef.
    	Destroy(ignoredUserRef.gameObject);
    	ignoredUserRef = null;
    }
    
}
