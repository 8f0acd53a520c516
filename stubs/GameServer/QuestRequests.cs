// Stand-in game server: the quests (jobs) of the world map: the player's progress in a zone and one attempt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The catalogue's quests (item type 51) belong to hubs (50), which belong to zones (49). The player's progress is
	/// kept per quest: the attempts toward the next completion and the completions. A quest is completed after its
	/// "attemptCount1" attempts, each of which takes its "requiredEnergy" and pays its "rewardCoins" and "experience";
	/// a hub is completed when each of its quests is, and its chest holds the hub's "rewardDiamonds" and the hero of its
	/// "rewardItem".
	/// </summary>
	public static class QuestRequests
	{
		const int QuestType = 51, HubType = 50;

		public static void Register(GameServer server)
		{
			server.Route("GET", "job/get_user_jobs/{uid}/{zoneId}", GetUserJobs);
			server.Route("GET", "job/perform_job/{uid}/{questId}", PerformJob);
		}

		static Dictionary<string, object> Progress(PlayerState player, string questId)
		{
			if (!(player.Extra.TryGetValue("quest." + questId, out object p) && p is Dictionary<string, object> progress))
				player.Extra["quest." + questId] = progress = new Dictionary<string, object> { { "i3153", 0L }, { "i3154", 0L } };
			return progress;
		}

		static long Long(object v) => Convert.ToInt64(v, CultureInfo.InvariantCulture);

		static bool HubCompleted(GameServer server, PlayerState player, string hubId) =>
			server.Catalog.OfType(QuestType).Where(q => server.Catalog.String(q, "hubId") == hubId).All(q => Long(Progress(player, q)["i3154"]) > 0);

		/// <summary>job/get_user_jobs: the player's progress on the zone's quests ("i3152") and its completed hubs ("i3151").</summary>
		static Dictionary<string, object> GetUserJobs(Request request)
		{
			GameServer server = request.Server;
			Catalog catalog = server.Catalog;
			string zoneId = request["zoneId"];
			var hubs = catalog.OfType(HubType).Where(h => catalog.String(h, "zoneId") == zoneId).ToList();
			var quests = new Dictionary<string, object>();
			foreach (string quest in catalog.OfType(QuestType).Where(q => hubs.Contains(catalog.String(q, "hubId"))))
				quests[quest] = new Dictionary<string, object>(Progress(request.Player, quest));
			var completed = new Dictionary<string, object>();
			foreach (string hub in hubs.Where(h => HubCompleted(server, request.Player, h)))
				completed[hub] = new Dictionary<string, object>();
			return new Dictionary<string, object>
			{
				{ "i3139", new Dictionary<string, object> { { "i3152", quests }, { "i3151", completed } } }
			};
		}

		/// <summary>
		/// job/perform_job: one attempt of a quest ("i3139": its gold and experience, the quest's progress in "i3152";
		/// the attempt that completes the quest opens its chest: a hero while the player has none, else gold; the one
		/// that completes the hub gives its gems and hero in "i3151"), and the player's stats after it ("i4").
		/// </summary>
		static Dictionary<string, object> PerformJob(Request request)
		{
			GameServer server = request.Server;
			Catalog catalog = server.Catalog;
			PlayerState player = request.Player;
			string questId = request["questId"];
			if (catalog.Int(questId, "itemType") != QuestType) return GameServer.Error("E-45");
			StartRequests.Regenerate(server, player);
			long energy = Math.Max(0, catalog.Int(questId, "requiredEnergy"));
			if (player.Stat("i99") < energy) return GameServer.Error("E-45");
			if (player.Stat("i99") >= player.Stat("i102")) player.Extra["regen.i99"] = server.Now;
			player.AddStat("i99", -energy);

			long gold = Math.Max(0, catalog.Int(questId, "rewardCoins"));
			long experience = Math.Max(0, catalog.Int(questId, "experience"));
			player.AddStat("i22", gold);
			player.AddStat("i34", experience);

			string hubId = catalog.String(questId, "hubId");
			bool hubWasCompleted = HubCompleted(server, player, hubId);
			Dictionary<string, object> progress = Progress(player, questId);
			long attempts = Long(progress["i3153"]) + 1;
			var questData = new Dictionary<string, object> { { "i3153", attempts }, { "i3154", Long(progress["i3154"]) } };
			if (attempts >= Math.Max(1, catalog.Int(questId, "attemptCount1")))
			{
				progress["i3154"] = questData["i3154"] = Long(progress["i3154"]) + 1;
				progress["i3153"] = 0L;
				if (player.Heroes.Count == 0)
				{
					string heroItem = catalog.OfType(39).First();
					string heroId = player.NewId("H");
					player.Heroes[heroId] = KingdomRequests.NewHero(catalog, heroItem);
					questData["i3160"] = new Dictionary<string, object> { { heroId, player.Heroes[heroId] } };
				}
				else
				{
					questData["i22"] = 2 * gold;
					player.AddStat("i22", 2 * gold);
				}
			}
			else
			{
				progress["i3153"] = attempts;
			}

			var data = new Dictionary<string, object>
			{
				{ "i22", gold }, { "i34", experience }, { "i3152", new Dictionary<string, object> { { questId, questData } } }
			};
			if (!hubWasCompleted && HubCompleted(server, player, hubId))
			{
				long gems = Math.Max(0, catalog.Int(hubId, "rewardDiamonds"));
				string heroId = player.NewId("H");
				player.Heroes[heroId] = KingdomRequests.NewHero(catalog, catalog.String(hubId, "rewardItem"));
				player.AddStat("i17", gems);
				var chest = new Dictionary<string, object> { { "i17", gems }, { "i3160", new Dictionary<string, object> { { heroId, player.Heroes[heroId] } } } };
				data["i3151"] = new Dictionary<string, object> { { hubId, chest } };
			}
			long questsCompleted = catalog.OfType(QuestType).Count(q => catalog.String(q, "hubId") == hubId && Long(Progress(player, q)["i3154"]) > 0);
			Goals.QuestPlayed(server, player, hubId, questsCompleted, HubCompleted(server, player, hubId));
			return new Dictionary<string, object> { { "i3139", data }, { "i4", KingdomRequests.UserData(player) } };
		}
	}
}
