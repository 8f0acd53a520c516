/*
 * Checks the game's purchase screens against the server's state. It covers gem, gold and offer
 * packs bought through Unibiller, VIP and specials purchases paid in gems, the vault's deposit and
 * withdrawal, and army and vehicle items. Each test starts a new session whose player begins with
 * 20 gems and 1000 coins, as the assertions' sums show, so the expected balances below are that
 * start plus or minus a price. Server-side results are read through Player, through request counts
 * by path prefix and through the player's numbered stats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tests
{
	/// <summary>The premium market (gem and gold packs), the offer, the VIP screens and market, the specials crates, the vault, the army's scores and the vehicles' prices.</summary>
	public class MarketTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string Market = "UIRoot/Camera/HUD/camera/Market/";
		const string Premium = "UIRoot/Camera/HUD/camera/PremiumMarketPrefab/";

		/// <summary>
		/// Single fails if the server holds anything other than exactly one player.
		/// </summary>
		static GameServerStandIn.PlayerState Player(GameSession game) => game.Server.Players.Values.Single();

		[Fact]
		public void AGemPackIsCancelledByTheStoreUnlessPaidAndAPaidOneAddsItsGemsAndRaisesTheVipTier()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "diamonds eHUDClick.DiamondsClicked", "wait 1");
			Assert.Equal("Bag of Gems", game.Seen(Premium + "GemsMarket/gemsItem3/itemName"));
			Assert.Equal("700 gems", game.Seen(Premium + "GemsMarket/gemsItem3/itemValue"));
			Assert.Equal("Vault of Gems", game.Seen(Premium + "GemsMarket/gemsItem6/itemName"));

			// Unarmed, the store cancels the purchase: no dap/ request reaches the server and the
			// balance stays at 20.
			game.Do("tap " + Premium + "GemsMarket/gemsItem3 ePremiumItemBuy.Buy", "wait 2");
			Assert.Equal(0, game.Requests("dap/"));
			Assert.Equal("20", game.Seen(Hud + "diamonds"));

			// Both the store's next purchase and the server's next receipt are armed before this
			// second tap; 20 + 700 gives the 720 below.
			Unibiller.ArmNextPurchaseForTest(true);
			game.Server.ArmNextReceiptForTest();
			game.Do("tap " + Premium + "GemsMarket/gemsItem3 ePremiumItemBuy.Buy", "wait 2");
			Assert.Equal("720", game.Seen(Hud + "diamonds"));
			Assert.Equal("You bought 700 gems.", game.Seen("UIRoot/Camera/CommonDialog/text"));
			game.Do("tap UIRoot/Camera/CommonDialog eCommonDialog.CommonDialogButtonTapped", "wait 1");
			Assert.Equal("You reached VIP tier 1!", game.Seen(Camera + "VipTierUpDialog/toptext"));
			// The server's i3290 stat must match the tier the dialog names.
			Assert.Equal(1, Player(game).Stat("i3290"));
		}

		[Fact]
		public void AReceiptWrittenByHandIntoThePrefsGrantsNothing()
		{
			// A fresh temp folder serves as the data dir, so the prefs file written here is what
			// the game finds at start.
			string dir = Directory.CreateTempSubdirectory("game-test-").FullName;
			string receipt = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				{ "json", JsonSerializer.Serialize(new Dictionary<string, object> { { "orderId", "GPA.1" }, { "productId", "gems.pack6" } }) }, { "signature", "made up" }
			});
			// The prefs hold a pending purchase of gems.pack6 whose receipt signature is the
			// literal text made up.
			File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), JsonSerializer.Serialize(new Dictionary<string, object>
				{ { "PENDING_PURCHASE_ID", "gems.pack6" }, { "PENDING_PURCHASE_RECEIPT", receipt }, { "PENDING_PURCHASE_TRANSACTIONID", "GPA.1" } }));
			using var game = new GameSession(dataDir: dir);
			// No main screen is awaited; instead the test waits, with a limit of 90, for the game
			// to send the pending purchase as one dap/ request.
			Assert.True(game.WaitUntil(() => game.Requests("dap/") == 1, 90));
			game.Do("wait 2");
			// After two more game seconds the server must have granted nothing: i17 is still 20
			// and i3290 is still 0.
			Assert.Equal(20, Player(game).Stat("i17"));
			Assert.Equal(0, Player(game).Stat("i3290"));
		}

		[Fact]
		public void AGoldPackTradesItsGemsForItsGoldAndAskForMoreGemsWhenShort()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "coins eHUDClick.CoinsClicked", "wait 1");
			Assert.Equal("1000 gold", game.Seen(Premium + "GoldMarket/goldItem1/itemValue"));
			// a gem pack the store cancelled first is not what the gold's success tells of
			game.Do("tap " + Premium + "gemsTab ePremiumMarket.GemsTabClicked", "tap " + Premium + "GemsMarket/gemsItem1 ePremiumItemBuy.Buy", "wait 1",
				"tap " + Premium + "goldTab ePremiumMarket.GoldTabClicked", "tap " + Premium + "GoldMarket/goldItem1 ePremiumItemBuy.Buy", "wait 2");
			// Gold item 1 costs 10 gems, so 20 - 10 = 10 gems are left and the coins read 1000 +
			// 1000 = 2000.
			Assert.Equal("10", game.Seen(Hud + "diamonds"));
			Assert.Equal("2000", game.Seen(Hud + "coins"));
			Assert.Equal("You bought 1000 gold.", game.Seen("UIRoot/Camera/CommonDialog/text"));

			// With 10 gems left, gold item 2 opens the need-more-gems dialog, and one lc/ request
			// is counted.
			game.Do("tap UIRoot/Camera/CommonDialog eCommonDialog.CommonDialogButtonTapped", "tap " + Premium + "GoldMarket/goldItem2 ePremiumItemBuy.Buy", "wait 2");
			Assert.Equal("Need more gems", game.Seen("UIRoot/Camera/Dialogs/NeedCurrency/title"));
			Assert.Equal(1, game.Requests("lc/"));
		}

		[Fact]
		public void TheOfferIconOpensTheOfferWithItsRewardsAndPriceAndAPaidOneGivesThem()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			Assert.Equal("Starter Offer", game.Seen(Hud + "offerIcon/titleLbl"));
			game.Do("tap " + Hud + "offerIcon eHUDClick.OfferClicked", "wait 1");
			Assert.Equal("Starter Offer", game.Seen(Camera + "OffersPrefab/titleLbl"));
			Assert.Equal("X100", game.Seen(Camera + "OffersPrefab/item2/itemCount"));
			Assert.Equal("X5000", game.Seen(Camera + "OffersPrefab/item4/itemCount"));
			// The price label shows Unibiller's plain price string rather than a figure of its
			// own.
			Assert.Equal(Unibiller.PlainPrice, game.Seen(Camera + "OffersPrefab/priceLbl"));

			Unibiller.ArmNextPurchaseForTest(true);
			game.Server.ArmNextReceiptForTest();
			game.Do("tap " + Camera + "OffersPrefab eOffers.BuyBtnClicked", "wait 2");
			Assert.Equal("Offer purchased", game.Seen(Camera + "OffersPrefab/successDialog/successDialogText"));
			// The offer gives 100 gems and 5000 coins: 20 + 100 = 120 and 1000 + 5000 = 6000.
			Assert.Equal("120", game.Seen(Hud + "diamonds"));
			Assert.Equal("6000", game.Seen(Hud + "coins"));
			// A bought offer takes its icon off the HUD, so Seen returns null.
			Assert.Null(game.Seen(Hud + "offerIcon"));
		}

		[Fact]
		public void TheVipTabsOpenAndItsMarketSellsAHeroUpToItsMaxCount()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			const string Vip = "UIRoot/Camera/HUD/camera/VipMarket/";
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.VipClicked", "wait 1",
				"tap " + Vip + "vipDetailTab eVipClick.VipRewardTabClicked", "wait 1");
			Assert.Equal("V15", game.Seen(Vip + "verticalScrollGrid/item#15/badgeNumberLbl"));

			game.Do("tap " + Vip + "vipMarketTab eVipClick.VipMarketTabClicked", "wait 1");
			Assert.Equal("Storm Warden", game.Seen(Vip + "grid/item#1/name"));
			game.Do("tap " + Vip + "grid/item#1 eMarketBaseItemClick.OnClick", "wait 2");
			// The hero with i57 3501 reaches the server, and the 15-gem price leaves 20 - 15 = 5
			// gems.
			Assert.Contains(Player(game).Heroes.Values, h => h["i57"].ToString() == "3501");
			Assert.Equal("5", game.Seen(Hud + "diamonds"));

			// A second buy of the same hero must be refused: still one dph/ request and one hero,
			// with no error reported to the server.
			game.Do("tap " + Vip + "grid/item#1 eMarketBaseItemClick.OnClick", "wait 2", "tap " + Vip + "vipMainTab eVipClick.VipMainTabClicked", "wait 1");
			Assert.Equal(1, game.Requests("dph/"));
			Assert.Single(Player(game).Heroes);
			Assert.Equal("V0", game.Seen(Vip + "currentTierBadgeNumber"));
			Assert.Empty(game.Server.ErrorReports);
		}

		[Fact]
		public void ASpecialsCrateGivesOneOfItsItemsAndItsItemsOpenTheirDetails()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.BoostsClicked", "wait 1",
				"tap " + Market + "expansionMenu eExpansionClick.SpecialsTabClicked", "wait 1");
			Assert.Equal("Supply Crate", game.Seen(Market + "expansionMenu/grid/specialsCrate/crateNameLbl"));
			// The crate costs 15 gems, so one purchase leaves 20 - 15 = 5.
			Assert.Equal("15", game.Seen(Market + "expansionMenu/grid/specialsCrate/crateCostLbl"));

			game.Do("tap " + Market + "expansionMenu/grid/specialsCrate eSpecialsCrate.Buy", "wait 1",
				"tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 2");
			string[] items = { "Short Sword", "Long Bow", "Leather Armour", "Iron Shield", "Stone Fountain", "Golden Statue" };
			// The crate's pick is not fixed, so only membership in its item list is checked.
			Assert.Contains(game.Seen(Camera + "crateItemPurchaseSingleDlg/name"), items);
			Assert.Equal("5", game.Seen(Hud + "diamonds"));

			game.Do("tap " + Camera + "crateItemPurchaseSingleDlg eCrateItemPurchaseDlg.Close",
				"tap " + Market + "expansionMenu/grid/specialsCrate eSpecialsCrate.OpenDetail", "wait 2",
				"tap " + Camera + "specialsCrateDetail/uncommonItems/crateItem#2 eSpecialsCrateItem.OnClick", "wait 1");
			Assert.Equal("Leather Armour", game.Seen("UIRoot/Camera/Dialogs/crateItemInfoDlg/itemName"));
			Assert.Equal("5", game.Seen("UIRoot/Camera/Dialogs/crateItemInfoDlg/defenceCount"));
		}

		[Fact]
		public void TheVaultKeepsItsFeeOnADepositAndRefusesToWithdrawMoreThanItHolds()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			const string Vault = "UIRoot/Camera/HUD/camera/Vault";
			game.Do("tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "wait 1", "tap " + Hud + "moreBtnSubset/vaultBtn eHUDClick.VaultClicked", "wait 1",
				"tap " + Vault + "/depositCountLbl eVault.DepositTextClick", "type keyboard 500", "tap " + Vault + " eVault.Deposit", "wait 2");
			// Depositing 500 of the 1000 coins leaves 500 on the HUD and 450 in the vault; the
			// other 50 are kept as a fee.
			Assert.Equal("500", game.Seen(Hud + "coins"));
			Assert.Equal("450", game.Seen(Vault + "/goldCountVaultedLbl"));

			game.Do("tap " + Camera + "CommonDialog eCommonDialog.CommonDialogButtonTapped",
				"tap " + Vault + "/withdrawCountLbl eVault.WithdrawTextClick", "type keyboard 1000", "tap " + Vault + " eVault.Withdraw", "wait 2");
			// A withdrawal of 1000, more than the 450 vaulted, is refused, and the coins stay at
			// 500.
			Assert.Equal("Please enter a valid amount.", game.Seen(Camera + "CommonDialog/text"));
			Assert.Equal("500", game.Seen(Hud + "coins"));

			game.Do("tap " + Camera + "CommonDialog eCommonDialog.CommonDialogButtonTapped",
				"tap " + Vault + "/withdrawCountLbl eVault.WithdrawTextClick", "type keyboard 300", "tap " + Vault + " eVault.Withdraw", "wait 2");
			Assert.Equal("800", game.Seen(Hud + "coins"));
			// Withdrawing 300 gives 500 + 300 = 800 coins and leaves 450 - 300 = 150 in the
			// server's i172 stat.
			Assert.Equal(150, Player(game).Stat("i172"));
		}

		[Fact]
		public void ASwordTheSoldiersCarryAddsToTheAttackUntilItIsSold()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.ArmyClicked", "wait 1",
				"tap " + Market + "armyMenu eArmyMarketClick.SoldiersTabClicked", "wait 1", "tap " + Market + "armyMenu eArmyMarketClick.PurchaseSoldiers", "wait 1",
				"slide UIRoot/Camera/Dialogs/BuySoldiersDlg/slider 0.1", "tap UIRoot/Camera/Dialogs/BuySoldiersDlg eBuySoldiersDlg.Buy", "wait 2",
				"tap " + Market + "armyMenu eArmyMarketClick.WeaponsTabClicked", "wait 1",
				"tap " + Market + "armyMenu/grid/item eMarketBaseItemClick.OnClick", "wait 1", "tap UIRoot/Camera/Dialogs/sellBuyDlg eSellBuyDlg.Buy", "wait 2");
			// The slider at 0.1 buys the soldiers counted in the army label, and one bought sword
			// brings the attack to 4.
			Assert.Equal("2", game.Seen(Market + "armyMenu/armyLabel"));
			Assert.Equal("4", game.Seen(Market + "armyMenu/attackLabel"));

			game.Do("tap " + Market + "armyMenu/grid/item eMarketBaseItemClick.OnClick", "wait 1", "tap UIRoot/Camera/Dialogs/sellBuyDlg eSellBuyDlg.Sell", "wait 2");
			// Selling the sword takes the attack back to 0.
			Assert.Equal("0", game.Seen(Market + "armyMenu/attackLabel"));
		}

		[Fact]
		public void AnArmyBuildingRaisesTheArmyCapacityBySoMuch()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			const string Dialogs = "UIRoot/Camera/Dialogs/";
			// These taps open the buy-soldiers dialog and run twice: once before the building is
			// placed and once after.
			string[] soldiers = { "tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.ArmyClicked", "wait 1",
				"tap " + Market + "armyMenu eArmyMarketClick.SoldiersTabClicked", "wait 1", "tap " + Market + "armyMenu eArmyMarketClick.PurchaseSoldiers", "wait 1" };
			game.Do(soldiers);
			game.Do("slide " + Dialogs + "BuySoldiersDlg/slider 1", "tap " + Dialogs + "BuySoldiersDlg eBuySoldiersDlg.Buy", "wait 2",
				"tap " + Market + "armyMenu eArmyMarketClick.PurchaseSoldiers", "wait 1");
			// With the slider at 1 the army fills to 10 of 10, so the next purchase opens the
			// low-capacity dialog instead.
			Assert.Equal("10/10", game.Seen(Dialogs + "LowArmyCapacityDlg/countLbl"));

			game.Do("tap " + Dialogs + "LowArmyCapacityDlg eLowArmyCapacityDlg.Ok", "wait 1",
				"tap " + Market + "baseMenu/grid/item#2 eMarketBaseItemClick.OnClick", "wait 1", "tap World/tiles/tile_2_2",
				"tap " + Hud + "isoDlgPrePurchase eIsoDlgTaps.PlaceTap", "wait 2");
			game.Do(soldiers);
			// The base menu's second item, placed on tile 2_2, lifts the capacity from 10 to 20.
			Assert.Equal("10/20", game.Seen(Dialogs + "BuySoldiersDlg/itemCount"));
		}

		[Fact]
		public void AVehicleCostsTheGemsItsBuyDialogShows()
		{
			GameServerStandIn.GameServer server;
			string dir;
			using (var first = new GameSession())
			{
				first.WaitForMainScreen();
				// i28 is set to 2 on the server, then the game is started again on the same server
				// and folder; that second session is the one whose buy dialog is checked.
				Player(first).SetStat("i28", 2);
				server = first.Server;
				dir = first.DataDir;
				using var game = new GameSession(server: server, dataDir: dir);
				game.WaitForMainScreen();
				game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Market + "marketMenu eMarketClick.ArmyClicked", "wait 1",
					"tap " + Market + "armyMenu eArmyMarketClick.VehiclesTabClicked", "wait 1",
					"tap " + Market + "armyMenu/grid/item#1 eMarketBaseItemClick.OnClick", "wait 1");
				// The buy dialog asks 20 gems; after placing, 20 - 20 = 0 gems remain and the
				// coins stay at 1000.
				Assert.Equal("20", game.Seen("UIRoot/Camera/Dialogs/sellBuyDlg/diamondsCost"));

				game.Do("tap UIRoot/Camera/Dialogs/sellBuyDlg eSellBuyDlg.Buy", "wait 1", "tap World/tiles/tile_2_2",
					"tap " + Hud + "isoDlgPrePurchase eIsoDlgTaps.PlaceTap", "wait 2");
				Assert.Equal("1801", Player(game).Inventory.Last().Value["i57"].ToString());
				Assert.Equal("0", game.Seen(Hud + "diamonds"));
				Assert.Equal("1000", game.Seen(Hud + "coins"));
			}
		}
	}
}
