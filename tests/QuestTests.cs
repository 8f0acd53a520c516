using System.Linq;
using GameServerStandIn;
using Host;
using Xunit;

namespace Tests
{
	/// <summary>Quests: the quest map, doing a quest, its reward, the hub's chest, the energy refill, the need-soldiers dialog.</summary>
	public class QuestTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string HubHud = "UIRoot/Camera/HUD/camera/HubHUD/";
		/// <summary>
		/// The HubHUD's do-quest tap, passed as a command to game.Do; each use is one try of the
		/// quest currently selected.
		/// </summary>
		const string Do = "tap UIRoot/Camera/HUD/camera/HubHUD eHubHUD.DoQuestButtonTapped";

		/// <summary>Quests, Greenvale, its hub n (map prefab "hub"), then the tile of the hub's quest q.</summary>
		static void OpenQuest(GameSession game, int n, string hub, int q)
		{
			// Always enters through continent 0, zone 1, so n and q only pick among Greenvale's
			// hubs and the tile list of the hub prefab named by hub. The waits let each screen
			// finish opening before the next tap.
			game.Do("tap " + Hud + "job eHUDClick.JobsClicked", "wait 3", "tap " + Camera + "Continents/continents0/Zone1Button eContinent.ZoneTapped", "wait 3",
				"tap " + Camera + "GreenvaleZone/Button" + n + " eZone.HubTapped", "wait 3", "tap " + Camera + hub + "/completePathList" + q, "wait 3");
		}

		/// <summary>
		/// Single throws unless the server holds exactly one player, so the tests rely on that.
		/// </summary>
		static PlayerState Saved(GameSession game) => game.Server.Players.Values.Single();

		[Fact]
		public void TheQuestMapShowsAContinentsFourZonesAZonesHubsAndAHubsMap()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "job eHUDClick.JobsClicked", "wait 3");
			// The continent index appears twice in the path, once in the continent folder and once
			// at the end of the label name, e.g. continent 1, zone 3 gives
			// continents1/Zone3Button/zone3NameLabelList1.
			string Zone(int continent, int n) => game.Seen(Camera + "Continents/continents" + continent + "/Zone" + n + "Button/zone" + n + "NameLabelList" + continent);
			Assert.Equal(new[] { "Greenvale", "Misty Hills", "Sunken Marsh", "Iron Pass" }, Enumerable.Range(1, 4).Select(n => Zone(0, n)));

			game.Do("tap " + Camera + "Continents/continents0/Zone1Button eContinent.ZoneTapped", "wait 3");
			Assert.Equal("Old Mill", game.Seen(Camera + "GreenvaleZone/Button1/hubNameLabel0"));
			Assert.Equal("Watchtower", game.Seen(Camera + "GreenvaleZone/Button2/hubNameLabel1"));

			// back to the continent, on to the next one
			game.Do("tap " + Camera + "GreenvaleZone eZone.BackButtonTapped", "wait 1", "tap " + Camera + "Continents/nextButton eContinent.NextArrowTapped");
			Assert.Equal(new[] { "Grey Cliffs", "Frostmere", "Old Quarry", "High Keep" }, Enumerable.Range(1, 4).Select(n => Zone(1, n)));

			game.Do("tap " + Camera + "Continents/previousButton eContinent.PreviousArrowTapped", "tap " + Camera + "Continents/continents0/Zone1Button eContinent.ZoneTapped", "wait 3",
				"tap " + Camera + "GreenvaleZone/Button1 eZone.HubTapped", "wait 3");
			Assert.NotNull(game.Seen(Camera + "OldMillHub/completePathList1"));
			// A hub opens with full energy here, which the later energy checks count down from.
			Assert.Equal("10/10", game.Seen(HubHud + "playerEnergy"));
		}

		[Fact]
		public void TappingAQuestsTileWalksThereAndDoingTheQuestPaysForItsEnergy()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenQuest(game, 1, "OldMillHub", 2);
			// Walking there leaves the character at the tile's local position.
			Assert.Equal(Player.FindPath(Camera + "OldMillHub/completePathList2").transform.localPosition,
				Player.FindPath(Camera + "OldMillHub/character").transform.localPosition);
			Assert.Equal("Repair the Mill", game.Seen(HubHud + "questName"));
			Assert.Equal("x 2", game.Seen(HubHud + "requiredEnergyLabel"));

			game.Do(Do, "wait 6");
			// One try costs the 2 shown on the label: 10 becomes 8, and progress moves by a third,
			// printed as 33%.
			Assert.Equal("8/10", game.Seen(HubHud + "playerEnergy"));
			Assert.Equal("33%", game.Seen(HubHud + "questProgressLabel"));
			Assert.Equal("1050", game.Seen(HubHud + "playerGold"));
			Assert.Equal("+5 experience", game.Seen(HubHud + "rewardedExp"));
			Assert.Equal(5, Saved(game).Stat("i34"));
		}

		[Fact]
		public void AMasteredQuestShowsItsRewardAndAMasteredHubOpensItsChest()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenQuest(game, 1, "OldMillHub", 1);
			// Two tries master quest 1; the longer second wait leaves time for the reward panel to
			// open.
			game.Do(Do, "wait 6", Do, "wait 10");
			Assert.Equal("Ember Knight", game.Seen(Camera + "QuestRewardPanel/heroNameLabel"));

			game.Do("tap " + Camera + "QuestRewardPanel eQuestRewardPanel.CloseButtonTapped", "wait 2", "tap " + Camera + "OldMillHub/completePathList2", "wait 3",
				Do, "wait 6", Do, "wait 6", Do, "wait 10");
			Assert.Equal("100 Gold", game.Seen(Camera + "QuestRewardPanel/rewardLabel"));

			game.Do("tap " + Camera + "QuestRewardPanel eQuestRewardPanel.CloseButtonTapped", "wait 3",
				"tap " + Camera + "HubCompletionView/chestButton eHubCompletionView.ChestTapped", "wait 2");
			Assert.Equal("5 gems", game.Seen(Camera + "HubCompletionView/rewardLabel"));
			// 20 gems, the hub's 5 and the 5 of the goal "Finish the Old Mill"
			Assert.Equal("30", game.Seen(HubHud + "playerGems"));
			game.Do("tap " + Camera + "HubCompletionView/rewardGemCloseButton eHubCompletionView.RewardGemTapped", "wait 2");
			Assert.Equal("Frost Archer", game.Seen(Camera + "HubCompletionView/heroNameLabel"));
			// Ember Knight from quest 1 and Frost Archer from the chest.
			Assert.Equal(2, Saved(game).Heroes.Count);
		}

		[Fact]
		public void AMasteredQuestsTileShowsTheCompletedMarkInsteadOfTheUnlockedOne()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenQuest(game, 1, "OldMillHub", 1);
			string tile = Camera + "OldMillHub/completePathList1/";
			Assert.NotNull(game.Seen(tile + "jobUnlockedWatermark"));
			game.Do(Do, "wait 6", Do, "wait 10");
			Assert.NotNull(game.Seen(tile + "jobCompletedWatermark"));
			Assert.Null(game.Seen(tile + "jobUnlockedWatermark"));
		}

		[Fact]
		public void EachHubKeepsItsOwnHeroPosition()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// level 10 opens Grey Cliffs, the next continent's first zone
			Saved(game).SetStat("i28", 10);
			// The wait lets the player pick up the raised level from the server before the map is
			// opened.
			game.Do("wait 45");
			OpenQuest(game, 2, "WatchtowerHub", 2);
			game.Do("tap " + HubHud + " eHubHUD.BackButtonTapped", "wait 2", "tap " + Camera + "GreenvaleZone eZone.BackButtonTapped", "wait 1",
				"tap " + Camera + "Continents/nextButton eContinent.NextArrowTapped", "tap " + Camera + "Continents/continents1/Zone1Button eContinent.ZoneTapped", "wait 3",
				"tap " + Camera + "GreyCliffsZone/Button1 eZone.HubTapped", "wait 3");
			// A hub not yet visited puts the character on its first tile, while the Watchtower
			// kept its second.
			Assert.Equal(Player.FindPath(Camera + "GullHarborHub/completePathList0").transform.localPosition,
				Player.FindPath(Camera + "GullHarborHub/character").transform.localPosition);
		}

		[Fact]
		public void TooLittleEnergyOpensTheRefillWhichGemsPayFor()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenQuest(game, 2, "WatchtowerHub", 1);
			// the gems spent elsewhere, as the next poll tells
			Saved(game).SetStat("i17", 3);
			// One try leaves 4 of 10 energy, too little for the second try, which opens the refill
			// instead.
			game.Do("wait 45", Do, "wait 6", Do, "wait 1");
			Assert.Equal("4/10", game.Seen(HubHud + "playerEnergy"));
			// The price of 5 is more than the 3 gems held, so Buy opens the need-currency dialog.
			Assert.Equal("5", game.Seen(Camera + "RefillDialog/value_price_Lbl"));
			game.Do("tap " + Camera + "RefillDialog eRefillDialog.BuyBtnClicked", "wait 1");
			Assert.Equal("Need more gems", game.Seen("UIRoot/Camera/Dialogs/NeedCurrency/title"));

			Saved(game).SetStat("i17", 20);
			game.Do("tap UIRoot/Camera/Dialogs/NeedCurrency eNeedCurrency.Close", "wait 45", "tap " + Camera + "RefillDialog eRefillDialog.BuyBtnClicked", "wait 3");
			Assert.Equal("10/10", game.Seen(HubHud + "playerEnergy"));
			// With 20 gems the refill succeeds: 20 − 5 = 15, and energy is back to full.
			Assert.Equal("15", game.Seen(HubHud + "playerGems"));
		}

		[Fact]
		public void TooFewSoldiersOpenTheNeedSoldiersDialogWhichOpensTheArmyMarket()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenQuest(game, 2, "WatchtowerHub", 2);
			game.Do(Do, "wait 1");
			Assert.Equal("Hire 5 more soldiers.", game.Seen("UIRoot/Camera/needSoldiersDialog/textLabel"));

			game.Do("tap UIRoot/Camera/needSoldiersDialog eNeedSoldiersDlg.Ok", "wait 2");
			Assert.Equal("Soldiers", game.Seen(Camera + "Market/armyMenu/soldiersTabLabel"));
			// Requests counts server log lines holding this path, so zero shows the quest was
			// never sent to the server.
			Assert.Equal(0, game.Requests("job/perform_job"));
		}
	}
}
