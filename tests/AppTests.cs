/*
 * Runs whole game sessions against an in-process GameServer to check the app around the game: the
 * update and maintenance dialogs shown while loading, the reminders scheduled on pause, and the
 * reload after a language switch. Each test acts through player commands such as wait, tap with a
 * path and an event, pause and resume. It then reads what the screen shows, what Application and
 * EtceteraAndroid recorded, or what the server logged.
 */
using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The app around the game: update and maintenance notices, local notifications, the reload.</summary>
	public class AppTests
	{
		const string Hud = "UIRoot/Camera/HUD/";

		/// <summary>A game on a server set up before the device connects.</summary>
		static void WithServer(Action<GameServer> setUp, Action<GameSession> play)
		{
			// setUp runs before Start and before the session is built, so the setting is already
			// in place when the game first reaches the server.
			var server = new GameServer();
			setUp(server);
			server.Start(0);
			try
			{
				// Because the server is passed in, the session does not own it and its Dispose
				// leaves it running; the finally is what stops it, even when an assertion throws.
				using var game = new GameSession(server: server);
				play(game);
			}
			finally { server.Stop(); }
		}

		[Fact]
		public void ARequiredUpdateOpensTheStoreAndAnOptionalOneCanBeDeclined()
		{
			WithServer(s => s.UpdateAsked = "5002", game =>
			{
				game.Do("wait 20");
				Assert.Equal("A new version is required. Please update the game.", game.Seen("UIRoot/Camera/UpdateDialog/textLbl"));
				game.Do("tap UIRoot/Camera/UpdateDialog eUpdateDialog.OpenStore");
				Assert.Equal(game.Server.HostUrl + "/store", Application.openedUrls.Single());
				// Opening the store leaves the dialog up, so a required update cannot be got past.
				Assert.NotNull(game.Seen("UIRoot/Camera/UpdateDialog"));
			});
			WithServer(s => s.UpdateAsked = "5003", game =>
			{
				// With this value the dialog offers Cancel, and after it loading goes on to the
				// main screen.
				game.Do("wait 20", "tap UIRoot/Camera/UpdateDialog eUpdateDialog.Cancel");
				game.WaitForMainScreen();
			});
		}

		[Fact]
		public void UnderMaintenanceTheNoticeShowsAndQuitEndsTheGame()
		{
			WithServer(s => s.Maintenance = true, game =>
			{
				game.Do("wait 20");
				Assert.Equal("The kingdom is under maintenance.", game.Seen("UIRoot/Camera/MaintenanceDialog/textLbl"));
				game.Do("tap UIRoot/Camera/MaintenanceDialog eMaintenanceDialog.Quit");
				Assert.True(game.Player.Quit);
			});
		}

		[Fact]
		public void PausingSchedulesTheRemindersAndResumingCancelsThem()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// The session started its own fresh server, so Single holds: the device's player is
			// the only one there.
			PlayerState player = game.Server.Players.Values.Single();
			player.SetStat("i99", 5);
			player.SetStat("i16", 2);
			string plot = player.Inventory.First(i => i.Value["i57"].ToString() == "1401").Key;
			game.Do("wait 12", "tap World/isoLayer/isoPropsLayer/" + plot, "tap " + Hud + "isoDlgObjTapped eIsoDlgTaps.PlantTap", "wait 1",
				"tap " + Hud + "camera/CropMarket/scrollView/CropItem/tapEvent eCropTapped.SeedTapped", "wait 1",
				"tap " + Hud + "camera/PlantDlg ePlantTapped.PlantTapped", "wait 2", "pause");
			var titles = EtceteraAndroid.ScheduledNotifications.Select(n => n.Title).ToList();
			Assert.Contains("Energy refilled", titles);
			Assert.Contains("Stamina refilled", titles);
			// The harvest reminder falls within the wheat's 120 seconds of growth, less the few
			// seconds waited since planting.
			Assert.Contains(EtceteraAndroid.ScheduledNotifications, n => n.TickerText == "Your Wheat is ready to harvest" && n.SecondsFromNow > 100 && n.SecondsFromNow <= 120);
			Assert.Contains("Come back", titles);

			game.Do("resume");
			Assert.DoesNotContain("Energy refilled", EtceteraAndroid.ScheduledNotifications.Select(n => n.Title));

			// with notifications off in the settings, nothing is scheduled
			EtceteraAndroid.ScheduledNotifications.Clear();
			// Turning the setting off and pausing again must schedule nothing; the list was
			// cleared first, so any entry would come from this pause.
			game.Do("tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "wait 1", "tap " + Hud + "moreBtnSubset/settingBtn eHUDClick.SettingsClicked", "wait 1",
				"tap " + Hud + "camera/Settings eSettings.NotificationsToggleTapped", "wait 1", "pause");
			Assert.Empty(EtceteraAndroid.ScheduledNotifications);
		}

		[Fact]
		public void SwitchingTheLanguageBackAndForthReloadsWithoutAnError()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// Even passes pick Chinese and odd ones English, so the ten passes switch back and
			// forth five times each.
			for (int i = 0; i < 10; i++)
			{
				game.Do("wait " + (3 + i), "tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "wait 1",
					"tap " + Hud + "moreBtnSubset/settingBtn eHUDClick.SettingsClicked", "wait 1",
					"tap " + Hud + "camera/Settings eSettings.LanguageButtonClicked", "wait 1",
					"tap " + Hud + "camera/LanguageSelectPanel eLanguageSelect." + (i % 2 == 0 ? "Chinese" : "English") + "ButtonClicked");
				game.WaitForMainScreen();
			}
			// Eleven is the first load plus one reload for each of the ten switches, counted from
			// server log lines naming ec/f.
			Assert.Equal(11, game.Requests("ec/f"));
			Assert.DoesNotContain("Exception", game.Output.ToString());
		}
	}
}
