/*
 * Drives the game through GameSession commands and checks the kingdom map against the player state
 * held by game.Server. Each test starts its own session and waits for the main screen. It then
 * finds map objects by instance id, which is the key of a server inventory entry and also the name
 * of the object's node under World/isoLayer/isoPropsLayer. Placing, selling and planting are
 * checked both on screen and through the server's request counts and inventory.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The kingdom map: the world built from the inventory, taps, placing, selling, crops.</summary>
	public class KingdomTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Market = "UIRoot/Camera/HUD/camera/Market/";

		/// <summary>
		/// Returns the inventory key of the first entry whose i57 value equals itemId. First throws
		/// if the single player owns no such entry, so the test fails before any tap.
		/// </summary>
		static string Instance(GameSession game, string itemId) =>
			game.Server.Players.Values.Single().Inventory.First(i => i.Value["i57"].ToString() == itemId).Key;

		[Fact]
		public void TheMapHoldsTheInventoryObjectsOnTheTilesTheirPositionsName()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			IsoMap map = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
			// Every inventory entry must have an object on the tile named by its x and y. The
			// object is identified by the InstanceId in its userData.
			foreach (var entry in game.Server.Players.Values.Single().Inventory)
			{
				IsoTile tile = map.getTileAt(Convert.ToInt32(entry.Value["x"]), Convert.ToInt32(entry.Value["y"]));
				Assert.Contains(tile.objects, o => ((mIsoObjectExt)o.userData).InstanceId == entry.Key);
			}
		}

		[Fact]
		public void TappingAnObjectOpensItsMenu()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap World/isoLayer/isoPropsLayer/" + Instance(game, "1001"));
			Assert.Equal("Stone Fountain", game.Seen(Hud + "isoDlgObjTapped/caption"));
		}

		[Fact]
		public void PlacingIsRefusedOnAnOccupiedTileAndDoneOnAFreeOne()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			string plot = Instance(game, "1401");
			var entry = game.Server.Players.Values.Single().Inventory[plot];
			int coins = int.Parse(game.Seen(Hud + "coins"));

			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.BaseClicked", "wait 1");
			Assert.Equal("Farm Plot", game.Seen(Market + "baseMenu/grid/item/name"));
			game.Do("tap " + Market + "baseMenu/grid/item eMarketBaseItemClick.OnClick");

			// on a tile another plot covers, Place does nothing
			game.Do("tap World/tiles/tile_" + entry["x"] + "_" + entry["y"], "tap " + Hud + "isoDlgPrePurchase eIsoDlgTaps.PlaceTap", "wait 2");
			// No dp/ request means the placement was refused in the game itself, before the server
			// was asked.
			Assert.Equal(0, game.Requests("dp/"));

			game.Do("tap World/tiles/tile_2_2", "tap " + Hud + "isoDlgPrePurchase eIsoDlgTaps.PlaceTap", "wait 2");
			Assert.Equal(1, game.Requests("dp/"));
			// The bought plot is read as the inventory's last entry, so this check depends on the
			// server adding new entries at the end.
			var bought = game.Server.Players.Values.Single().Inventory.Last();
			Assert.Equal("1401", bought.Value["i57"].ToString());
			Assert.Equal(2, Convert.ToInt32(bought.Value["x"]));
			Assert.Equal("farm_plot", game.Seen("World/isoLayer/isoPropsLayer/" + bought.Key));
			// The HUD must show exactly 50 fewer coins than it showed before the market opened.
			Assert.Equal((coins - 50).ToString(), game.Seen(Hud + "coins"));
		}

		[Fact]
		public void SellingAnObjectTakesItOffTheMap()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			string fountain = Instance(game, "1001");
			game.Do("tap World/isoLayer/isoPropsLayer/" + fountain, "tap " + Hud + "isoDlgObjTapped eIsoDlgTaps.SellTap");
			Assert.Equal("Sell Stone Fountain for 150 gold?", game.Seen("UIRoot/Camera/Dialogs/SellObjectDlg/description"));

			game.Do("tap UIRoot/Camera/Dialogs/SellObjectDlg eSellObjectDlg.OkClicked", "wait 2");
			Assert.Null(game.MapObject(fountain));
			Assert.DoesNotContain(fountain, game.Server.Players.Values.Single().Inventory.Keys);
		}

		[Fact]
		public void ACropChangesStageOnTickWhenItsTimeIsUp()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			string plot = Instance(game, "1401");
			// The game's clock is the device's: the seed goes in as if 118 seconds ago, 2 before wheat's 120.
			Func<long> now = game.Server.Clock;
			// The lambda calls the saved delegate now rather than game.Server.Clock. By then
			// game.Server.Clock is this lambda, so it would call itself without end.
			game.Server.Clock = () => now() - 118;
			game.Do("tap World/isoLayer/isoPropsLayer/" + plot, "tap " + Hud + "isoDlgObjTapped eIsoDlgTaps.PlantTap", "wait 1",
				"tap " + Hud + "camera/CropMarket/scrollView/CropItem/tapEvent eCropTapped.SeedTapped", "wait 1",
				"tap " + Hud + "camera/PlantDlg ePlantTapped.PlantTapped", "wait 1");
			// The clock is restored straight after planting, so the ripening below runs on the
			// real clock.
			game.Server.Clock = now;
			Assert.Equal("crop_wheat2", game.Seen("World/isoLayer/isoPropsLayer/" + plot));

			var clock = System.Diagnostics.Stopwatch.StartNew();
			// Waits one game second per round, for at most ten seconds of real time, so a crop
			// that never ripens fails the next assertion instead of hanging.
			while (game.Seen("World/isoLayer/isoPropsLayer/" + plot) == "crop_wheat2" && clock.Elapsed.TotalSeconds < 10)
				game.Do("wait 1");
			Assert.Equal("crop_wheat3", game.Seen("World/isoLayer/isoPropsLayer/" + plot));
		}
	}
}
