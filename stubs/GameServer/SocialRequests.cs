// Stand-in game server: alliances (create, look up, join) and the gifts and supplies players send each other.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// Alliances are kept by the server as players make them. A gift (to anyone) or a supply (between members of an
	/// alliance) waits in the recipient's packages, which the poll lists, until it is opened or expires; the day's
	/// counters of what a player sent and opened start again each day.
	/// </summary>
	public static class SocialRequests
	{
		const int Supply = 1, Gift = 2, VipGift = 4;
		const long PackageLife = 3 * 24 * 3600;
		const long CreateCost = 50;     // gems, as the alliance settings say ("i498")
		const int MaxSent = 5, MaxOpened = 5;   // a day, as the settings say ("i650", "i651")
		public const int MaxMembers = 30;

		public static void Register(GameServer server)
		{
			server.Route("POST", "guild_manage/create", CreateAlliance);
			server.Route("GET", "guild_info/get_guild_info/{uid}/{guildId}", GetAllianceInfo);
			server.Route("POST", "guild_requests/join", JoinAlliance);
			server.Route("POST", "guild_supplies/send_gift/{goalArea}/{goalFlag}", SendGift);
			server.Route("POST", "guild_supplies/send_supply/", SendSupply);
			server.Route("POST", "guild_supplies/send_supply", SendSupply);
			server.Route("GET", "guild_supplies/open_package/{uid}/{packageId}", OpenPackage);
		}

		#region Alliances

		public static Dictionary<string, object> Alliances(GameServer server)
		{
			if (!(server.Shared.TryGetValue("alliances", out object a) && a is Dictionary<string, object> alliances))
				server.Shared["alliances"] = alliances = new Dictionary<string, object>();
			return alliances;
		}

		public static Dictionary<string, object> Alliance(GameServer server, string guildId) =>
			guildId != null && Alliances(server).TryGetValue(guildId, out object a) ? a as Dictionary<string, object> : null;

		public static List<PlayerState> Members(GameServer server, string guildId) =>
			server.Players.Values.Where(p => Convert.ToString(p.Stats.TryGetValue("i451", out object g) ? g : "", CultureInfo.InvariantCulture) == guildId).ToList();

		public static void Enter(PlayerState player, Dictionary<string, object> alliance, long rank)
		{
			player.Stats["i451"] = alliance["i451"];
			player.Stats["i452"] = alliance["i452"];
			player.Stats["i3295"] = alliance["i3295"];
			player.Stats["i484"] = rank.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// guild_manage/create: a new alliance led by the player, for its price in gems ("i483" "5002" when the name is
		/// taken). The reply has the player's stats with the alliance ("i4") and its name ("i452").
		/// </summary>
		static Dictionary<string, object> CreateAlliance(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string name = request["guild_name"] ?? "";
			if (Alliances(server).Values.Cast<Dictionary<string, object>>().Any(a => string.Equals((string)a["i452"], name, StringComparison.OrdinalIgnoreCase)))
				return new Dictionary<string, object> { { "i483", "5002" } };
			if (!KingdomRequests.Pay(player, 0, CreateCost)) return GameServer.Error("E-45");
			string guildId = "G" + player.NewId("");
			var alliance = new Dictionary<string, object>
			{
				{ "i451", guildId }, { "i452", name }, { "i454", request["guild_desc"] ?? "" }, { "i458", player.Name },
				{ "i3295", request["guild_status"] ?? "1" }, { "i455", 0L }, { "i3298", 0L }, { "i461", 0L }, { "i515", 1L }
			};
			Alliances(server)[guildId] = alliance;
			Enter(player, alliance, 1);
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) }, { "i452", name } };
		}

		/// <summary>guild_info/get_guild_info: the alliance ("i486") and its members ("i487"); "i497" "5003" when there is none.</summary>
		static Dictionary<string, object> GetAllianceInfo(Request request)
		{
			GameServer server = request.Server;
			Dictionary<string, object> alliance = Alliance(server, request["guildId"]);
			if (alliance == null) return new Dictionary<string, object> { { "i497", "5003" } };
			List<PlayerState> members = Members(server, request["guildId"]);
			Dictionary<string, object> details = HallOfLegendsRequests.WithStanding(server, alliance);
			var memberList = new Dictionary<string, object>();
			foreach (PlayerState m in members)
				memberList[m.Uid] = new Dictionary<string, object>
				{
					{ "i31", m.Name }, { "i484", long.Parse(Convert.ToString(m.Stats["i484"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) },
					{ "i3245", m.Stat("i3245") }, { "i28", m.Stat("i28") }, { "i15", m.Stat("i15") }, { "i27", m.Stat("i27") },
					{ "i24", m.Stat("i24") }, { "i137", m.Stat("i3333") }, { "i138", m.Stat("i3334") }
				};
			return new Dictionary<string, object> { { "i497", "5002" }, { "i486", details }, { "i487", memberList } };
		}

		/// <summary>
		/// guild_requests/join: an open alliance ("1") takes the player at once ("i4" with the alliance); one by request
		/// ("2") notes the request and sends it, with the player's record, to its leader and co-leaders (message "7").
		/// "i506" "5002" for a player already in one, "i517" "5002" full, "i497" "5003" gone.
		/// </summary>
		static Dictionary<string, object> JoinAlliance(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			Dictionary<string, object> alliance = Alliance(server, request["guild_id"]);
			if (alliance == null) return new Dictionary<string, object> { { "i497", "5003" } };
			if (Alliance(server, Convert.ToString(player.Stats["i451"], CultureInfo.InvariantCulture)) != null)
				return new Dictionary<string, object> { { "i506", "5002" } };
			if (Members(server, request["guild_id"]).Count >= MaxMembers) return new Dictionary<string, object> { { "i517", "5002" } };
			if ((string)alliance["i3295"] != "1")
			{
				alliance["requests"] = Convert.ToString(alliance.TryGetValue("requests", out object r) ? r : "", CultureInfo.InvariantCulture) + player.Uid + ",";
				var record = new Dictionary<string, object>
				{
					{ "i28", player.Stat("i28") }, { "i27", player.Stat("i27") }, { "i138", player.Stat("i3334") }, { "i15", player.Stat("i15") },
					{ "i455", player.Stat("i455") }, { "i24", player.Stat("i24") }
				};
				foreach (PlayerState leader in Members(server, request["guild_id"]).Where(m => Convert.ToString(m.Stats["i484"], CultureInfo.InvariantCulture) != "3"))
					InboxRequests.Deliver(server, leader, "7", player.Name, "", request["message"] ?? "", record);
				return new Dictionary<string, object>();
			}
			Enter(player, alliance, 3);
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		#endregion

		#region Gifts and supplies

		/// <summary>The day's counters (sent and opened) start again on a new day.</summary>
		public static void NewDay(GameServer server, PlayerState player)
		{
			string day = DateTimeOffset.FromUnixTimeSeconds(server.Now).UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			if (player.Extra.TryGetValue("counters.day", out object d) && (string)d == day) return;
			player.Extra["counters.day"] = day;
			foreach (string key in new[] { "i549", "i550", "i556", "i557" }) player.SetStat(key, 0);
		}

		static Dictionary<string, object> Packages(PlayerState player)
		{
			if (!(player.Extra.TryGetValue("packages", out object p) && p is Dictionary<string, object> packages))
				player.Extra["packages"] = packages = new Dictionary<string, object>();
			return packages;
		}

		/// <summary>The player's waiting packages by list, as the poll sends them: "i542" supplies, "i3325" gifts, "i3324" VIP gifts.</summary>
		public static void AddPackages(PlayerState player, Dictionary<string, object> reply)
		{
			var lists = new Dictionary<string, object> { { "i542", Supply }, { "i3325", Gift }, { "i3324", VipGift } };
			foreach (var list in lists)
				reply[list.Key] = Packages(player).Where(e => Convert.ToInt64(((Dictionary<string, object>)e.Value)["i435"], CultureInfo.InvariantCulture) == (int)list.Value)
					.ToDictionary(e => e.Key, e => e.Value);
		}

		static void Send(GameServer server, PlayerState from, PlayerState to, int type)
		{
			string id = from.NewId("P");
			Packages(to)[id] = new Dictionary<string, object>
			{
				{ "i562", id }, { "i31", from.Name }, { "i59", server.Now }, { "i435", (long)type },
				{ "i561", (server.Now + PackageLife).ToString(CultureInfo.InvariantCulture) }, { "i496", SupplyQuality(from) }, { "i3293", from.Stat("i3290") }
			};
		}

		/// <summary>
		/// The supply quality ("i496") of the sender's title in the alliance settings: the leader's and co-leader's by their
		/// rank ("i484"), a member's the first title, from the most war points down, whose points ("i494") it has ("i455").
		/// </summary>
		static long SupplyQuality(PlayerState player)
		{
			string rank = Convert.ToString(player.Stats.TryGetValue("i484", out object r) ? r : "", CultureInfo.InvariantCulture);
			var title = ((List<object>)StartRequests.AllianceSettings()["i485"]).Cast<Dictionary<string, object>>()
				.FirstOrDefault(t => t["i484"].ToString() == rank && player.Stat("i455") >= (long)t["i494"]);
			return title == null ? 1 : (long)title["i496"];
		}

		/// <summary>guild_supplies/send_gift: a gift to the player named ("i546" "5002" when the day's gifts are sent).</summary>
		static Dictionary<string, object> SendGift(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			NewDay(server, player);
			PlayerState to = server.PlayerNamed(request["player_name"]);
			if (to == null || to == player) return GameServer.Error("E-3");
			if (player.Stat("i550") >= MaxSent) return new Dictionary<string, object> { { "i546", "5002" } };
			Send(server, player, to, Gift);
			player.AddStat("i550", 1);
			return new Dictionary<string, object>
			{
				{ "i4", KingdomRequests.UserData(player) }, { "i31", to.Name }, { "i711", new Dictionary<string, object> { { "i551", player.Stat("i550") } } }
			};
		}

		/// <summary>guild_supplies/send_supply: a supply to a member of the player's alliance ("i525" "5002" outside one, "i544" "5002" over the day's limit).</summary>
		static Dictionary<string, object> SendSupply(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			NewDay(server, player);
			string guildId = Convert.ToString(player.Stats["i451"], CultureInfo.InvariantCulture);
			PlayerState to = server.PlayerNamed(request["player_name"]);
			if (Alliance(server, guildId) == null || to == null || Convert.ToString(to.Stats["i451"], CultureInfo.InvariantCulture) != guildId)
				return new Dictionary<string, object> { { "i525", "5002" } };
			if (player.Stat("i549") >= MaxSent) return new Dictionary<string, object> { { "i544", "5002" } };
			Send(server, player, to, Supply);
			player.AddStat("i549", 1);
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) }, { "i31", to.Name } };
		}

		/// <summary>
		/// guild_supplies/open_package: opens a waiting package: a gift gives 100 gold, a supply 50 gold a quality, a VIP
		/// gift 2 gems ("i560" "5002" expired, "i559" "5002" over the day's limit); "i562" names it, "i4" has the stats.
		/// </summary>
		static Dictionary<string, object> OpenPackage(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			NewDay(server, player);
			string id = request["packageId"];
			if (!(Packages(player).TryGetValue(id, out object p) && p is Dictionary<string, object> package)) return GameServer.Error("E-3");
			var reply = new Dictionary<string, object> { { "i562", id } };
			if (long.Parse((string)package["i561"], CultureInfo.InvariantCulture) < server.Now)
			{
				Packages(player).Remove(id);
				reply["i560"] = "5002";
				return reply;
			}
			long type = Convert.ToInt64(package["i435"], CultureInfo.InvariantCulture);
			string counter = type == Supply ? "i556" : "i557";
			if (player.Stat(counter) >= MaxOpened)
			{
				reply["i559"] = "5002";
				return reply;
			}
			if (type == VipGift) player.AddStat("i17", 2);
			else player.AddStat("i22", type == Supply ? 50 * Convert.ToInt64(package["i496"], CultureInfo.InvariantCulture) : 100);
			player.AddStat(counter, 1);
			Packages(player).Remove(id);
			reply["i4"] = KingdomRequests.UserData(player);
			return reply;
		}

		#endregion
	}
}
