/*
 * Exercises the player's command language on the phone's screens. This includes an n-th cell named
 * by a #n suffix, slide with a fraction, handler names given after the node, type keyboard for the
 * number pad, and show, which prints a node's children to game.Output. Each test starts its own
 * session and checks the result through Seen, through the live Unity objects found by
 * Host.Player.FindPath, or through the server's inventory.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>What a user does on the phone, through the player's commands: the n-th of several cells, sliders, handlers that take the tapped button, the number pad.</summary>
	public class PlayerTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Market = "UIRoot/Camera/HUD/camera/Market/";

		[Fact]
		public void TheSecondCellOfTheMarketBuysTheSecondItem()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// show lists the grid's children in the output, where the second cell appears indented
			// as item#2.
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.BaseClicked", "wait 1", "show " + Market + "baseMenu/grid");
			Assert.Contains("  item#2", game.Output.ToString());
			Assert.Equal("Cottage", game.Seen(Market + "baseMenu/grid/item#2/name"));

			game.Do("tap " + Market + "baseMenu/grid/item#2 eMarketBaseItemClick.OnClick", "tap World/tiles/tile_2_2",
				"tap " + Hud + "isoDlgPrePurchase eIsoDlgTaps.PlaceTap", "wait 2");
			// The second cell's Cottage reaches the server as the last inventory entry, with i57
			// 1301.
			Assert.Equal("1301", game.Server.Players.Values.Single().Inventory.Last().Value["i57"].ToString());
		}

		[Fact]
		public void EachMarketCellFitsItsOwnImageWhateverTheCellBeforeIt()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.BaseClicked", "wait 1");
			// the farm plot's large picture is shrunk into its cell; the cottage's small one, in the next cell, keeps its size
			Assert.True(Host.Player.FindPath(Market + "baseMenu/grid/item#1/image").transform.localScale.x < 1);
			Assert.Equal(Vector3.one, Host.Player.FindPath(Market + "baseMenu/grid/item#2/image").transform.localScale);
		}

		[Fact]
		public void TheCountSliderBuysTheCountTheDialogShows()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			const string Dialog = "UIRoot/Camera/Dialogs/sellBuyDlg/";
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.ArmyClicked", "wait 1",
				"tap " + Market + "armyMenu eArmyMarketClick.WeaponsTabClicked", "wait 1",
				"tap " + Market + "armyMenu/grid/item eMarketBaseItemClick.OnClick", "wait 1");
			Assert.Equal("1", game.Seen(Dialog + "itemQuantity"));

			// At 0.5 the slider reads 5, and 5 × 100 gives the 500 coins shown; the server then
			// records 5 in the sword's i67.
			game.Do("slide " + Dialog + "slider 0.5");
			Assert.Equal("5", game.Seen(Dialog + "itemQuantity"));
			Assert.Equal("500", game.Seen(Dialog + "coinsCost"));
			game.Do("tap UIRoot/Camera/Dialogs/sellBuyDlg eSellBuyDlg.Buy", "wait 2");
			// Single fails unless exactly one inventory entry has i57 1601.
			var sword = game.Server.Players.Values.Single().Inventory.Values.Single(e => e["i57"].ToString() == "1601");
			Assert.Equal(5, Convert.ToInt32(sword["i67"]));
		}

		[Fact]
		public void AHubButtonOpensItsHubWithAJobOnATileForEachQuest()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// the quests open on the last hub; back from it is its zone
			PlayerPrefs.SetInt("IS_HUB_MAP_OPENED_PREVIOUSLY", 1);
			game.Do("tap " + Hud + "job eHUDClick.JobsClicked", "wait 3", "tap " + Hud + "camera/HubHUD eHubHUD.BackButtonTapped", "wait 3");
			Assert.Equal("Old Mill", game.Seen(Hud + "camera/GreenvaleZone/Button1/hubNameLabel0"));

			game.Do("tap " + Hud + "camera/GreenvaleZone/Button1 eZone.HubTapped", "wait 3");
			var hub = Host.Player.FindPath(Hud + "camera/OldMillHub").GetComponent<rHubMapPanel>();
			// Collects each path tile's job number in path order; tiles without a job hold 0 and
			// are dropped below.
			var tiles = hub.completePathList.Select(t => t.GetComponent<rTile>().jobNumber);
			int quests = Singleton<cHubMapPanel>.Instance.HubSpecificQuests.Count;
			// With N hub quests, the remaining numbers must read 1, 2 … N in order, one tile per
			// quest.
			Assert.Equal(Enumerable.Range(1, quests), tiles.Where(n => n != 0));
		}

		[Fact]
		public void TheNumberPadEntersTheVaultsAmount()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// The vault button is hidden until the more button opens its subset.
			Assert.Null(game.Seen(Hud + "moreBtnSubset/vaultBtn"));
			game.Do("tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "wait 1", "tap " + Hud + "moreBtnSubset/vaultBtn eHUDClick.VaultClicked", "wait 1",
				"tap " + Hud + "camera/Vault/withdrawCountLbl eVault.WithdrawTextClick", "type keyboard 300");
			// The typed digits land in the withdraw label exactly as entered.
			Assert.Equal("300", game.Seen(Hud + "camera/Vault/withdrawCountLbl"));
		}

		[Fact]
		public void AChatLineOfAPlayerWithoutVipShows()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "wait 1", "tap " + Hud + "moreBtnSubset/weChatBtn eHUDClick.ChatClicked", "wait 2",
				"type " + Hud + "camera/Chat/sendChatTextLbl hello there", "tap " + Hud + "camera/Chat/sendChatBtnLbl eChat.sendMessage", "wait 3");
			// The line reads name:text, so only its end is checked.
			Assert.EndsWith(":hello there", game.Seen(Hud + "camera/Chat/chatGrid/chatMessage/chatMessageLbl"));
		}
	}
}
