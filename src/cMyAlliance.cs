/*
 * Drives the alliance info screen. Open shows the loader, creates a new mAllianceInfoData holding
 * only the ID, and asks cMyAllianceServer for details. GetAllianceInfoComplete then stores the
 * player's guild status, fills the data, opens cMyAllianceView with it and hides the loader.
 * allianceData is shared by most members and is null before Open and after Close, so the
 * properties, MemberInfoClicked, MessageAllClicked, ReloadMenu and the Update methods only work
 * between those calls. The other click handlers pass UI events on to other singletons.
 */
using UnityEngine; using DebugUtility; using System; using System.Reflection; using System.IO;
using System.Collections.Generic;

public class cMyAlliance : Singleton<cMyAlliance> {

    private mAllianceInfoData allianceData;
    
    protected cMyAlliance() {}
	
	/// <summary>
	/// Open alliance info. 
	/// called whenever a new menu is initialized by provideView.
	/// </summary>
	/// <param name="allianceID">Alliance ID.</param>
    public void Open(string allianceID) {
        Singleton<SNSLoader>.Instance.Show();
        allianceData = new mAllianceInfoData();
        allianceData.AllianceID = allianceID;
        // The view is not opened here; it opens when the response reaches GetAllianceInfoComplete.
        Singleton<cMyAllianceServer>.Instance.GetAllianceInfo(allianceID);
    }
	
	/// <summary>
	/// Close this instance. 
	/// called whenever the menu is being removed.
	/// </summary>
    public void Close() {
        Singleton<cMyAllianceView>.Instance.Close();
        // Cleared after the view is closed; from here the data-backed properties throw until Open
        // runs again.
        allianceData = null;
        GenericHelper.FreeMemory();
		
		Singleton<cAllianceEmbassy>.Instance.MyAllianceInfoClosed();
    }

    #region ServerCallbacks

    // MyAllianceServer calls this.
    public void GetAllianceInfoComplete(Dictionary<string,object> resDict){
        // Details are read with GenericHelper directly, while the members entry goes through
        // GetDictionaryForKey, which gives null if the key is absent.
        Dictionary<string,object> allianceDetails = GenericHelper.GetDictionary("i486", resDict);
        // GetStringForKey yields null when the status key is missing, and that null is stored as
        // the player's GuildStatus.
        Singleton<cData>.Instance.PlayerData.GuildStatus = GetStringForKey("i3295", allianceDetails);
        allianceData.SetAllianceDetails(allianceDetails);
        allianceData.SetMembersList(GetDictionaryForKey("i487", resDict));
        Singleton<cMyAllianceView>.Instance.Open(allianceData);
        Singleton<SNSLoader>.Instance.Hide();
    }

    #endregion

    #region Callbacks
    public void SupplyClicked(string playerName) {

        if (playerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
            return;
        }

        // For example a limit of 5 with 5 already sent gives 0, which shows the no-supplies dialog
        // instead of sending.
        int limitLeft = Singleton<cMyAlliance>.Instance.GetSupplyLimit() - Singleton<cData>.Instance.PlayerData.SendSupplyCount;
        if (limitLeft > 0) {

            if (playerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
                return;
            }

            Singleton<SNSLoader>.Instance.Show();
            // The loader stays up until SendSupplyComplete hides it and refreshes the
            // remaining-supplies label.
            Singleton<cMyAllianceServer>.Instance.SendSuppliesToPlayer(playerName);
        } else {
            this.ShowDialog("KEY_ERROR","KEY_NO_MORE_SUPPLIES_LEFT");
        }
    }

    public void SendSupplyComplete() {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cMyAllianceView>.Instance.UpdateSuppliesLeftLabel();
    }


    public void HelpClicked() {
        // activate help dialog.
        Singleton<cMyAllianceView>.Instance.DisableCloseButton();
        Singleton<cHelpGuideAlliance>.Instance.Open();
    }

    public void HelpClosed() {
        Singleton<cMyAllianceView>.Instance.EnableCloseButton();
    }

    public void MemberInfoClicked(string playerName,int index) {
        // index selects the entry in the cached members list, so it has to follow the order the
        // view was built from.
        Singleton<cMyAllianceMemberInfoDialog>.Instance.Open(allianceData.MembersList[index],Singleton<cMyAllianceView>.Instance.Menu);
    }
	
	public void MessageAllClicked() {
		Singleton<cAllianceMessageDialog>.Instance.Open(AllianceMessageDialogContext.MessageAllMembers,allianceData.AllianceName,null);
	}
	
	public void ManageClicked() {
		// Rank 1, the leader per GetSupplyLimit, edits the alliance; any other rank gets the leave
		// flow.
		if (Singleton<cData>.Instance.PlayerData.GuildRank == 1) {
			// The menu stays disabled until EnableMenu is called.
			DisableMenu();
			Singleton<cCreateAlliance>.Instance.Open(Singleton<cAllianceEmbassy>.Instance.Menu.transform,cCreateAlliance.CreateMenuContext.Edit);
		} else {
			Singleton<cLeaveAlliance>.Instance.OpenMemberLeave();
		}
	}

    public void AllianceTabClicked() {
        Singleton<cSearchAlliances>.Instance.Close();
        SearchAllianceClosed();
    }

    public void SearchAllianceClosed() {
        Singleton<cMyAllianceView>.Instance.EnableAllianceTab();
    }

    public void SearchTabClicked() {
        Singleton<cMyAllianceView>.Instance.EnableSearchTab();
        Singleton<cSearchAlliances>.Instance.Open(cSearchAlliances.SearchMenuContext.OpenedFromMyAllianceInfo);
    }

    // this is specifically use to update and reload after initial edit from My Alliance.
    public void ReloadMenu() {
        // Only the view is closed, not Close(), so allianceData survives to supply the ID and the
        // embassy is not told the screen closed.
        Singleton<cMyAllianceView>.Instance.Close();
        Open(allianceData.AllianceID);
    }

    public void LeftAlliance() {
        Close();
    }

    public void UpdateAllianceName(string newName) {
        // Changes only the cached copy and the label; no server call is made here.
        allianceData.AllianceName = newName;
        Singleton<cMyAllianceView>.Instance.UpdateAllianceNameLabel(newName);
    }

    public void UpdateAllianceDescription(string newDescription) {
        allianceData.AllianceDesc = newDescription;
    }
		
	private void DisableMenu() {
		Singleton<cMyAllianceView>.Instance.DisableMenu();
	}
	
	public void EnableMenu() {
		Singleton<cMyAllianceView>.Instance.EnableMenu();
	}
	
	
	// property to access data
	public List<mMemberData> MembersList{
		get {
			return allianceData.MembersList;
		}
	}
	
	public string AllianceDescription {
		get {
			return allianceData.AllianceDesc;
		}
	}
	
	public string AllianceName {
		get {
			return allianceData.AllianceName;
		}
	}
	
	public Transform MenuTransform {
		get {
			return Singleton<cMyAllianceView>.Instance.Menu;
		}
	}

    /// <summary>
    /// Rank 1 reads the limit from settings entry 0 and rank 2 from entry 1. Rank 3 takes the first
    /// entry whose i484 is 3 and whose i494 threshold the war points meet, so with thresholds
    /// listed 1000, 500, 0 and 600 points the 500 entry applies; listed ascending, the 0 entry
    /// would win. Other ranks or no match give 0.
    /// </summary>
    public int GetSupplyLimit() {

        int rank = Singleton<cData>.Instance.PlayerData.GuildRank;
        int warPoints = Singleton<cData>.Instance.PlayerData.GuildWarPoints;
        // A result of 0 makes SupplyClicked show the no-supplies dialog whenever the sent count is
        // zero or more.
        int numberLimit = 0;

        switch(rank) {
            case 1:
                // Alliance Leader
                Dictionary<string,object> ALRank = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[0] as Dictionary<string,object>;
                if (ALRank != null) numberLimit = GenericHelper.GetInt("i538", ALRank);
                break;
            case 2:
                // Vice leader
                Dictionary<string,object> VPRank = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[1] as Dictionary<string,object>;
                if (VPRank != null) numberLimit = GenericHelper.GetInt("i538", VPRank);
                break;
            case 3:
                // Normal Members
                List<object> settingsArray = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray;
                for (int i = 0; i < settingsArray.Count; ++i) {
                    Dictionary<string,object> rankDict = settingsArray[i] as Dictionary<string,object>;

                    int rankID = GenericHelper.GetInt("i484",rankDict);

                    if (rankID != 3) {
                        continue;
                    }

                    int warPointsForRank = GenericHelper.GetInt("i494",rankDict);
                    if (warPoints >= warPointsForRank) {
                        numberLimit = GenericHelper.GetInt("i538",rankDict);
                        break;
                    }
                }

                break;
        }

        return numberLimit;
    }

    #endregion

    #region Utility
    private void ShowDialog(string title,string text) {
        Singleton<cCommonDialog>.Instance.Show(title,text,cCommonDialog.dialogButtonType.Ok,null);
    }

    private int GetIntForKey(string key, Dictionary<string,object> dict) {
        // Missing keys give -1 here, and null in the two helpers below.
        if (dict.ContainsKey(key)) 
            return GenericHelper.GetInt(key, dict);
        else
            return -1;
    }

    private string GetStringForKey(string key, Dictionary<string,object> dict) {
        if (dict.ContainsKey(key))
            return GenericHelper.GetString(key, dict);
        else
            return null;
    }

    private Dictionary<string,object> GetDictionaryForKey(string key, Dictionary<string,object> dict) {
        if (dict.ContainsKey(key))
            return GenericHelper.GetDictionary(key, dict);
        else
            return null;
    }
    #endregion
}
