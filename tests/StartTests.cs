/*
 * Each test starts a GameSession, waits for the main screen, and then checks it against the
 * session's server: request counts per path, HUD labels against the player's stats, and map
 * objects against the inventory. A later session can reuse an earlier session's server and data
 * directory, which acts as a second start of the same device.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The start: from eAppState to the main screen, and back after a lost connection.</summary>
	public class StartTests
	{
		[Fact]
		public void NewDeviceRegistersConnectsAndShowsThePlayerOnTheMainScreen()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();

			// On its way to the main screen, a fresh session sends exactly one request under each
			// of these paths.
			Assert.Equal(1, game.Requests("rd/"));
			Assert.Equal(1, game.Requests("ec/"));
			// Single throws unless the server holds exactly one player, so this line also checks
			// that only one player exists.
			var player = game.Server.Players.Values.Single();
			Assert.Equal(player.Stat("i22").ToString(), game.Seen("UIRoot/Camera/HUD/coins"));
			Assert.Equal(player.Stat("i17").ToString(), game.Seen("UIRoot/Camera/HUD/diamonds"));
			Assert.Equal(player.Stat("i28").ToString(), game.Seen("UIRoot/Camera/HUD/level"));
			// the kingdom map holds the player's objects
			foreach (string instance in player.Inventory.Keys)
				Assert.NotNull(game.MapObject(instance));
		}

		[Fact]
		public void SecondStartReusesTheSavedIdentity()
		{
			string dir;
			GameServerStandIn.GameServer server;
			using (var first = new GameSession())
			{
				first.WaitForMainScreen();
				dir = first.DataDir;
				server = first.Server;
				// The second session is created inside the first one's block, so the first is not
				// yet disposed. Because it shares the same server and directory, the second start
				// sends no request under rd/.
				using var second = new GameSession(server: server, dataDir: dir);
				second.WaitForMainScreen();
				Assert.Equal(0, second.Requests("rd/"));
				Assert.Equal(1, second.Requests("ec/"));
				Assert.Single(server.Players);
			}
		}

		[Fact]
		public void BackKeyOnTheMainScreenAsksToQuit()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("key escape");
			Assert.Equal("Do you want to quit the game?", game.Seen("UIRoot/Camera/HUD/camera/YesNoDialog/text"));
		}

		[Fact]
		public void NoNetworkShowsTheErrorDialogAndReconnectLoadsAgain()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// the next chat fetch (every 10 s) finds no network
			game.Do("offline");
			// The 12-second limit allows for one full chat fetch interval. WaitUntil returns false
			// if the title never appears.
			Assert.True(game.WaitUntil(() => game.Seen("UIRoot/Camera/HUD/camera/ErrorDialog/title") != null, 12));
			Assert.Equal("No internet connection", game.Seen("UIRoot/Camera/HUD/camera/ErrorDialog/title"));

			game.Do("online", "tap UIRoot/Camera/HUD/camera/ErrorDialog/button eErrorDialog.ErrorDialogBtnClick");
			game.WaitForMainScreen();
			// There are two requests: one from the first start and one from the reload after the
			// error dialog's button.
			Assert.Equal(2, game.Requests("ec/"));
			Assert.Null(game.Seen("UIRoot/Camera/HUD/camera/ErrorDialog"));
		}

		[Fact]
		public void PauseSavesTheMovedObjectsAndResumeComesBack()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			var player = game.Server.Players.Values.Single();
			string fountain = player.Inventory.First(i => i.Value["i57"].ToString() == "1001").Key;

			// move the fountain to a free tile: the move waits for the 30-second save
			game.Do("tap World/isoLayer/isoPropsLayer/" + fountain, "tap World/tiles/tile_2_2");
			game.Do("pause");
			// Pause writes the saved file at once, so the moved fountain's key is already in it
			// before the 30-second save.
			Assert.Contains(fountain, File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")));

			game.Do("resume", "wait 2");
			Assert.Equal(player.Stat("i22").ToString(), game.Seen("UIRoot/Camera/HUD/coins"));
			Assert.NotNull(game.MapObject(fountain));
		}
	}
}
