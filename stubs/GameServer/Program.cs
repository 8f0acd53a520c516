// Stand-in game server, the console program: dotnet run --project stubs/GameServer -- --port N [--catalog FILE] [--state FILE]
// [--update mandatory|optional] [--maintenance on]
using System;
using System.Globalization;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080;
			string catalog = null, state = null, update = "5001";
			bool maintenance = false;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					case "--catalog": catalog = args[i + 1]; break;
					case "--state": state = args[i + 1]; break;
					case "--update": update = args[i + 1] == "mandatory" ? "5002" : args[i + 1] == "optional" ? "5003" : "5001"; break;
					case "--maintenance": maintenance = args[i + 1] == "on"; break;
					default:
						Console.Error.WriteLine("usage: GameServer --port N [--catalog LiveCatalog.plist] [--state players.json] [--update mandatory|optional] [--maintenance on]");
						return 2;
				}
			}

			var server = new GameServer(catalog, state) { UpdateAsked = update, Maintenance = maintenance };
			server.Start(port);
			Console.WriteLine("game server on " + server.BaseUrl + " (set GAME_SERVER_URL to it)");

			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
