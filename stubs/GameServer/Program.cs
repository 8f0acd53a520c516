// Stand-in game server, the console program: dotnet run --project stubs/GameServer -- --port N [--catalog FILE] [--state FILE]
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
			string catalog = null, state = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					case "--catalog": catalog = args[i + 1]; break;
					case "--state": state = args[i + 1]; break;
					default:
						Console.Error.WriteLine("usage: GameServer --port N [--catalog LiveCatalog.plist] [--state players.json]");
						return 2;
				}
			}

			var server = new GameServer(catalog, state);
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
