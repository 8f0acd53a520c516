using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The alliance rules the server sends at start: name and description lengths, costs, levels, the
/// search page size, the war-preparation lock and the rank table.
/// Each row of the rank table is a dictionary: "i484" rank (1 leader, 2 co-leader, 3 member),
/// "i493" title id, "i494" war points the title needs, "i496" supply quality and "i538" supply
/// limit. Rows 0 and 1 are the leader and the co-leader; the member titles follow from the highest
/// war points down.
/// </summary>
public class mAllianceSettings
{
	/// <summary>
	/// Reads the settings from the alliance block of the start reply. The rows' keys above are the
	/// ones the alliance screens read; the keys of the block itself are not in the game's files and
	/// are taken, in order, from the keys the alliance replies (i481 to i562) leave unused.
	/// </summary>
	public mAllianceSettings(Dictionary<string, object> settingsDict)
	{
		AllianceRanksSettingArray = GenericHelper.GetList("i485", settingsDict);			// rank table
		AllianceNameLength = GenericHelper.GetInt("i488", settingsDict);
		AllianceNameMinLength = GenericHelper.GetInt("i489", settingsDict);
		AllianceDescLength = GenericHelper.GetInt("i491", settingsDict);
		AllianceDescMinLength = GenericHelper.GetInt("i495", settingsDict);
		AllianceCreateCost = GenericHelper.GetInt("i498", settingsDict);					// gems
		AllianceRenameCost = GenericHelper.GetInt("i500", settingsDict);					// gems
		AllianceMinCreateLevel = GenericHelper.GetInt("i501", settingsDict);
		AllianceMinJoinLevel = GenericHelper.GetInt("i502", settingsDict);
		AlliancePageSize = GenericHelper.GetInt("i504", settingsDict);
		AlliancePrepLockFlag = GenericHelper.GetString("i505", settingsDict);
	}

	/// <summary>
	/// Gets the rank table, one dictionary a row (see the class summary).
	/// </summary>
	public List<object> AllianceRanksSettingArray { get; private set; }

	/// <summary>
	/// Gets the most characters an alliance name may have.
	/// </summary>
	public int AllianceNameLength { get; private set; }

	/// <summary>
	/// Gets the fewest characters an alliance name, or a search for one, must have.
	/// </summary>
	public int AllianceNameMinLength { get; private set; }

	/// <summary>
	/// Gets the most characters an alliance description may have.
	/// </summary>
	public int AllianceDescLength { get; private set; }

	/// <summary>
	/// Gets the fewest characters an alliance description must have.
	/// </summary>
	public int AllianceDescMinLength { get; private set; }

	/// <summary>
	/// Gets the gems it costs to create an alliance.
	/// </summary>
	public int AllianceCreateCost { get; private set; }

	/// <summary>
	/// Gets the gems it costs to rename an alliance.
	/// </summary>
	public int AllianceRenameCost { get; private set; }

	/// <summary>
	/// Gets the player level from which an alliance can be created.
	/// </summary>
	public int AllianceMinCreateLevel { get; private set; }

	/// <summary>
	/// Gets the player level from which an alliance can be joined.
	/// </summary>
	public int AllianceMinJoinLevel { get; private set; }

	/// <summary>
	/// Gets the number of alliances on one page of the search results.
	/// </summary>
	public int AlliancePageSize { get; private set; }

	/// <summary>
	/// Gets "5002" when members cannot be kicked while a war is being prepared.
	/// </summary>
	public string AlliancePrepLockFlag { get; private set; }

	/// <summary>
	/// Returns how many supplies a player of this rank and war points may open, the "i538" limit of
	/// the rank's row: row 0 for the leader (1), row 1 for the co-leader (2), and for a member (3)
	/// the first member row whose war points the player has reached. The lookup is the one
	/// cMyAlliance.GetSupplyLimit makes for the player. Any other rank, or a member below every
	/// row, gets 0.
	/// </summary>
	public int getOpenSupplyCount(int guildRank, int guildWarPoints)
	{
		int numberLimit = 0;

		switch (guildRank)
		{
		case 1:
			// Alliance Leader
			Dictionary<string, object> leaderRank = AllianceRanksSettingArray[0] as Dictionary<string, object>;
			if (leaderRank != null) numberLimit = GenericHelper.GetInt("i538", leaderRank);
			break;
		case 2:
			// Vice leader
			Dictionary<string, object> viceLeaderRank = AllianceRanksSettingArray[1] as Dictionary<string, object>;
			if (viceLeaderRank != null) numberLimit = GenericHelper.GetInt("i538", viceLeaderRank);
			break;
		case 3:
			// Normal members: the rows run from the highest war points down, so the first one the
			// player has reached is the player's title.
			for (int i = 0; i < AllianceRanksSettingArray.Count; ++i)
			{
				Dictionary<string, object> rankDict = AllianceRanksSettingArray[i] as Dictionary<string, object>;

				if (GenericHelper.GetInt("i484", rankDict) != 3)
				{
					continue;
				}

				if (guildWarPoints >= GenericHelper.GetInt("i494", rankDict))
				{
					numberLimit = GenericHelper.GetInt("i538", rankDict);
					break;
				}
			}
			break;
		}

		return numberLimit;
	}
}
