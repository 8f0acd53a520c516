// Stand-in game server: the player's goals, counted from the actions the server serves, with their rewards.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The catalogue's goals (its items with a "categoryCode"; "itemType" is the goal kind, numbered as the client's
	/// GoalType) are the player's from registration: "i331" the progress (the count, then what the goal keeps: the items
	/// bought), "i332" "5002" once completed, else "5003"; the connection sends them ("i655") as cGoals reads them. The
	/// requests that do what a goal asks count it here as cGoalsUpdate counts it on the screen: a goal not completed and
	/// unlocked at the player's level advances, and one whose count reaches its "completionCount" is completed and pays
	/// its "rewardCoins" and "rewardDiamonds" at once, so the request's reply brings them.
	/// </summary>
	public static class Goals
	{
		const int Harvest = 13, Quests = 14, BuyByType = 18, Deposit = 21;

		/// <summary>A crop was harvested: the harvest goals of that crop ("targetItem"), or of any when none is named, count one.</summary>
		public static void Harvested(GameServer server, PlayerState player, string cropId) =>
			Count(server, player, Harvest, (goal, fields) =>
				Long(fields[0]) + (server.Catalog.Int(goal, "targetItem") == -1 || server.Catalog.String(goal, "targetItem") == cropId ? 1 : 0));

		/// <summary>An item was bought in a market: the goals of its item type ("selectedType") count it once per item.</summary>
		public static void Bought(GameServer server, PlayerState player, string itemId) =>
			Count(server, player, BuyByType, (goal, fields) =>
			{
				if (server.Catalog.Int(goal, "selectedType") != server.Catalog.Int(itemId, "itemType") || fields.Skip(1).Contains(itemId)) return Long(fields[0]);
				fields.Add(itemId);
				return Long(fields[0]) + 1;
			});

		/// <summary>A quest of a hub was played: the hub's goals ("targetItem") count its completed quests; the completed hub completes them.</summary>
		public static void QuestPlayed(GameServer server, PlayerState player, string hubId, long questsCompleted, bool hubCompleted) =>
			Count(server, player, Quests, (goal, fields) =>
			{
				if (server.Catalog.String(goal, "targetItem") != hubId) return Long(fields[0]);
				long count = Math.Max(Long(fields[0]), questsCompleted);
				return hubCompleted ? Math.Max(count, server.Catalog.Int(goal, "completionCount")) : count;
			});

		/// <summary>Gold was deposited in the vault: the deposit goals count the amount.</summary>
		public static void Deposited(GameServer server, PlayerState player, long amount) =>
			Count(server, player, Deposit, (goal, fields) => Long(fields[0]) + amount);

		static long Long(string value) => long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : 0;

		/// <param name="advance">the goal and its progress fields (the count first): the new count</param>
		static void Count(GameServer server, PlayerState player, int kind, Func<string, List<string>, long> advance)
		{
			Catalog catalog = server.Catalog;
			foreach (string goal in catalog.Goals.Where(g => catalog.Int(g, "itemType") == kind))
			{
				if (!player.Goals.TryGetValue(goal, out Dictionary<string, object> state) || Convert.ToString(state["i332"], CultureInfo.InvariantCulture) == "5002"
					|| catalog.Int(goal, "unlockLevel") > player.Stat("i28"))
					continue;
				List<string> fields = Convert.ToString(state["i331"], CultureInfo.InvariantCulture).Split(',').ToList();
				long count = advance(goal, fields);
				fields[0] = count.ToString(CultureInfo.InvariantCulture);
				state["i331"] = string.Join(",", fields);
				if (count < Math.Max(1, catalog.Int(goal, "completionCount"))) continue;
				state["i332"] = "5002";
				player.AddStat("i22", Math.Max(0, catalog.Int(goal, "rewardCoins")));
				player.AddStat("i17", Math.Max(0, catalog.Int(goal, "rewardDiamonds")));
			}
		}
	}
}
