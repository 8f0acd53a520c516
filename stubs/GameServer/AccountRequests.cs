// Stand-in game server: the player's account and profile (name, recovery email and PIN, recovery, skill points).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace GameServerStandIn
{
	/// <summary>
	/// A player's name is unique among the players the server holds; the name the player picks in place of the one
	/// registration gave ("Player" and the id) is free, and each later one costs the rename price. The recovery
	/// email ("i188", "5010" for none) is kept on the player; a PIN asked for that address is written in the server's
	/// log (no mail is sent), and the name with that PIN hands the account to the asking device. Skill points ("i21")
	/// move into attack ("i13"), defence ("i23"), energy ("i76", raising the cap "i102") and stamina ("i14", raising
	/// "i101") by the settings' steps.
	/// </summary>
	public static class AccountRequests
	{
		// As the settings say: rename and skill reset prices in gems ("i622", "i621"), name lengths ("i623", "i624"),
		// the skill points a step takes ("i613" to "i616") and what a step adds ("i617" to "i620").
		const long RenameCost = 20, ResetCost = 10;
		const int MinName = 3, MaxName = 12;
		const long SkillUnit = 1, SkillBonus = 1;
		const string NoEmail = "5010";

		public static void Register(GameServer server)
		{
			server.Route("POST", "rn/f/{gender}/{store}", RegisterName);
			server.Route("POST", "gu/f/{pin}", RecoverAccount, false);
			server.Route("GET", "recover_email/f/{uid}/{email}", EmailPin, false);
			server.Route("GET", "register_email/f/{uid}/{email}/{override}/{language}", RegisterEmail);
			server.Route("GET", "sk/f/{uid}/{atk}/{def}/{stamina}/{energy}", AssignSkillPoints);
			server.Route("GET", "sr/f/{uid}", ResetSkillPoints);
		}

		static PlayerState Named(GameServer server, string name) =>
			server.Players.Values.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

		static string Email(PlayerState player) =>
			Convert.ToString(player.Stats.TryGetValue("i188", out object e) ? e : NoEmail, CultureInfo.InvariantCulture);

		static PlayerState WithEmail(GameServer server, string email) =>
			server.Players.Values.FirstOrDefault(p => string.Equals(Email(p), email, StringComparison.OrdinalIgnoreCase));

		#region Name

		/// <summary>
		/// rn/f: the player takes the name ("player_name") and gender. A name another player has gets "i10" "5002"; one
		/// of the wrong length or with other than letters, digits, spaces, '_' and '-' gets "i3401" "5002". The first
		/// name picked is free, a rename costs its gems. The reply has the player's stats ("i4").
		/// </summary>
		static Dictionary<string, object> RegisterName(Request request)
		{
			PlayerState player = request.Player;
			string name = request["player_name"] ?? "";
			if (name.Trim().Length < MinName || name.Length > MaxName || name.Any(c => !(char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-')))
				return new Dictionary<string, object> { { "i3401", "5002" } };
			PlayerState other = Named(request.Server, name);
			if (other != null && other != player) return new Dictionary<string, object> { { "i10", "5002" } };
			bool renaming = player.Name != "Player" + player.Uid;
			if (renaming && !KingdomRequests.Pay(player, 0, RenameCost)) return GameServer.Error("E-45");
			player.Stats["i31"] = name;
			player.SetStat("i3311", request.Int("gender"));
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		#endregion

		#region Recovery

		/// <summary>
		/// register_email/f: the address becomes the player's recovery email. A malformed one gets "i692" "5002"; one
		/// another player has gets "i3314" "5002" unless the request says to take it over ("5002"), when it moves here.
		/// </summary>
		static Dictionary<string, object> RegisterEmail(Request request)
		{
			string email = request["email"];
			if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				return new Dictionary<string, object> { { "i692", "5002" } };
			PlayerState other = WithEmail(request.Server, email);
			if (other != null && other != request.Player)
			{
				if (request["override"] != "5002") return new Dictionary<string, object> { { "i3314", "5002" } };
				other.Stats["i188"] = NoEmail;
			}
			request.Player.Stats["i188"] = email;
			return new Dictionary<string, object>();
		}

		/// <summary>
		/// recover_email/f: the player with that recovery email gets a new nine-digit PIN, written in the server's log
		/// in place of the mail; an address no player has gets "i692" "5002".
		/// </summary>
		static Dictionary<string, object> EmailPin(Request request)
		{
			PlayerState player = WithEmail(request.Server, request["email"]);
			if (player == null) return new Dictionary<string, object> { { "i692", "5002" } };
			string pin = RandomNumberGenerator.GetInt32(100000000, 1000000000).ToString(CultureInfo.InvariantCulture);
			player.Extra["recoveryPin"] = pin;
			request.Server.Log?.WriteLine("recovery PIN for " + request["email"] + " (" + player.Name + "): " + pin);
			return new Dictionary<string, object>();
		}

		/// <summary>
		/// gu/f: the player of that name and PIN moves to the asking device (the form's "uid" is the device's
		/// player): a new device id, and the earlier device's session ends. The reply has the player's id ("i29") and
		/// the device's ("i3308") for the next connection; a wrong name or PIN gets "i10" "5003".
		/// </summary>
		static Dictionary<string, object> RecoverAccount(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = Named(server, request["player_name"] ?? "");
			if (player == null || !player.Extra.TryGetValue("recoveryPin", out object pin) || (string)pin != request["pin"])
				return new Dictionary<string, object> { { "i10", "5003" } };
			if (server.Players.TryGetValue(request["uid"] ?? "", out PlayerState asking)) player.DeviceKey = asking.DeviceKey;
			player.DeviceId = "D" + Guid.NewGuid().ToString("N").Substring(0, 12);
			player.SessionId = null;
			return new Dictionary<string, object> { { "i29", player.Uid }, { "i3308", player.DeviceId } };
		}

		#endregion

		#region Skill points

		static readonly (string Skill, string Cap)[] Skills = { ("i13", null), ("i23", null), ("i14", "i101"), ("i76", "i102") };

		/// <summary>
		/// sk/f: the points given to attack, defence, stamina and energy (in the path's order) leave the player's skill
		/// points and add a step's worth to each skill, and to the stamina and energy caps. More points than the player
		/// has, or a count that is not a number, are refused.
		/// </summary>
		static Dictionary<string, object> AssignSkillPoints(Request request)
		{
			PlayerState player = request.Player;
			int[] points = { request.Int("atk"), request.Int("def"), request.Int("stamina"), request.Int("energy") };
			if (points.Any(p => p < 0)) return GameServer.Error("E-3");
			long steps = points.Sum(p => p / SkillUnit);
			if (steps * SkillUnit > player.Stat("i21")) return GameServer.Error("E-3");
			player.AddStat("i21", -steps * SkillUnit);
			for (int i = 0; i < Skills.Length; i++)
			{
				long added = points[i] / SkillUnit * SkillBonus;
				player.AddStat(Skills[i].Skill, added);
				if (Skills[i].Cap != null) player.AddStat(Skills[i].Cap, added);
			}
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		/// <summary>
		/// sr/f: for its gems, every skill goes back to nothing, the caps lose what the skills added, and the points come
		/// back ("i21", also as "i691"); without the gems it is refused.
		/// </summary>
		static Dictionary<string, object> ResetSkillPoints(Request request)
		{
			PlayerState player = request.Player;
			if (!KingdomRequests.Pay(player, 0, ResetCost)) return GameServer.Error("E-45");
			foreach (var (skill, cap) in Skills)
			{
				long added = player.Stat(skill);
				player.AddStat("i21", added / SkillBonus * SkillUnit);
				if (cap != null)
				{
					player.AddStat(cap, -added);
					string stat = cap == "i101" ? "i16" : "i99";
					player.SetStat(stat, Math.Min(player.Stat(stat), player.Stat(cap)));
				}
				player.SetStat(skill, 0);
			}
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) }, { "i691", player.Stat("i21") } };
		}

		#endregion
	}
}
