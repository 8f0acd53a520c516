// Stand-in game server: the Hall of Legends, the players and the alliances ranked from what the server holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// lb/f ranks the players by the stat the board names ("i3245" honour), a row with the keys mHallOfLegendsData
	/// reads; guild_info/get_guild_list_lb ranks the alliances by their honour, the sum of their members'.
	/// </summary>
	public static class HallOfLegendsRequests
	{
		const int BoardSize = 50;

		public static void Register(GameServer server)
		{
			server.Route("GET", "lb/f/{uid}/{board}", PlayerBoard);
			server.Route("GET", "guild_info/get_guild_list_lb/{uid}", AllianceBoard);
		}

		/// <summary>lb/f: the first players by the board's stat ("i322"), and the player's own stats ("i4").</summary>
		static Dictionary<string, object> PlayerBoard(Request request)
		{
			GameServer server = request.Server;
			string board = request["board"];
			var rows = server.Players.Values.OrderByDescending(p => p.Stat(board)).Take(BoardSize).Select(p =>
			{
				Dictionary<string, object> alliance = SocialRequests.Alliance(server, Convert.ToString(p.Stats.TryGetValue("i451", out object g) ? g : "", CultureInfo.InvariantCulture));
				var row = new Dictionary<string, object>
				{
					{ "i31", p.Name }, { "i28", p.Stat("i28") }, { "i34", p.Stat("i34") }, { "i15", p.Stat("i15") },
					{ "i137", p.Stat("i3333") }, { "i3083", p.Stat("i3334") }, { "i27", p.Stat("i27") }, { "i24", p.Stat("i24") },
					{ "i455", p.Stat("i455") }, { "i3298", p.Stat("i3298") }, { "i3245", p.Stat("i3245") },
					{ "i452", alliance == null ? "5010" : alliance["i452"] }, { "i3295", alliance == null ? "5010" : alliance["i3295"] }
				};
				row[board] = p.Stat(board);
				return (object)row;
			}).ToList();
			return new Dictionary<string, object> { { "i322", rows }, { "i4", KingdomRequests.UserData(request.Player) } };
		}

		/// <summary>The alliance's war points ("i455") and honour ("i3298"), its members' summed, and its size ("i456").</summary>
		public static Dictionary<string, object> WithStanding(GameServer server, Dictionary<string, object> alliance)
		{
			List<PlayerState> members = SocialRequests.Members(server, (string)alliance["i451"]);
			return new Dictionary<string, object>(alliance)
			{
				["i455"] = members.Sum(m => m.Stat("i455")), ["i3298"] = members.Sum(m => m.Stat("i3298")), ["i456"] = (long)members.Count
			};
		}

		/// <summary>guild_info/get_guild_list_lb: the alliances by honour ("i490": id -> alliance).</summary>
		static Dictionary<string, object> AllianceBoard(Request request)
		{
			GameServer server = request.Server;
			var ranked = SocialRequests.Alliances(server).Values.Cast<Dictionary<string, object>>().Select(a => WithStanding(server, a))
				.OrderByDescending(a => (long)a["i3298"]).Take(BoardSize);
			var list = new Dictionary<string, object>();
			foreach (var a in ranked)
				list[(string)a["i451"]] = new Dictionary<string, object>
				{
					{ "i451", a["i451"] }, { "i452", a["i452"] }, { "i458", a["i458"] }, { "i455", a["i455"] },
					{ "i456", a["i456"] }, { "i3295", a["i3295"] }, { "i3298", a["i3298"] }
				};
			return new Dictionary<string, object> { { "i490", list } };
		}
	}
}
