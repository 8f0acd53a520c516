// Stand-in game server: the alliance screens' requests beyond creating, looking up and joining (SocialRequests).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The list and the search of alliances, a member's record, the leader's ranks, kicks and edits, leaving and
	/// disbanding, the announcements and the answers to join requests. A member's alliance, its name, status and the
	/// member's rank ("1" leader, "2" co-leader, "3" member) are the member's stats "i451", "i452", "i3295", "i484"
	/// ("5010" out of one); what a change means for another player reaches that player's inbox as the message type
	/// cInbox acts on: "8" an announcement, "9" accepted, "10" kicked, "11" promoted, "12" demoted, "13" made leader,
	/// "15" disbanded.
	/// </summary>
	public static class AllianceRequests
	{
		const long RenameCost = 25;     // gems, as the alliance settings say ("i500")
		const int PageSize = 10;        // ("i504")

		public static void Register(GameServer server)
		{
			server.Route("GET", "guild_info/get_list/{uid}/{page}/{listId}", GetList);
			server.Route("POST", "guild_info/search", Search);
			server.Route("POST", "player_stats/get_player_stats_by_username", PlayerRecord);
			server.Route("POST", "guild_manage/promote_vp", ChangeRank);
			server.Route("POST", "guild_manage/kick", Kick);
			server.Route("POST", "guild_manage/announce", Announce);
			server.Route("POST", "guild_manage/set_name", Rename);
			server.Route("POST", "guild_manage/set_description", Describe);
			server.Route("POST", "guild_manage/leave", LeaveAlliance);
			server.Route("POST", "guild_manage/disband", Disband);
			server.Route("POST", "guild_manage/appoint_and_leave", AppointAndLeave);
			server.Route("POST", "guild_requests/accept", AcceptRequest);
			server.Route("POST", "guild_requests/reject", RejectRequest);
		}

		static string Stat(PlayerState player, string key) =>
			Convert.ToString(player.Stats.TryGetValue(key, out object v) ? v : "", CultureInfo.InvariantCulture);

		static Dictionary<string, object> Flag(string key, string value) => new Dictionary<string, object> { { key, value } };

		/// <summary>The player's alliance, or null.</summary>
		static Dictionary<string, object> AllianceOf(GameServer server, PlayerState player) => SocialRequests.Alliance(server, Stat(player, "i451"));

		/// <summary>The member of the player's alliance with that name, or null.</summary>
		static PlayerState Member(GameServer server, PlayerState player, string name) =>
			SocialRequests.Members(server, Stat(player, "i451")).FirstOrDefault(m => m.Name == name);

		static void Leave(PlayerState player)
		{
			foreach (string key in new[] { "i451", "i452", "i3295", "i484" }) player.Stats[key] = "5010";
		}

		static void Notify(GameServer server, PlayerState to, string type, PlayerState from, Dictionary<string, object> alliance) =>
			InboxRequests.Deliver(server, to, type, from.Name, (string)alliance["i452"], "",
				new Dictionary<string, object> { { "i451", alliance["i451"] }, { "i452", alliance["i452"] }, { "i484", Stat(to, "i484") } });

		#region The list and the search

		/// <summary>An alliance as the list shows it: name, leader, size, status and honour.</summary>
		static Dictionary<string, object> Row(Dictionary<string, object> a) => new Dictionary<string, object>
		{
			{ "i451", a["i451"] }, { "i452", a["i452"] }, { "i458", a["i458"] }, { "i456", a["i456"] }, { "i3295", a["i3295"] }, { "i3298", a["i3298"] }
		};

		static List<Dictionary<string, object>> Ranked(GameServer server) =>
			SocialRequests.Alliances(server).Values.Cast<Dictionary<string, object>>().Select(a => HallOfLegendsRequests.WithStanding(server, a))
				.OrderByDescending(a => (long)a["i3298"]).ThenBy(a => (string)a["i452"], StringComparer.OrdinalIgnoreCase).ToList();

		/// <summary>guild_info/get_list: a page of the alliances by honour ("i490"), and the last page's number ("i492", from 0).</summary>
		static Dictionary<string, object> GetList(Request request)
		{
			List<Dictionary<string, object>> all = Ranked(request.Server);
			int page = Math.Max(0, request.Int("page"));
			return new Dictionary<string, object>
			{
				{ "i490", all.Skip(page * PageSize).Take(PageSize).ToDictionary(a => (string)a["i451"], a => (object)Row(a)) },
				{ "i492", (long)Math.Max(0, (all.Count - 1) / PageSize) }
			};
		}

		/// <summary>guild_info/search: the alliances whose name holds the text ("i490"); "i497" "5003" when none does.</summary>
		static Dictionary<string, object> Search(Request request)
		{
			string text = request["guild_name"] ?? "";
			var found = Ranked(request.Server).Where(a => ((string)a["i452"]).Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
			if (found.Count == 0) return Flag("i497", "5003");
			return new Dictionary<string, object> { { "i490", found.ToDictionary(a => (string)a["i451"], a => (object)Row(a)) } };
		}

		/// <summary>player_stats/get_player_stats_by_username: the player's attack ("i137") and defence ("i138") scores, as cMyAllianceMemberInfoDialog reads them.</summary>
		static Dictionary<string, object> PlayerRecord(Request request)
		{
			PlayerState player = request.Server.PlayerNamed(request["player_name"]);
			if (player == null) return GameServer.Error("E-3");
			return new Dictionary<string, object>
			{
				{ "i137", Flag("i137", player.Stat("i3333").ToString(CultureInfo.InvariantCulture)) },
				{ "i138", Flag("i138", player.Stat("i3334").ToString(CultureInfo.InvariantCulture)) }
			};
		}

		#endregion

		#region The leader's

		/// <summary>
		/// guild_manage/promote_vp: the leader makes a member co-leader ("promote" "5002", message "11") or a member again
		/// ("5003", message "12"); "i497" "5002" done, "i528" "5002" the rank is the member's already, "i525" "5002" no such member.
		/// </summary>
		static Dictionary<string, object> ChangeRank(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null) return Flag("i497", "5003");
			if (Stat(leader, "i484") != "1") return Flag("i503", "5002");
			PlayerState member = Member(server, leader, request["member_name"]);
			if (member == null || member == leader) return Flag("i525", "5002");
			bool promote = request["promote"] == "5002";
			string rank = promote ? "2" : "3";
			if (Stat(member, "i484") == rank) return Flag("i528", "5002");
			member.Stats["i484"] = rank;
			Notify(server, member, promote ? "11" : "12", leader, alliance);
			return Flag("i497", "5002");
		}

		/// <summary>guild_manage/kick: the leader puts a member out; the member gets message "10". "i525" "5002" no such member.</summary>
		static Dictionary<string, object> Kick(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null || Stat(leader, "i484") != "1") return Flag("i503", "5002");
			PlayerState member = Member(server, leader, request["member_name"]);
			if (member == null || member == leader) return Flag("i525", "5002");
			Leave(member);
			Notify(server, member, "10", leader, alliance);
			return new Dictionary<string, object>();
		}

		/// <summary>guild_manage/announce: a message ("8") to every other member of the player's alliance.</summary>
		static Dictionary<string, object> Announce(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			if (AllianceOf(server, player) == null) return Flag("i525", "5002");
			foreach (PlayerState member in SocialRequests.Members(server, Stat(player, "i451")).Where(m => m != player))
				InboxRequests.Deliver(server, member, "8", player.Name, request["subject"] ?? "", request["message"] ?? "");
			return new Dictionary<string, object>();
		}

		/// <summary>
		/// guild_manage/set_name: the leader renames the alliance for the rename price in gems ("i4" the stats, "i452" the
		/// name); "i483" "5002" when another alliance has the name, "i503" "5002" for a player who is not the leader.
		/// </summary>
		static Dictionary<string, object> Rename(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null || Stat(leader, "i484") != "1") return Flag("i503", "5002");
			string name = request["guild_name"] ?? "";
			if (SocialRequests.Alliances(server).Values.Cast<Dictionary<string, object>>()
				.Any(a => a != alliance && string.Equals((string)a["i452"], name, StringComparison.OrdinalIgnoreCase)))
				return Flag("i483", "5002");
			if (!KingdomRequests.Pay(leader, 0, RenameCost)) return GameServer.Error("E-45");
			alliance["i452"] = name;
			foreach (PlayerState member in SocialRequests.Members(server, (string)alliance["i451"])) member.Stats["i452"] = name;
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(leader) }, { "i452", name } };
		}

		/// <summary>guild_manage/set_description: the leader's description ("i454") and status ("i3295"); "i499" "5002" done.</summary>
		static Dictionary<string, object> Describe(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null) return Flag("i499", "5003");
			if (Stat(leader, "i484") != "1") return Flag("i503", "5002");
			alliance["i454"] = request["guild_desc"] ?? "";
			alliance["i3295"] = request["guild_status"] ?? "1";
			foreach (PlayerState member in SocialRequests.Members(server, (string)alliance["i451"])) member.Stats["i3295"] = alliance["i3295"];
			return new Dictionary<string, object> { { "i499", "5002" }, { "i454", alliance["i454"] }, { "i3295", alliance["i3295"] } };
		}

		#endregion

		#region Leaving

		/// <summary>guild_manage/leave: a member leaves ("i497" "5002"); the leader appoints a successor or disbands instead ("i503").</summary>
		static Dictionary<string, object> LeaveAlliance(Request request)
		{
			PlayerState player = request.Player;
			if (AllianceOf(request.Server, player) == null) return Flag("i525", "5002");
			if (Stat(player, "i484") == "1") return Flag("i503", "5002");
			Leave(player);
			return new Dictionary<string, object> { { "i497", "5002" }, { "i4", KingdomRequests.UserData(player) } };
		}

		/// <summary>guild_manage/disband: the leader ends the alliance; every other member gets message "15".</summary>
		static Dictionary<string, object> Disband(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null) return Flag("i497", "5003");
			if (Stat(leader, "i484") != "1") return Flag("i503", "5002");
			string guildId = (string)alliance["i451"];
			foreach (PlayerState member in SocialRequests.Members(server, guildId))
			{
				Leave(member);
				if (member != leader) Notify(server, member, "15", leader, alliance);
			}
			SocialRequests.Alliances(server).Remove(guildId);
			if (server.Shared.TryGetValue("chat.alliances", out object chats)) ((Dictionary<string, object>)chats).Remove(guildId);
			return new Dictionary<string, object> { { "i497", "5002" }, { "i499", "5002" }, { "i4", KingdomRequests.UserData(leader) } };
		}

		/// <summary>guild_manage/appoint_and_leave: the leader makes a member the leader (message "13") and leaves.</summary>
		static Dictionary<string, object> AppointAndLeave(Request request)
		{
			GameServer server = request.Server;
			PlayerState leader = request.Player;
			Dictionary<string, object> alliance = AllianceOf(server, leader);
			if (alliance == null) return Flag("i497", "5003");
			if (Stat(leader, "i484") != "1") return Flag("i503", "5002");
			PlayerState successor = Member(server, leader, request["member_name"]);
			if (successor == null || successor == leader) return Flag("i525", "5002");
			successor.Stats["i484"] = "1";
			alliance["i458"] = successor.Name;
			Notify(server, successor, "13", leader, alliance);
			Leave(leader);
			return new Dictionary<string, object> { { "i497", "5002" }, { "i4", KingdomRequests.UserData(leader) } };
		}

		#endregion

		#region Join requests

		/// <summary>Takes the player's waiting request off the alliance; false when there is none.</summary>
		static bool TakeRequest(Dictionary<string, object> alliance, PlayerState player)
		{
			List<string> waiting = Convert.ToString(alliance.TryGetValue("requests", out object r) ? r : "", CultureInfo.InvariantCulture)
				.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
			bool had = player != null && waiting.Remove(player.Uid);
			alliance["requests"] = string.Concat(waiting.Select(u => u + ","));
			return had;
		}

		/// <summary>
		/// The leader or a co-leader answering a request: the alliance, and the player who asked, or the reply's flag
		/// ("i503" not allowed, "i523" no such request); the transaction comes back in "i55" either way.
		/// </summary>
		static Dictionary<string, object> Answer(Request request, out Dictionary<string, object> alliance, out PlayerState applicant)
		{
			GameServer server = request.Server;
			var reply = new Dictionary<string, object> { { "i55", request["tran_id"] } };
			alliance = AllianceOf(server, request.Player);
			applicant = server.PlayerNamed(request["requester_name"]);
			if (alliance == null || Stat(request.Player, "i484") == "3") reply["i503"] = "5002";
			else if (!TakeRequest(alliance, applicant)) reply["i523"] = "5002";
			return reply;
		}

		/// <summary>
		/// guild_requests/accept: the player who asked joins as a member and gets message "9" ("i497" "5002"); "i506"
		/// "5002" when that player is in an alliance by now, "i517" "5002" when the alliance is full.
		/// </summary>
		static Dictionary<string, object> AcceptRequest(Request request)
		{
			GameServer server = request.Server;
			Dictionary<string, object> reply = Answer(request, out Dictionary<string, object> alliance, out PlayerState applicant);
			if (reply.Count > 1) return reply;
			if (AllianceOf(server, applicant) != null) reply["i506"] = "5002";
			else if (SocialRequests.Members(server, (string)alliance["i451"]).Count >= SocialRequests.MaxMembers) reply["i517"] = "5002";
			else
			{
				SocialRequests.Enter(applicant, alliance, 3);
				Notify(server, applicant, "9", request.Player, alliance);
				reply["i497"] = "5002";
			}
			return reply;
		}

		/// <summary>guild_requests/reject: the request goes, and the player who asked is told so in a message.</summary>
		static Dictionary<string, object> RejectRequest(Request request)
		{
			Dictionary<string, object> reply = Answer(request, out Dictionary<string, object> alliance, out PlayerState applicant);
			if (reply.Count > 1) return reply;
			InboxRequests.Deliver(request.Server, applicant, "1", request.Player.Name, (string)alliance["i452"], "Your request to join was rejected.");
			return reply;
		}

		#endregion
	}
}
