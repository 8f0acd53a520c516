// A test's game: the stand-in server in this process on a free port, a fresh device folder, and the
// player's start scene, as the player program builds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStandIn;
using Host;
using UnityEngine;
using UnityEngine.Headless;

namespace Tests
{
	public sealed class GameSession : IDisposable
	{
		public readonly GameServer Server;
		public readonly Player Player;
		public readonly StringWriter Output = new StringWriter();
		public readonly StringWriter ServerLog = new StringWriter();
		public readonly string DataDir;
		readonly TextWriter console = Console.Out;
		readonly bool ownsServer;

		/// <param name="tutorialDone">a device whose player has been through the tutorial</param>
		/// <param name="server">a server still running from an earlier session (a second start)</param>
		/// <param name="dataDir">the device folder of an earlier session (a second start)</param>
		public GameSession(bool tutorialDone = true, GameServer server = null, string dataDir = null)
		{
			DataDir = dataDir ?? Directory.CreateTempSubdirectory("game-test-").FullName;
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			ownsServer = server == null;
			Server = server ?? new GameServer();
			Server.Log = ServerLog;
			if (ownsServer) Server.Start(0);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.BaseUrl);
			Console.SetOut(Output);
			Loop.Reset();
			if (tutorialDone) PlayerPrefs.SetInt("IS_TUTORIAL_COMPLETED", 1);
			Player = new Player(Output);
			Player.Start();
		}

		/// <summary>Runs player commands, one a line.</summary>
		public void Do(params string[] commands)
		{
			foreach (string c in commands) Player.Execute(c);
		}

		/// <summary>Runs frames until the condition holds; false when it never does in the time given.</summary>
		public bool WaitUntil(Func<bool> condition, float seconds = 60)
		{
			for (int frame = 0; frame < seconds * Loop.FramesPerSecond; frame++)
			{
				if (condition()) return true;
				Loop.Frame();
			}
			return condition();
		}

		/// <summary>Waits for the main screen: the loading screen has gone and the HUD shows the player.</summary>
		public void WaitForMainScreen()
		{
			if (!WaitUntil(() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted
				&& Player.FindPath("LoadingUIRoot") == null && Seen("UIRoot/Camera/HUD/coins") != null, 90))
				throw new Exception("no main screen:\n" + Output);
		}

		/// <summary>What a user sees of the active object at path (label text, sprite name, ...), null if it is not there.</summary>
		public string Seen(string path)
		{
			GameObject go = Player.FindPath(path);
			return go == null ? null : Player.Seen(go);
		}

		/// <summary>The object of the kingdom map with that instance id, as it shows on the map.</summary>
		public GameObject MapObject(string instance) => Player.FindPath("World/isoLayer/isoPropsLayer/" + instance);

		/// <summary>The requests the server received whose path starts with prefix.</summary>
		public int Requests(string prefix) => ServerLog.ToString().Split('\n').Count(l => l.Contains(" " + prefix));

		public void Dispose()
		{
			Loop.Reset();
			Console.SetOut(console);
			if (ownsServer) Server.Stop();
		}
	}
}
