/*
 * Drives games on a shared server with two prepared players to check the altar of heroes, raids,
 * scouting, battles, chat and news. World builds the server and both players through StartRequests
 * and KingdomRequests. Device writes a device folder whose PlayerPrefs name an existing player, so
 * a session opens as that player. Every session made through Device is disposed with the World
 * before the server stops. Tests tap through the screens, then compare what is shown with the
 * players' state on the server and with the client's cData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GameServerStandIn;
using Xunit;

namespace Tests
{
	/// <summary>The altar of heroes (champions, summoning, enhancing, evolving), the raids, the battle and its news.</summary>
	public class HeroTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string Battle = Camera + "BattlePrefab/";
		/// <summary>
		/// Paths under Raid point into the first cell of the raid list.
		/// </summary>
		const string Raid = Camera + "Raids/grid/RaidsCell#1/";

		/// <summary>
		/// A server with two players past the tutorial: the device's, at level 5 with soldiers, swords and armour, an
		/// Ember Knight leading, another Ember Knight, a Frost Archer and two Stone Wardens; and Rival, with fewer soldiers
		/// in armour and a Frost Archer leading.
		/// </summary>
		sealed class World : IDisposable
		{
			public readonly GameServer Server = new GameServer();
			public readonly PlayerState Me, Rival;
			/// <summary>
			/// Hero ids in the order they were made: index 0 is the first Ember Knight and leader,
			/// index 2 the Frost Archer.
			/// </summary>
			public readonly List<string> MyHeroes;
			readonly List<GameSession> devices = new List<GameSession>();

			public World()
			{
				Server.Start(0);
				// 30 army, 20 of 1601 and 5 of 1701; the inventory test later lists these as Short
				// Sword 20 and Leather Armour 5.
				Me = Player("Aldric", 30, ("1601", 20), ("1701", 5));
				Me.SetStat("i28", 5);
				// i34 starts at exactly ExperienceForLevel(5); the battle test expects it 7 higher
				// afterwards.
				Me.SetStat("i34", StartRequests.ExperienceForLevel(5));
				MyHeroes = new[] { "3001", "3001", "3002", "3003", "3003" }.Select(h => Hero(Me, h)).ToList();
				// Key i2005 is the slot shown as championCardList2; i2001, seen after a move in
				// the first test, is championCardList1.
				Me.Champions["i2005"] = MyHeroes[0];
				Rival = Player("Rival", 10, ("1701", 10));
				Rival.Champions["i2005"] = Hero(Rival, "3002");
			}

			/// <summary>
			/// Creates the player and stores its name under i31 and its army under i15. Then it
			/// adds each item stack at x and y of -1 and drops those two keys from the entry.
			/// </summary>
			PlayerState Player(string name, long army, params (string item, long count)[] stacks)
			{
				PlayerState player = StartRequests.NewPlayer(Server, name);
				player.Stats["i31"] = name;
				player.SetStat("i15", army);
				foreach (var (item, count) in stacks)
				{
					string stack = StartRequests.AddToKingdom(Server, player, item, -1, -1, count);
					player.Inventory[stack].Remove("x");
					player.Inventory[stack].Remove("y");
				}
				return player;
			}

			string Hero(PlayerState player, string item)
			{
				// Ids come from the player's NewId with prefix H; the record is built from the
				// server catalog for that item.
				string id = player.NewId("H");
				player.Heroes[id] = KingdomRequests.NewHero(Server.Catalog, item);
				return id;
			}

			/// <summary>The player's device, on its main screen.</summary>
			public GameSession Device(PlayerState player)
			{
				string dir = Directory.CreateTempSubdirectory("game-test-").FullName;
				// The prefs name the player's UNIQUE_ID and DEVICE_ID and mark an existing player,
				// so the session opens as that player.
				File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), JsonSerializer.Serialize(new Dictionary<string, object>
					{ { "UNIQUE_ID", player.Uid }, { "DEVICE_ID", player.DeviceId }, { "IS_EXISTING_PLAYER", 1 } }));
				// Because the server is passed in, the session will not stop it. Each new session
				// also takes over Server.Log, so Requests counts only what reached the server
				// since this device started.
				var game = new GameSession(server: Server, dataDir: dir);
				devices.Add(game);
				game.WaitForMainScreen();
				return game;
			}

			public void Dispose()
			{
				// Sessions go first, then the server, which none of them own.
				foreach (GameSession game in devices) game.Dispose();
				Server.Stop();
			}
		}

		static void OpenAltar(GameSession game) =>
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Camera + "Market/marketMenu eMarketClick.AltarOfHerosClicked", "wait 1");

		/// <summary>Taps Attack until the battle has no step left, then waits for its end.</summary>
		static void Fight(GameSession game)
		{
			// At most 20 taps, 5 seconds apart, stopping as soon as the end dialog is there; 2
			// more seconds pass after the last.
			for (int step = 0; step < 20 && game.Seen(Battle + "battleEndDialogParent") == null; step++)
				game.Do("tap " + Battle + "attackBtn eBattle.AttackBtnClicked", "wait 5");
			game.Do("wait 2");
		}

		[Fact]
		public void AHeroAssignedToASlotShowsThereAndLeavesTheSlotItHeld()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			// the leader's list: champions first, then by grade, highest first
			game.Do("tap " + Camera + "ChampionsPanel/championCardList2 eChampionCard.ChampionTapped", "wait 1");
			Assert.Equal("Frost Archer", game.Seen(Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#2/heroNameLabel"));
			game.Do("tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#2 eHeroSelectorScreenCard.HeroTapped", "wait 1");
			Assert.Equal("Frost Archer", game.Seen(Camera + "ChampionsPanel/championCardList2/championNameLabel"));

			game.Do("tap " + Camera + "ChampionsPanel/championCardList1 eChampionCard.ChampionTapped", "wait 1",
				"tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1");
			Assert.Equal("Frost Archer", game.Seen(Camera + "ChampionsPanel/championCardList1/championNameLabel"));
			Assert.Equal("Assign", game.Seen(Camera + "ChampionsPanel/championCardList2/guidanceLabel"));
			// Moving the Frost Archer from slot 2 into slot 1 leaves slot 2 empty. The server then
			// keeps a single champion, under i2001. The Ember Knight the archer first replaced
			// holds no slot.
			Assert.Equal(new Dictionary<string, object> { { "i2001", world.MyHeroes[2] } }, world.Me.Champions);
		}

		[Fact]
		public void TheLeaderMovedToAnotherSlotLeavesItsCardWithoutTheInfoButton()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			// The leader's card starts out with an info button.
			Assert.NotNull(game.Seen(Camera + "ChampionsPanel/championCardList2/infoButton"));
			// the left hand's list starts with the champions: the leader
			game.Do("tap " + Camera + "ChampionsPanel/championCardList1 eChampionCard.ChampionTapped", "wait 1",
				"tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1");
			Assert.Equal("Assign", game.Seen(Camera + "ChampionsPanel/championCardList2/guidanceLabel"));
			Assert.Null(game.Seen(Camera + "ChampionsPanel/championCardList2/infoButton"));
			Assert.NotNull(game.Seen(Camera + "ChampionsPanel/championCardList1/infoButton"));
		}

		[Fact]
		public void TheHeroSelectorFillsACardForEachOfEightHeroesAndTheEighthIsAssigned()
		{
			using var world = new World();
			// Three more Stone Wardens make eight heroes.
			for (int i = 0; i < 3; i++) world.Me.Heroes[world.Me.NewId("H")] = KingdomRequests.NewHero(world.Server.Catalog, "3003");
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			// one card a hero, each filled, though the wrap content scrolls over five (maxIndex 4)
			string card = Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#8";
			game.Do("tap " + Camera + "ChampionsPanel/championCardList2 eChampionCard.ChampionTapped", "wait 1");
			Assert.Equal("Stone Warden", game.Seen(card + "/heroNameLabel"));
			game.Do("tap " + card + " eHeroSelectorScreenCard.HeroTapped", "wait 1");
			Assert.Equal("Stone Warden", game.Seen(Camera + "ChampionsPanel/championCardList2/championNameLabel"));
			// The leader slot i2005 now holds a hero whose i57 is 3003.
			Assert.Equal("3003", world.Me.Heroes[(string)world.Me.Champions["i2005"]]["i57"]);
		}

		[Fact]
		public void TheSummonTabSellsCratesShowsTheirOddsAndSummonsForGems()
		{
			using var world = new World();
			// i17 is what gemsLabel shows: 40 gems buy one crate at 30 and leave 10, too few for a
			// second crate.
			world.Me.SetStat("i17", 40);
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			game.Do("tap " + Camera + "AltarMainPanel/summonButton eAltarMainPanel.SummonButtonTapped", "wait 1");
			string cell = Camera + "SummonPanel/grid/SummonCell";
			Assert.Equal("Hero Crate", game.Seen(cell + "/crateName"));
			Assert.Equal("30", game.Seen(cell + "/crateCost"));

			game.Do("tap " + cell + " eSummonCell.summonCrateInfoButtonTapped", "wait 1");
			// Four rows, each joined as title, chance and hero name.
			var odds = Enumerable.Range(0, 4).Select(i => game.Seen(Camera + "SummonCrateInfo/CellList" + i + "/titleLabel") + " "
				+ game.Seen(Camera + "SummonCrateInfo/CellList" + i + "/percentageChanceLabel") + " "
				+ game.Seen(Camera + "SummonCrateInfo/CellList" + i + "/CrateInfoHeroCard/heroName"));
			Assert.Equal(new[] { "Uncommon 100% Ember Knight", "Legendary 2% Sun Queen", "Epic 10% Storm Mage", "Rare 30% Frost Archer" }, odds);
			game.Do("tap " + Camera + "SummonCrateInfo eSummonCrateInfo.CloseButtonTapped", "wait 1");

			game.Do("tap " + cell + " eSummonCell.summonCrateBuyButtonTapped", "wait 1",
				"tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 3");
			Assert.Equal("Ember Knight", game.Seen(Camera + "SummonResult/confirmedHeroesName0"));
			Assert.Equal("10", game.Seen(Camera + "AltarMainPanel/gemsLabel"));
			Assert.True(world.Me.Heroes.Count > world.MyHeroes.Count);
			// After the summon, the client's hero dictionary must hold as many heroes as the
			// server.
			Assert.Equal(world.Me.Heroes.Count, Singleton<cData>.Instance.PlayerData.HeroDictionary.Count);

			game.Do("tap " + Camera + "SummonResult eSummonResult.CloseButtonTapped", "wait 1",
				"tap " + cell + " eSummonCell.summonCrateBuyButtonTapped", "wait 1");
			Assert.Equal("Need more gems", game.Seen("UIRoot/Camera/Dialogs/NeedCurrency/title"));
		}

		[Fact]
		public void EnhancingWithTwoFeedersRaisesTheLevelForGoldAndTheFeedersGo()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			string panel = Camera + "EnhancePanel/", feeders = Camera + "FeederSelectorScreen/";
			game.Do("tap " + Camera + "AltarMainPanel/enhanceButton eAltarMainPanel.EnhanceButtonTapped", "wait 1",
				"tap " + panel + "heroButton eEnhancePanel.HeroToBeEnhancedTapped", "wait 1",
				"tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1",
				"tap " + panel + "feederButton eEnhancePanel.FeederTapped", "wait 1",
				"tap " + feeders + "scrollView/wrapContent/FeederSelectorScreenCard#1 eFeederSelectorScreenCard.FeederTapped",
				"tap " + feeders + "scrollView/wrapContent/FeederSelectorScreenCard#2 eFeederSelectorScreenCard.FeederTapped",
				"tap " + feeders + "doneButton eFeederSelectorScreen.DoneButtonTapped", "wait 1");
			Assert.Equal("120", game.Seen(panel + "enhanceCostValueLabel"));

			game.Do("tap " + panel + "enhanceButton eEnhancePanel.EnhanceButtonTapped", "wait 15");
			Assert.Equal("2", game.Seen(Camera + "EnhancementResultPanel/levelUpdatedValueLabel"));
			// Gold 1000 less the cost of 120 shown for two feeders gives 880.
			Assert.Equal("880", game.Seen(Camera + "AltarMainPanel/goldLabel"));
			// Five heroes less the two feeders leave three, on the server and in the client alike.
			Assert.Equal(3, world.Me.Heroes.Count);
			Assert.Equal(3, Singleton<cData>.Instance.PlayerData.HeroDictionary.Count);
			Assert.Equal(2L, world.Me.Heroes[world.MyHeroes[0]]["i28"]);
		}

		[Fact]
		public void EvolvingWithItsFeederGivesTheEvolvedHeroAndWithTooLittleGoldAsksForMore()
		{
			using var world = new World();
			// i22 is the gold goldLabel shows. The first evolve, of two level-1 heroes, costs 1000
			// + 20 + 20 = 1040, so 2000 falls to 960, under the 1000 the second evolve needs.
			world.Me.SetStat("i22", 2000);
			// A sixth hero, a third Ember Knight, so each of the two evolves has a feeder; the
			// first uses one up and leaves five.
			world.Me.Heroes[world.Me.NewId("H")] = KingdomRequests.NewHero(world.Server.Catalog, "3001");
			GameSession game = world.Device(world.Me);
			OpenAltar(game);
			string panel = Camera + "EvolvePanel/", cards = Camera + "HeroSelectorScreen/scrollView/wrapContent/";
			// Card #1 is tapped twice: once in the list of heroes to evolve and once in the list
			// of feeders.
			void Evolve() => game.Do("tap " + panel + "heroButton eEvolvePanel.HeroToBeEvolvedTapped", "wait 1",
				"tap " + cards + "HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1",
				"tap " + panel + "feederButton eEvolvePanel.FeederTapped", "wait 1",
				"tap " + cards + "HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1",
				"tap " + panel + "evolveButton eEvolvePanel.EvolveButtonTapped", "wait 20");
			game.Do("tap " + Camera + "AltarMainPanel/evolveButton eAltarMainPanel.EvolveButtonTapped", "wait 1");
			Evolve();
			Assert.Equal("Ember Knight+", game.Seen(Camera + "EvolutionResultPanel/evolvedHeroNameLabel"));
			// The leader's i3161 is 2 after evolving and stays 2 when the second evolve is
			// refused.
			Assert.Equal(2L, world.Me.Heroes[world.MyHeroes[0]]["i3161"]);
			Assert.Equal(5, world.Me.Heroes.Count);
			Assert.Equal("960", game.Seen(Camera + "AltarMainPanel/goldLabel"));

			// the evolved leader with the last Ember Knight costs 1000 and 20 a level of each
			game.Do("tap " + Camera + "EvolutionResultPanel eEvolutionResultPanel.CloseButtonTapped", "wait 1");
			Evolve();
			Assert.Equal("Need more gold", game.Seen("UIRoot/Camera/Dialogs/NeedCurrency/title"));
			Assert.Equal(2L, world.Me.Heroes[world.MyHeroes[0]]["i3161"]);
		}

		[Fact]
		public void TheRaidListShowsTheOtherPlayerAndScoutingShowsItsKingdomAndChampions()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2");
			Assert.Equal("Rival", game.Seen(Raid + "playerNameLbl"));
			// Rival's army of 10, as the World set it; with no other player there is no second
			// cell.
			Assert.Equal("10", game.Seen(Raid + "armySizeLbl"));
			Assert.Null(game.Seen(Camera + "Raids/grid/RaidsCell#2"));

			game.Do("tap " + Raid + "scoutBtn eScoutBtnClick.OnClick", "wait 3");
			Assert.Equal("Rival", game.Seen(Camera + "SpyHUD/username"));
			// The client's spy inventory holds the same item keys as Rival's inventory on the
			// server.
			Assert.Equal(world.Rival.Inventory.Keys, Singleton<cData>.Instance.GameData.SpyInventory.Keys);
			game.Do("tap " + Camera + "SpyHUD/chapmions eSpyHUD.ChampionClicked", "wait 1");
			Assert.Equal("Frost Archer", game.Seen(Camera + "ViewChampionsDialog/championCardList2/heroName"));
			// Rival has a champion only under i2005, so the first slot shows an empty name.
			Assert.Equal("", game.Seen(Camera + "ViewChampionsDialog/championCardList1/heroName"));
		}

		[Fact]
		public void AfterAScoutFromTheRaidListATapOnAVisitedBuildingOpensItsInfo()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			// Rival's entry whose i57 is 1301; the map object is tapped by that id after scouting.
			string cottage = world.Rival.Inventory.First(i => i.Value["i57"].ToString() == "1301").Key;
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "scoutBtn eScoutBtnClick.OnClick", "wait 3",
				"tap World/isoLayer/isoPropsLayer/" + cottage, "wait 1");
			Assert.Equal("Cottage", game.Seen(Camera + "IsoInfoDlg/itemName"));
		}

		[Fact]
		public void TheSpyInventoryListsTheScoutedPlayersItemsAndBackHomeThePlayersOwn()
		{
			using var world = new World();
			// Two of item 1602 for Rival; the list shows them as Long Bow 2.
			StartRequests.AddToKingdom(world.Server, world.Rival, "1602", -1, -1, 2);
			GameSession game = world.Device(world.Me);
			// Reads the upper grid's rows, then the lower grid's, pairing each name with the count
			// in the same row.
			string[] Listed() => new[] { "Upper", "Lower" }.SelectMany(row => SocialTests.Rows(Camera + "inventory/inventory" + row + "Grid", "itemName")
				.Zip(SocialTests.Rows(Camera + "inventory/inventory" + row + "Grid", "itemCount"), (name, count) => name + " " + count)).ToArray();
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "scoutBtn eScoutBtnClick.OnClick", "wait 3",
				"tap " + Camera + "SpyHUD eSpyHUD.ProfileClicked", "wait 3");
			Assert.Equal(new[] { "Long Bow 2", "Leather Armour 10" }, Listed());
			// Escape closes the list and Back leaves the scouted kingdom; the inventory then lists
			// the player's own items.
			game.Do("key escape", "wait 1", "tap " + Camera + "SpyHUD eSpyHUD.BackClicked", "wait 3", "tap " + Hud + " eHUDClick.inventoryBtnClicked", "wait 3");
			Assert.Equal(new[] { "Short Sword 20", "Leather Armour 5" }, Listed());
		}

		[Fact]
		public void AChatLinesChampionsAreTheWritersChampionsBySlot()
		{
			using var world = new World();
			// The chat line names Rival by the same i31 name the World gave.
			world.Server.WorldChat.Add(new Dictionary<string, object> { { "i31", "Rival" }, { "i371", "hello" }, { "i59", world.Server.Now.ToString() }, { "i28", 1L }, { "i3290", 0L } });
			GameSession game = world.Device(world.Me);
			string chat = Camera + "Chat/";
			game.Do("tap " + Hud + "moreBtn eHUDClick.MoreBtnClicked", "tap " + Hud + "moreBtnSubset/weChatBtn eHUDClick.ChatClicked", "wait 10",
				"tap " + chat + "chatGrid/chatMessage eChatMessage.OnClick", "wait 1", "tap " + chat + "userInfoDialog/championsBtnLbl eChat.viewChampion", "wait 1");
			Assert.Equal("Frost Archer", game.Seen(Camera + "ViewChampionsDialog/championCardList2/heroName"));
			Assert.Equal("", game.Seen(Camera + "ViewChampionsDialog/championCardList1/heroName"));
			// One champions request, counted only since this device started.
			Assert.Equal(1, game.Requests("opponent/opponent_champions/"));
		}

		[Fact]
		public void AnAttackPlaysItsStepsAndTheResultPaysTheRewardsTheReplyGives()
		{
			using var world = new World();
			GameSession game = world.Device(world.Me);
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "attackBtn eAttackBtnClick.OnClick", "wait 2");
			Assert.Equal("Rival", game.Seen(Battle + "defenderNameLbl"));
			Assert.Equal("4", game.Seen(Hud + "stamina"));

			// the army info shows both armies and the equipment each side brings
			Assert.Null(game.Seen(Battle + "armyInfo"));
			game.Do("tap " + Battle + "armyInfoBtnLbl eBattle.ArmyInfoClicked", "wait 1");
			Assert.Equal("30", game.Seen(Battle + "armyInfo/attackerArmySize_value"));
			Assert.Equal("10", game.Seen(Battle + "armyInfo/defenderArmySize_value"));
			// 25 pieces of equipment: the 20 swords and the 5 armour.
			Assert.Equal("25", game.Seen(Battle + "armyInfo/attackerEquipmentUsed_value"));
			Assert.Equal("x20", game.Seen(Battle + "armyInfo/attackerGrid/itemArmyInfo#1/itemCount"));
			game.Do("tap " + Battle + "armyInfo eArmyInfo.closeBtnClick", "wait 1");

			Fight(game);
			Assert.NotEqual("100/100", game.Seen(Battle + "defenderHealthLbl"));
			Assert.Equal("100", game.Seen(Battle + "battleEndDialogParent/battleEndCoinsLbl"));
			Assert.Equal("+10", game.Seen(Battle + "battleEndDialogParent/battleEndHonorPointsLbl"));
			// The 1000 starting coins plus the 100 won make 1100.
			Assert.Equal("1100", game.Seen(Hud + "coins"));
			Assert.Equal(world.Me.Stat("i34"), Singleton<cData>.Instance.PlayerData.Experience);
			Assert.Equal(StartRequests.ExperienceForLevel(5) + 7, world.Me.Stat("i34"));
			// Rival's gold i22 drops by the 100 the attacker won, from 1000 to 900.
			Assert.Equal(900, world.Rival.Stat("i22"));

			game.Do("tap " + Battle + "battleEndDialogParent/battleEndDoneBtn eBattle.DoneBtnClicked", "wait 2");
			// Done closes the battle and returns to the raid list, with Rival still in it.
			Assert.Null(game.Seen(Battle));
			Assert.Equal("Rival", game.Seen(Raid + "playerNameLbl"));
		}

		[Fact]
		public void FleeingAfterTheFirstStepEndsTheBattleAsALossForStaminaAndHonour()
		{
			using var world = new World();
			world.Me.SetStat("i3245", 20);
			GameSession game = world.Device(world.Me);
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "attackBtn eAttackBtnClick.OnClick", "wait 2",
				"tap " + Battle + "attackBtn eBattle.AttackBtnClicked", "wait 12",
				"tap " + Battle + "fleeBtnLbl eBattle.FleeBtnClicked", "wait 1");
			// i3245 starts at 20 and loses the 3 this dialog names, ending at 17; the honour line
			// also shows -3.
			Assert.Equal("3", game.Seen(Battle + "fleeDialogAfterFirstAttack/fleeDialogAfterFirstAttack_HPLose_Text"));
			game.Do("tap " + Battle + "fleeDialogAfterFirstAttack eBattle.ContinueFleeBtnClicked", "wait 2");
			Assert.Equal("-3", game.Seen(Battle + "battleEndDialogParent/battleEndHonorPointsLbl"));
			Assert.Equal("3", game.Seen(Hud + "stamina"));
			Assert.Equal(17, world.Me.Stat("i3245"));
			// Fleeing still submits the battle to the server.
			Assert.Contains(" battle/submit_battle/" + world.Me.Uid + "/", game.ServerLog.ToString());
		}

		[Fact]
		public void RaidsAskForALeaderAndAnAttackForStamina()
		{
			using var world = new World();
			world.Me.Champions.Clear();
			// With no champions, the attack stops at a dialog that leads to the altar. With i16 at
			// 0, the attack made after assigning a champion stops at the refill dialog, and no
			// battle request reaches the server.
			world.Me.SetStat("i16", 0);
			GameSession game = world.Device(world.Me);
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 1");
			Assert.Equal("You have no champion to fight with.", game.Seen("UIRoot/Camera/CommonDialog/text"));
			game.Do("tap UIRoot/Camera/CommonDialog eCommonDialog.CommonDialogButtonTapped", "wait 1");
			Assert.Equal("Altar of heroes", game.Seen(Camera + "AltarMainPanel/titleLabel"));

			game.Do("tap " + Camera + "ChampionsPanel/championCardList2 eChampionCard.ChampionTapped", "wait 1",
				"tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard#1 eHeroSelectorScreenCard.HeroTapped", "wait 1",
				"tap " + Camera + "AltarMainPanel/closeButton eAltarMainPanel.CloseButtonTapped", "wait 1",
				"tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "attackBtn eAttackBtnClick.OnClick", "wait 1");
			Assert.NotNull(game.Seen(Camera + "RefillDialog"));
			Assert.Equal(0, game.Requests("battle/"));
		}

		[Fact]
		public void TheDefendersNewsShowsTheAttackAndItsRevengeAttacksBack()
		{
			using var world = new World();
			// The attacker's session is disposed at the end of this block, while the server stays
			// up with the World for Rival's device.
			using (GameSession attacker = world.Device(world.Me))
			{
				attacker.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2", "tap " + Raid + "attackBtn eAttackBtnClick.OnClick", "wait 2");
				Fight(attacker);
			}
			GameSession game = world.Device(world.Rival);
			game.Do("tap " + Hud + "newsNotification eHUDClick.InboxClicked", "wait 1",
				"tap " + Camera + "Inbox eInbox.ShowNewsList", "wait 1");
			string news = Camera + "Inbox/newsGrid/NewsCell";
			Assert.Contains("Aldric", game.Seen(news + "/headlineLbl"));
			Assert.Contains("Lost the fight", game.Seen(news + "/headlineLbl"));
			// The news shows the 100 coins the attacker won as lost.
			Assert.Equal("-100", game.Seen(news + "/coinsLostLbl"));

			game.Do("tap " + news + " eNewsItem.AttackUser", "wait 3");
			Assert.Equal("Aldric", game.Seen(Camera + "SpyHUD/username"));
			game.Do("tap " + Camera + "SpyHUD/attackBtn eSpyHUD.AttackClicked", "wait 2");
			Assert.Equal("Aldric", game.Seen(Battle + "defenderNameLbl"));
			// Exactly one perform_battle since Rival's device started: the revenge attack.
			Assert.Equal(1, game.Requests("battle/perform_battle"));
		}
	}
}
