/*
 * Holds the state of one open leaderboard menu: the loaded cell prefabs and their measured
 * heights, the current tab and its counter, the menu's reference component, and the rows shown.
 * cHallOfLegends creates one on Open and drops it on Close. SetAllianceLBList and SetPlayerLbList
 * clear the shared LeaderBoardList and refill it from a server reply, reading each field by its
 * key. The view then sorts and renders that same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class mHallOfLegendsData
{
	private UnityEngine.Object allianceListCell;
	private UnityEngine.Object playersListCell;
	/// <summary>
	/// Both heights start at -1, meaning not yet measured, and cHallOfLegends sets each one once.
	/// </summary>
	private int allianceCellHeight;
	private int playersCellHeight;

	private List<mSocialData> leaderBoardList;

	private _CURRENT_VIEW_ENUM currentView;
	/// <summary>
	/// Mirrors currentView as an int so that Next and Prev can do arithmetic on it.
	/// </summary>
	private int currentViewCounter;
    /// <summary>
    /// Must equal the number of _CURRENT_VIEW_ENUM members, because the stepped counter is cast
    /// straight to the enum. A larger value would produce a counter with no named view.
    /// </summary>
    private int numberOfViews = 2;
	private rHallOfLegends menuReferenceFile; 

    public enum _CURRENT_VIEW_ENUM
    {
        /// <summary>
        /// Values 0 and 1 double as counter positions.
        /// </summary>
        DEADLY_ALLIANCES = 0,
		HONOR_POINTS
    }

    public mHallOfLegendsData()
    {
		allianceListCell = Resources.Load ("HallOfLegendsCellGuilds");
		playersListCell = Resources.Load ("HallOfLegendsCellHonor");
		allianceCellHeight = -1;
		playersCellHeight = -1;
        // Default tab, which cHallOfLegends.Open overrides with HONOR_POINTS.
        currentView = _CURRENT_VIEW_ENUM.DEADLY_ALLIANCES;
        currentViewCounter = 0;
        leaderBoardList = new List<mSocialData>();
    }


    #region GETTERS_SETTERS

	public UnityEngine.Object AllianceListCell {
		get {
			return allianceListCell;
		}
		set {
			allianceListCell = value;
		}
	}

	public UnityEngine.Object PlayersListCell {
		get { 
			return playersListCell;
		}
		set {
			playersListCell = value;
		}
	}

    public _CURRENT_VIEW_ENUM CurrentView
    {
        get { return currentView; }
        set { currentView = value; }
    }

    public int CurrentViewCounter
    {
        get { return currentViewCounter; }
        set { currentViewCounter = value; }
    }

    public int NUMBER_OF_VIEWS
    {
        get { return numberOfViews; }
    }

    public rHallOfLegends MenuReferenceFile
    {
        get {  return menuReferenceFile; }
        set {menuReferenceFile = value; }
    }

	public int AllianceCellHeight {
		get { 
			return allianceCellHeight;
		}
		set {
			allianceCellHeight = value;
		}
	}

	public int PlayersCellHeight {
		get { 
			return playersCellHeight;
		}
		set {
			playersCellHeight = value;
		}
	}

    #endregion

    public List<mSocialData> LeaderBoardList
    {
        get {
            // Recreated when set to null, so callers can Clear and Add without a null check.
            if (leaderBoardList == null)
            {
                leaderBoardList = new List<mSocialData>();
            }
            return leaderBoardList;
        }
        set { leaderBoardList = value; }
    }

    /// <summary>
    /// The keys of allianceDict are not read. Each value must be a dictionary of guild fields, or
    /// the foreach cast throws. Fields whose key is missing keep mSocialData's defaults. Entries
    /// come in dictionary order, and the view sorts them afterwards.
    /// </summary>
    public void SetAllianceLBList(Dictionary<string, object> allianceDict)
    {
        LeaderBoardList.Clear();
        mSocialData tempSData;
        foreach (Dictionary<string, object> guild in allianceDict.Values)
        {
            tempSData = new mSocialData();
            if (guild.ContainsKey("i452"))
            {
                tempSData.FacebookName = GenericHelper.GetString("i452", guild);
            }
            if (guild.ContainsKey("i451"))
            {
                tempSData.FacebookID = GenericHelper.GetString("i451", guild);
            }
            if (guild.ContainsKey("i458"))
            {
                tempSData.PlayerName = GenericHelper.GetString("i458", guild);
            }
            if (guild.ContainsKey("i455"))
            {
                tempSData.GuildWarPoints = GenericHelper.GetInt("i455", guild);
            }
            if (guild.ContainsKey("i3298"))
            {
                tempSData.GuildHonorPoints = GenericHelper.GetInt("i3298", guild);
            }
            if (guild.ContainsKey("i456"))
            {
                tempSData.PlayerMobSize = GenericHelper.GetInt("i456", guild);
            }
            if (guild.ContainsKey("i3295"))
            {
                tempSData.GuildStatus = GenericHelper.GetString("i3295", guild);
            }
            LeaderBoardList.Add(tempSData);
        }
    }

    /// <summary>
    /// Unlike the alliance path, every field is assigned. Missing ints become -1 and missing
    /// strings become null, through the helpers below.
    /// </summary>
    public void SetPlayerLbList(List<object> playersList)
    {
        LeaderBoardList.Clear();
        for (int i = 0; i < playersList.Count; i++)
        {
            Dictionary<string, object> player = playersList[i] as Dictionary<string, object>;
            mSocialData tempSData = new mSocialData();

            tempSData.PlayerName = GetStringForKey("i31", player);
            tempSData.PlayerMobSize = GetIntForKey("i15", player);
            tempSData.PlayerExperience = GetIntForKey("i34", player);
            tempSData.PlayerLevel = GetIntForKey("i28", player);
            tempSData.PlayerAttackScore = GetIntForKey("i137", player);
            tempSData.PlayerDefenseScore = GetIntForKey("i3083", player);
            tempSData.PlayerRaidScore = GetIntForKey("i27", player);
            tempSData.PlayerHitListScore = GetIntForKey("i24", player);
            tempSData.GuildWarPoints = GetIntForKey("i455", player);
            tempSData.GuildHonorPoints = GetIntForKey("i3298", player);
            tempSData.PlayerHonorPoints = GetIntForKey("i3245", player);
            tempSData.GuildStatus = GetStringForKey("i3295", player);

            string guildNameValue = GetStringForKey("i452", player);
            // GetStringForKey returns null when key i452 is missing. A missing key or the value
            // "5010" leaves GuildName unset.
            if (guildNameValue == null || guildNameValue.Equals("5010"))
            {

            }
            else
            {
                tempSData.GuildName = guildNameValue;
            }
            LeaderBoardList.Add(tempSData);
        }
    }

    /// <summary>
    /// -1 stands for a missing key, and the view prints it as is.
    /// </summary>
    private int GetIntForKey(string key, Dictionary<string, object> dict)
    {
        if (dict.ContainsKey(key))
            return GenericHelper.GetInt(key, dict);
        return -1;
    }

    private string GetStringForKey(string key, Dictionary<string, object> dict)
    {
        if (dict.ContainsKey(key))
            return GenericHelper.GetString(key, dict);
        return null;
    }
	
}
