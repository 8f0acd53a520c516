// Stand-in game server: listens on 127.0.0.1, routes each request of the client to its handler and signs the reply.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServerStandIn
{
	/// <summary>Answers one request: the reply's keys ("i8" is added as "5005" when missing), or null for "no such thing" (HTTP 404).</summary>
	public delegate Dictionary<string, object> Handler(Request request);

	/// <summary>
	/// The stand-in for the game's server. The client sends "&lt;base&gt;&lt;path&gt;/&lt;time&gt;/&lt;session&gt;/&lt;signature&gt;"
	/// (cServerHelper.ServerRequiredParameters); each path pattern of the table (Route) has its handler, which
	/// computes the reply from the request and the player's state. Replies are signed as cServerHelper.ValidateData
	/// checks them: the JSON, "signature=", and the md5 hex of the salt and the JSON.
	/// </summary>
	public class GameServer
	{
		/// <summary>The salt the client signs and checks with (the literal in cServerHelper).</summary>
		public const string SignatureSalt = "<SIGNATURE_SALT>";

		public readonly Catalog Catalog;
		/// <summary>The players by id.</summary>
		public readonly Dictionary<string, PlayerState> Players = new Dictionary<string, PlayerState>();
		/// <summary>The world chat, oldest first.</summary>
		public readonly List<Dictionary<string, object>> WorldChat = new List<Dictionary<string, object>>();
		/// <summary>What the server keeps beyond the players (the alliances, ...), by the requests' own names.</summary>
		public readonly Dictionary<string, object> Shared = new Dictionary<string, object>();
		/// <summary>The error reports the client posted (its error log).</summary>
		public readonly List<Dictionary<string, string>> ErrorReports = new List<Dictionary<string, string>>();
		/// <summary>The player of that name, or null.</summary>
		public PlayerState PlayerNamed(string name) => Players.Values.FirstOrDefault(p => p.Name == name);

		/// <summary>The last player number given out.</summary>
		public long LastUid = 100000;

		/// <summary>The update the connection asks for ("i36"): "5001" none, "5002" mandatory, "5003" optional.</summary>
		public string UpdateAsked = "5001";
		/// <summary>Under maintenance every game request is answered with E-187.</summary>
		public bool Maintenance;

		/// <summary>
		/// There is no app store to verify a receipt with: none is taken as paid unless a test's own call armed the next
		/// one, as the store stand-in's Unibiller.ArmNextPurchaseForTest arms its next purchase.
		/// </summary>
		bool receiptArmed;
		public void ArmNextReceiptForTest() => receiptArmed = true;

		/// <summary>Whether the receipt now checked was armed; the arming is spent.</summary>
		public bool TakeArmedReceipt()
		{
			bool armed = receiptArmed;
			receiptArmed = false;
			return armed;
		}

		/// <summary>Server time in seconds since 1970 (a test may set its own clock).</summary>
		public Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public long Now => Clock();

		/// <summary>Where the server writes a line per request; null for none.</summary>
		public TextWriter Log = Console.Out;

		public int Port { get; private set; }
		/// <summary>The base address the client's GAME_SERVER_URL names.</summary>
		public string BaseUrl => HostUrl + "/i.php/";
		public string HostUrl => "http://127.0.0.1:" + Port.ToString(CultureInfo.InvariantCulture);

		readonly List<RouteEntry> routes = new List<RouteEntry>();
		readonly string statePath;
		readonly object gate = new object();
		HttpListener listener;
		Thread thread;

		class RouteEntry
		{
			public string Method;
			public string[] Segments;
			public Handler Handler;
			public bool NeedsSession;
		}

		/// <param name="catalogPath">the game's LiveCatalog.plist (default: the shipped one)</param>
		/// <param name="statePath">a file to keep the players in between runs (default: none, in memory only)</param>
		public GameServer(string catalogPath = null, string statePath = null)
		{
			Catalog = new Catalog(catalogPath ?? Catalog.DefaultPath());
			this.statePath = statePath;
			LoadState();
			StartRequests.Register(this);
		}

		/// <summary>
		/// Adds a request to the table: method ("GET" or "POST"; a JSON request is a POST) and the path as the client
		/// builds it, with {name} for a value (segments match one by one, so "guild_manage/create" and "hk/f/" are
		/// different paths from "hk/f"). With needsSession the request must carry the session of a connected player
		/// (request.Player), and a {uid} of the path must be that player's; without it the handler finds its player.
		/// </summary>
		public void Route(string method, string pattern, Handler handler, bool needsSession = true)
		{
			routes.Add(new RouteEntry { Method = method, Segments = pattern.Split('/'), Handler = handler, NeedsSession = needsSession });
		}

		/// <summary>Listens on 127.0.0.1:port (0 picks a free port; see Port).</summary>
		public void Start(int port)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add(HostUrl + "/");
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Stop();
			listener.Close();
			listener = null;
		}

		void Serve()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext context;
				try { context = l.GetContext(); }
				catch (Exception) { break; }
				try
				{
					lock (gate) Answer(context);
				}
				catch (Exception e)
				{
					Log?.WriteLine("server error: " + e);
					try { Send(context, 500, Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerRequest http = context.Request;
			string body;
			using (var reader = new StreamReader(http.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			string fullPath = Uri.UnescapeDataString(http.RawUrl.Split('?')[0]).TrimStart('/');
			string path = fullPath.StartsWith("i.php/", StringComparison.Ordinal) ? fullPath.Substring("i.php/".Length) : fullPath;

			if (path == "SNSGlobalClientErrors")
			{
				var report = ParseForm(body).ToDictionary(f => f.Key, f => f.Value);
				ErrorReports.Add(report);
				Log?.WriteLine("client error: " + (report.TryGetValue("ErrorCode", out string code) ? code : "?") + " " +
					(report.TryGetValue("CrashDump", out string dump) ? dump.Split('\n')[0] : ""));
				Send(context, 200, Encoding.UTF8.GetBytes("OK"));
				return;
			}
			if (path == "help")
			{
				// The help screen's web view (the connection's "i607"): a plain page.
				Send(context, 200, Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><title>Help</title></head><body><h1>Help</h1>" +
					"<p>Tap the map to build, farm and collect; the quests, the raids and the alliance are on the HUD.</p></body></html>"));
				return;
			}
			if (path.StartsWith("downloads/", StringComparison.Ordinal))
			{
				// A content bundle: the client keeps the bytes as the bundle and draws nothing from them.
				Send(context, 200, Encoding.UTF8.GetBytes("bundle " + path.Substring("downloads/".Length)));
				return;
			}

			string[] segments = path.Split('/');
			if (segments.Length < 4)
			{
				Log?.WriteLine(http.HttpMethod + " " + path + " -> 404 (not a game request)");
				Send(context, 404, new byte[0]);
				return;
			}
			var request = new Request
			{
				Server = this,
				Method = http.HttpMethod,
				Path = string.Join("/", segments, 0, segments.Length - 3),
				Time = segments[segments.Length - 3],
				Token = segments[segments.Length - 2],
				Signature = segments[segments.Length - 1],
				Body = body
			};
			bool isJson = body.StartsWith("{") || body.StartsWith("[");
			if (request.Method == "POST" && !isJson) request.Form = ParseForm(body);

			// The client signs its whole address without the slashes, then the unescaped form or the JSON.
			string signed = fullPath.Substring(0, fullPath.Length - request.Signature.Length - 1);
			string postString = isJson ? body : string.Join("&", request.Form.Select(f => f.Key + "=" + f.Value));
			string expected = Md5(SignatureSalt + ("http://" + http.Headers["Host"] + "/" + signed).Replace("/", "") + postString);
			Dictionary<string, object> reply;
			if (!string.Equals(expected, request.Signature, StringComparison.OrdinalIgnoreCase))
			{
				reply = Error("E-166");
			}
			else if (Maintenance)
			{
				reply = Error("E-187");
			}
			else
			{
				RouteEntry route = Match(request);
				if (route == null)
				{
					Log?.WriteLine(request.Method + " " + request.Path + " -> 404 (no handler)");
					Send(context, 404, new byte[0]);
					return;
				}
				reply = Handle(route, request);
				if (reply == null)
				{
					Log?.WriteLine(request.Method + " " + request.Path + " -> 404");
					Send(context, 404, new byte[0]);
					return;
				}
			}
			if (!reply.ContainsKey("i8")) reply["i8"] = "5005";
			Log?.WriteLine(request.Method + " " + request.Path + " -> " + reply["i8"] + (reply.TryGetValue("s2", out object s2) ? " " + s2 : ""));
			SaveState();
			Send(context, 200, Encoding.UTF8.GetBytes(Sign(reply)));
		}

		RouteEntry Match(Request request)
		{
			string[] segments = request.Path.Split('/');
			foreach (RouteEntry route in routes)
			{
				if (route.Method != request.Method || route.Segments.Length != segments.Length) continue;
				var args = new Dictionary<string, string>();
				bool match = true;
				for (int i = 0; i < segments.Length && match; i++)
				{
					string p = route.Segments[i];
					if (p.Length > 1 && p[0] == '{' && p[p.Length - 1] == '}') args[p.Substring(1, p.Length - 2)] = segments[i];
					else match = p == segments[i];
				}
				if (!match) continue;
				request.Args = args;
				return route;
			}
			return null;
		}

		Dictionary<string, object> Handle(RouteEntry route, Request request)
		{
			if (route.NeedsSession)
			{
				request.Player = Players.Values.FirstOrDefault(p => p.SessionId != null && p.SessionId == request.Token);
				// A session the server does not know, or another player's id: the client offers a new account or recovery.
				if (request.Player == null) return Error("E-238");
				string uid = request["uid"];
				if (uid != null && uid != request.Player.Uid) return Error("E-238");
			}
			return route.Handler(request);
		}

		/// <summary>A failed reply: "i8" "5004" and the error code the client shows ("s2").</summary>
		public static Dictionary<string, object> Error(string code) =>
			new Dictionary<string, object> { { "i8", "5004" }, { "s2", code } };

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>The reply as the client checks it: the JSON, "signature=", and md5 hex of the salt and the JSON.</summary>
		public static string Sign(Dictionary<string, object> reply)
		{
			string text = JsonSerializer.Serialize(reply, json);
			return text + "signature=" + Md5(SignatureSalt + text);
		}

		static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

		static List<KeyValuePair<string, string>> ParseForm(string body)
		{
			var form = new List<KeyValuePair<string, string>>();
			if (string.IsNullOrEmpty(body)) return form;
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				form.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
			}
			return form;
		}

		static void Send(HttpListenerContext context, int status, byte[] bytes)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		#region State between runs

		class SavedState
		{
			public long LastUid;
			public List<PlayerState> Players;
			public List<Dictionary<string, object>> WorldChat;
			public Dictionary<string, object> Shared;
		}

		static readonly JsonSerializerOptions stateJson = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		void SaveState()
		{
			if (statePath == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(statePath)));
			var saved = new SavedState { LastUid = LastUid, Players = Players.Values.ToList(), WorldChat = WorldChat, Shared = Shared };
			File.WriteAllText(statePath, JsonSerializer.Serialize(saved, stateJson));
		}

		void LoadState()
		{
			if (statePath == null || !File.Exists(statePath)) return;
			SavedState saved = JsonSerializer.Deserialize<SavedState>(File.ReadAllText(statePath), stateJson);
			LastUid = saved.LastUid;
			foreach (PlayerState p in saved.Players)
			{
				p.Stats = Plain(p.Stats);
				p.Champions = Plain(p.Champions);
				p.Extra = Plain(p.Extra);
				p.Inventory = p.Inventory.ToDictionary(e => e.Key, e => Plain(e.Value));
				p.Heroes = p.Heroes.ToDictionary(e => e.Key, e => Plain(e.Value));
				p.Goals = p.Goals.ToDictionary(e => e.Key, e => Plain(e.Value));
				Players[p.Uid] = p;
			}
			WorldChat.AddRange(saved.WorldChat.Select(Plain));
			if (saved.Shared != null) foreach (var e in Plain(saved.Shared)) Shared[e.Key] = e.Value;
		}

		/// <summary>Values read back from the state file as the handlers wrote them: long, double, string, bool, dictionaries and lists.</summary>
		static Dictionary<string, object> Plain(Dictionary<string, object> dict) =>
			dict.ToDictionary(e => e.Key, e => Plain(e.Value));

		static object Plain(object value)
		{
			if (!(value is JsonElement e)) return value;
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain((object)p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(v => Plain((object)v)).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		#endregion
	}
}
