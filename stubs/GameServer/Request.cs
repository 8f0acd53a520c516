// Stand-in game server: one request of the client, as its route matched it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServerStandIn
{
	public class Request
	{
		public GameServer Server;
		public string Method;
		/// <summary>The request path without the server's base, the time, the session and the signature: "rd/f/5001/0/abc".</summary>
		public string Path;
		/// <summary>The values of the route's {placeholders}.</summary>
		public Dictionary<string, string> Args = new Dictionary<string, string>();
		/// <summary>The POST form, unescaped, in the order sent.</summary>
		public List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();
		/// <summary>The raw body (a JSON request's JSON).</summary>
		public string Body = "";
		/// <summary>The client's time, session ("0" before there is one) and signature, the last three segments.</summary>
		public string Time, Token, Signature;
		/// <summary>The player the session belongs to, or the one the path's {uid} names (registration, connection).</summary>
		public PlayerState Player;

		/// <summary>A route placeholder's value, else the form field of that name, else null.</summary>
		public string this[string name]
		{
			get
			{
				if (Args.TryGetValue(name, out string v)) return v;
				foreach (var f in Form) if (f.Key == name) return f.Value;
				return null;
			}
		}

		public int Int(string name) => int.TryParse(this[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : -1;

		public long Now => Server.Now;
	}
}
