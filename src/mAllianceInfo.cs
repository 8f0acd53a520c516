/*
 * Holds one alliance's details and its member roster, parsed from server dictionaries keyed by
 * short codes. SetAllianceDetails fills the single-value fields. SetMembersList builds the roster
 * from per-member dictionaries, with the leader first, then officers, then everyone else. Numeric
 * fields start at -1 and string fields at null, and a missing key leaves them that way, so -1 and
 * null mark missing data. mMemberData carries one member's stats and looks up a localized rank
 * title from the alliance rank settings in game data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class mAllianceInfoData
{
	private string allianceID;
	private string allianceName;
	private int minJoinLevel;   // Recruitment Level
	private string leaderName;
	private string allianceDesc;
	private string allianceStatus; 
	private int memberCount;
	private int warPoints;
	private int allianceHonorPoints;
	private int warsWon;	
	private List<mMemberData> membersList;
	/// <summary>
	/// Parsing never sets this; it stays -1 until a caller assigns MemberCellHeight.
	/// </summary>
	private int memberCellHeight;
	
	public mAllianceInfoData()
	{
		allianceID = null;
		allianceName = null;		
		leaderName = null;		
		allianceDesc = null;		
		allianceStatus = null;	
		minJoinLevel = -1;	
		memberCount = -1;		
		warPoints = -1;	
		allianceHonorPoints = -1;
		warsWon = -1;		
		membersList = new List<mMemberData>();
		memberCellHeight = -1;
	}
		
	public void SetAllianceDetails(Dictionary<string, object> allianceInfoDict)
	{	
		// Every key is optional: a missing string key leaves the property null, and a missing
		// number key leaves it at -1.
		AllianceID = GetStringForKey("i451", allianceInfoDict);
		MinJoinLevel	= GetIntForKey("i515", allianceInfoDict );
		AllianceName = GetStringForKey("i452", allianceInfoDict );
		LeaderName = GetStringForKey("i458", allianceInfoDict );
		AllianceDesc = GetStringForKey("i454", allianceInfoDict );
		AllianceStatus = GetStringForKey("i3295", allianceInfoDict );
		MemberCount = GetIntForKey("i456", allianceInfoDict );
		WarPointsInt = GetIntForKey("i455", allianceInfoDict );
		AllianceHonorPoints = GetIntForKey("i3298", allianceInfoDict );
		WarsWon = GetIntForKey("i461", allianceInfoDict );		
	}
	
	public void SetMembersList(Dictionary<string, object> membersDict )
	{		
		// A null or empty dictionary leaves MembersList unchanged.
		if(membersDict == null)
			return;
		
		if(membersDict.Count > 0)
		{			
			mMemberData leaderData = null;
			List<mMemberData> officerList = new List<mMemberData>();
			List<mMemberData> tempList = new List<mMemberData>();
			
			// Each value is cast to a member dictionary and the outer keys are ignored, so the
			// order of the input does not decide the order of the roster.
			foreach(Dictionary<string, object> memberDict in membersDict.Values)
			{
				int rank = GetIntForKey ("i484", memberDict);
				// Rank 1 counts as the leader and rank 2 as an officer; any other value, including
				// -1 for a missing rank, counts as an ordinary member.
				switch(rank)
				{
					default:
						tempList.Add (GetMemberFromDictionary (memberDict));
						break;	
					case 1: // leader
						leaderData = GetMemberFromDictionary(memberDict);
						break;
					case 2: // officer
						officerList.Add(GetMemberFromDictionary(memberDict));
						break;	
				}	
				
			}
			
			// add leader first if not null and then others
			if(leaderData != null)
			{
				// Entries are added to whatever MembersList already holds: the leader goes in at
				// the front, and the groups below are appended after any existing entries.
				membersList.Insert(0, leaderData);
			}
			
			// first add officers
			if(officerList != null)
			{
				// Both groups are sorted ascending by WarPoints, so officers at 50, 10 and 30 end
				// up in the order 10, 30, 50. List.Sort is not stable, so ties may come out in any
				// order.
				officerList.Sort(
	                delegate(mMemberData obj1, mMemberData obj2)
	                { return (obj1.WarPoints.CompareTo(obj2.WarPoints)); }
	            );
				membersList.AddRange(officerList);				
			}
			
			// then sort other members and then add them to list
			if(tempList != null)
			{
				tempList.Sort(
	                delegate(mMemberData obj1, mMemberData obj2)
	                { return (obj1.WarPoints.CompareTo(obj2.WarPoints)); }
	            );	
				membersList.AddRange(tempList);				
			}			
		}
	}
	
	public string WarPointsString
	{
		get
		{
			// Values of 100000 and up are shown in whole thousands with a k, rounded down: 123456
			// gives 123k, while 99999 is printed in full.
			if(warPoints >= 100000)
				return (warPoints / 1000).ToString() + "k";
			else{
				return warPoints.ToString();
			}
		}
		set
		{
			// The string setter parses through GenericHelper.IntValue and writes the same field
			// that WarPointsInt uses.
			warPoints = GenericHelper.IntValue(value);
		}
	}
	
	public string AllianceID
	{
		get { return allianceID; }
		set{ allianceID = value; }
	}
	
	public string AllianceName
	{
		get { return allianceName; }
		set{ allianceName = value; }
	}
	
	public string LeaderName
	{
		get { return leaderName; }
		set{ leaderName = value; }
	}
	
	public string AllianceDesc
	{
		get { return allianceDesc; }
		set{ allianceDesc = value; }
	}
	
	public string AllianceStatus
	{
		get { return allianceStatus; }
		set{ allianceStatus = value; }
	}
	
	public int MemberCount
	{
		get { return memberCount; }
		set{ memberCount = value; }
	}
	
	public int AllianceHonorPoints
	{
		get { return allianceHonorPoints; }
		set{ allianceHonorPoints = value; }
	}
	
	public int WarPointsInt
	{
		get { return warPoints; }
		set{ warPoints = value; }
	}
	
	public int WarsWon
	{
		get { return warsWon; }
		set{ warsWon = value; }
	}
	
	public string AllianceHonorPointsString
	{
		get
		{
			// The same rule as WarPointsString applies, so 250999 shows as 250k.
			if(allianceHonorPoints >= 100000)
				return (allianceHonorPoints / 1000).ToString() + "k";
			else{	
				return allianceHonorPoints.ToString();
			}
		}
		set
		{
			allianceHonorPoints = GenericHelper.IntValue(value);
		}
	}
	
	public List<mMemberData> MembersList
	{
		get { return membersList; }
		set{ membersList = value; }
	}
	
	public int MinJoinLevel
	{
		get { return minJoinLevel; }
		set{ minJoinLevel = value; }
	}
	
	public int MemberCellHeight
	{
		get { return memberCellHeight; }
		set{ memberCellHeight = value; }
	}
	
#region Helper methods
	
	/// <summary>
	/// Returns -1 for a missing key, which matches the defaults set in the constructors.
	/// </summary>
	private int GetIntForKey(string key, Dictionary<string, object> dict)
	{
		if(dict.ContainsKey(key))
			return GenericHelper.GetInt(key, dict);
		
		return -1;
	}
	
	private string GetStringForKey(string key, Dictionary<string, object> dict)
	{
		if(dict.ContainsKey(key))
			return GenericHelper.GetString(key, dict);
		
		return null;
	}
	
	private Dictionary<string, object> GetDictionaryForKey(string key, Dictionary<string, object> dict)
	{
		if(dict.ContainsKey(key))
			return GenericHelper.GetDictionary(key, dict);
		
		return null;
	}
	
	private mMemberData GetMemberFromDictionary(Dictionary<string, object> memberDict)
	{
		mMemberData data = new mMemberData();
		
		// When a member's name matches the name in PlayerData, that member's rank is also written
		// to PlayerData.GuildRank, so building the roster updates the player's own guild rank.
		data.PlayerName = GetStringForKey("i31", memberDict);				
		
		if(data.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName))
		{		
			// set player rank
			Singleton<cData>.Instance.PlayerData.GuildRank = GetIntForKey("i484", memberDict);
		}
		
		data.Rank = GetIntForKey("i484", memberDict);				
		data.WarPoints = GetIntForKey("i3245", memberDict);	
		data.Level = GetIntForKey("i28", memberDict);							
		data.ArmySize = GetIntForKey("i15", memberDict);
		data.FightsWon = GetIntForKey("i27", memberDict);
		data.BountiesClaimed = GetIntForKey("i24", memberDict);
		data.AttackScore = GetIntForKey("i137", memberDict);
		data.DefenseScore = GetIntForKey("i138", memberDict);
		
		return data;
	}
					
	#endregion
}

/// <summary>
/// One roster entry; each field starts at -1 or null until GetMemberFromDictionary fills it.
/// </summary>
public class mMemberData
{
	private int rank;
	private string playerName;
    private int warPoints;
	private int level;
    private int fightsWon;
    private int defenseScore;
    private int armySize;
    private int attackScore;
    private int bountiesClaimed;
	private int honorPoints;

	public mMemberData()
	{
		rank = -1;
		playerName = null;
		warPoints = -1;
		level = -1;
		fightsWon = -1;
		defenseScore = -1;
		armySize = -1;
		attackScore = -1;
		bountiesClaimed = -1;
		honorPoints = -1;
	}

#region Getters Setters
	
	public int HonorPoints
	{
		get { return warPoints; }
		set { warPoints = value; }
	}

	public int Rank
	{
		get { return rank; }
		set { rank = value; }
		
	}
	
	public string PlayerName
	{
		get { return playerName; }
		set { playerName = value; }
	}
    
    public int WarPoints
    {
        get { return warPoints; }
        set { warPoints = value; }
    }

	public int Level
	{
		get { return level; }
		set { level = value; }
	}
    
	public string RankTitle
	{
	
		get
		{
			// Returns null for any rank other than 1, 2 or 3, and also when the matching settings
			// entry is not a dictionary.
			string memberRankTitle = null;
			switch(rank)
			{
			case 1: 
				// Settings entry 0 holds the leader title, and entry 1 holds the officer title.
				Dictionary<string, object> leader = (Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[0]) as Dictionary<string, object>;
				if(leader != null)
				{
					memberRankTitle = GetLocalizedTitleString(leader);
				}
				
				break;
				
			case 2:
				
				Dictionary<string, object> officer = (Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[1]) as Dictionary<string, object>;
				if(officer != null)
				{
					memberRankTitle = GetLocalizedTitleString(officer);
				}
				break;
				
			case 3:
				
				if(Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray.Count > 0)
				{
					// For rank 3, entries from index 2 onward are scanned in order, and the first
					// whose i494 cutoff is strictly below this member's war points wins. With
					// cutoffs of 1000, 500 and 0 and 700 war points, the 500 entry is chosen.
					for(int index = 2; index < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray.Count; index ++)
					{
						Dictionary<string, object> memberTitle = (Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[index]) as Dictionary<string, object>;
						if(memberTitle != null)
						{
							int warPointsCutOff = GenericHelper.GetInt("i494", memberTitle);
							
							if(warPoints > warPointsCutOff)
							{
								memberRankTitle = GetLocalizedTitleString(memberTitle);
								break;								
							}
						}
					}
				}
				break;			
			}
			
			return memberRankTitle;
		}
		
	}
	
	private string GetLocalizedTitleString(Dictionary<string, object> dict)
	{
		// The title key is KEY_ followed by the entry's i493 value in upper case, so a value of
		// officer looks up KEY_OFFICER.
		string titleKey = "KEY_" + GenericHelper.GetString("i493", dict).ToUpper();
		return Singleton<cLocale>.Instance.GetString(titleKey);
	}
	
	public int FightsWon
	{
		get { return fightsWon; }
		set { fightsWon = value; }
	}
	
	public int DefenseScore
	{
		get { return defenseScore; }
		set { defenseScore = value; }
	}
	
	public int ArmySize
	{
		get { return armySize; }
		set { armySize = value; }
	}
	
	public int AttackScore
	{
		get { return attackScore; }
		set { attackScore = value; }
	}
	
	public int BountiesClaimed
	{
		get { return bountiesClaimed; }
		set { bountiesClaimed = value; }
	}
#endregion
}
