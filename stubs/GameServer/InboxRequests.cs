// Stand-in game server: each player's inbox (private messages and the alliance's notices), which the poll delivers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// A message waits in its recipient's inbox under an id that grows with time ("i780" to the client, which
	/// compares the ids as text), with the sender ("i31"), subject ("i433"), text ("i431"), type ("i435") and time
	/// ("i59"). Every poll (pl/f) brings the waiting ones ("i441"); pm/clear drops those up to the newest the device has.
	/// </summary>
	public static class InboxRequests
	{
		public static void Register(GameServer server)
		{
			server.Route("POST", "pm/send_pm", SendMessage);
			server.Route("GET", "pm/clear/{uid}/{messageId}", ClearMessages);
		}

		static Dictionary<string, object> Inbox(PlayerState player)
		{
			if (!(player.Extra.TryGetValue("inbox", out object i) && i is Dictionary<string, object> inbox))
				player.Extra["inbox"] = inbox = new Dictionary<string, object>();
			return inbox;
		}

		/// <summary>
		/// Puts a message in the player's inbox: type "1" a private message, the alliance's notices their own types
		/// (cInbox.ProcessMessageTypes); fields adds what the type carries.
		/// </summary>
		public static void Deliver(GameServer server, PlayerState to, string type, string from, string subject, string text,
			Dictionary<string, object> fields = null)
		{
			long last = server.Shared.TryGetValue("message.last", out object l) ? Convert.ToInt64(l, CultureInfo.InvariantCulture) : 0;
			long id = Math.Max(last + 1, server.Now * 1000);
			server.Shared["message.last"] = id;
			var message = new Dictionary<string, object>
			{
				{ "i31", from }, { "i433", subject }, { "i431", text }, { "i435", type }, { "i59", server.Now.ToString(CultureInfo.InvariantCulture) }
			};
			if (fields != null) foreach (var f in fields) message[f.Key] = f.Value;
			Inbox(to)[id.ToString(CultureInfo.InvariantCulture)] = message;
		}

		/// <summary>The messages waiting for the player, as the poll sends them ("i441": id -> message).</summary>
		public static void AddMessages(PlayerState player, Dictionary<string, object> reply) =>
			reply["i441"] = new Dictionary<string, object>(Inbox(player));

		/// <summary>pm/send_pm: a message to the player named ("uname"); "i266" "5002" when no player has that name.</summary>
		static Dictionary<string, object> SendMessage(Request request)
		{
			GameServer server = request.Server;
			PlayerState to = server.PlayerNamed(request["uname"]);
			if (to == null) return new Dictionary<string, object> { { "i266", "5002" } };
			Deliver(server, to, request["type"] ?? "1", request.Player.Name, request["subject"] ?? "", request["msg"] ?? "");
			return new Dictionary<string, object>();
		}

		/// <summary>pm/clear: the device has the messages up to this id; they leave the inbox.</summary>
		static Dictionary<string, object> ClearMessages(Request request)
		{
			if (!long.TryParse(request["messageId"], NumberStyles.Integer, CultureInfo.InvariantCulture, out long upTo)) return GameServer.Error("E-3");
			Dictionary<string, object> inbox = Inbox(request.Player);
			foreach (string id in inbox.Keys.Where(k => long.Parse(k, CultureInfo.InvariantCulture) <= upTo).ToList()) inbox.Remove(id);
			return new Dictionary<string, object>();
		}
	}
}
