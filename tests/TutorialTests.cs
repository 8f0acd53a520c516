using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The tutorial, the guided first play of a new device, from its story to the name it registers.</summary>
	public class TutorialTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Camera = Hud + "camera/";
		const string Tutorial = Camera + "Tutorial/";
		const string Story = "LoadingUIRoot/Camera/IntroStory/";
		const string Army = Camera + "Market/armyMenu";
		const string Battle = Camera + "BattlePrefab/";

		/// <summary>A new device: the story, a screen a tap, then the assistant, a message a tap, up to the crop to plant.</summary>
		static GameSession AtThePlantingStep()
		{
			var game = new GameSession(tutorialDone: false);
			Assert.True(game.WaitUntil(() => game.Seen(Story + "introStoryList0/introStoryLableList0") != null, 90));
			for (int screen = 1; screen < 6; screen++)
			{
				game.Do("tap " + Story + "nextStoryButtonHolder eIntroStory.NextStoryButtonClicked");
				Assert.NotNull(game.Seen(Story + "introStoryList" + screen));
			}
			game.Do("tap " + Story + "nextStoryButtonHolder eIntroStory.NextStoryButtonClicked", "wait 2",
				"tap " + Tutorial + "assistant eTutorial.AssistantClicked", "tap " + Tutorial + "assistant eTutorial.AssistantClicked");
			return game;
		}

		[Fact]
		public void ANewDevicePlaysTheWholeTutorialAndTheNextStartHasNone()
		{
			using var game = AtThePlantingStep();
			Assert.Null(Host.Player.FindPath("LoadingUIRoot"));
			Assert.Equal("First we need gold. Tap a farm plot to plant a crop.", game.Seen(Tutorial + "assistantMessage"));

			// plant a plot, collect the cottage's income
			PlayerState me = game.Server.Players.Values.Single();
			string Instance(string item) => me.Inventory.First(i => i.Value["i57"].ToString() == item).Key;
			game.Do("tap World/isoLayer/isoPropsLayer/" + Instance("1401"), "wait 3", "tap World/isoLayer/isoPropsLayer/" + Instance("1301"), "wait 2");
			Assert.NotEqual(0L, System.Convert.ToInt64(me.Inventory[Instance("1401")]["cropTimeStamp"]));
			Assert.Equal("1050", game.Seen(Hud + "coins"));

			// the market opens on the army: a soldier, then the weapon the arrow points at
			Assert.Equal("Now hire soldiers. Tap the menu to open the market.", game.Seen(Tutorial + "assistantMessage"));
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "wait 1");
			Assert.NotNull(game.Seen(Tutorial + "selectSoldierArrow"));
			game.Do("tap " + Army + " eArmyMarketClick.PurchaseSoldiers", "wait 2");
			Assert.Equal("1", game.Seen(Army + "/armyLabel"));
			Assert.NotNull(game.Seen(Tutorial + "selectWeaponTabArrow"));
			game.Do("tap " + Army + " eArmyMarketClick.WeaponsTabClicked", "wait 1");
			Assert.NotNull(game.Seen(Army + "/grid/item#1/selectWeaponArrow"));
			game.Do("tap " + Army + "/grid/item#1 eMarketBaseItemClick.OnClick", "wait 2",
				"tap " + Camera + "GoalCompletionPanel eGoalCompletionPanel.CloseButtonClicked", "wait 1");
			Assert.Null(game.Seen(Camera + "Market"));
			Assert.Equal(4, me.Stat("i3333"));

			// the quest: its hub opens at the tutorial's quest, two tries do it and award a hero
			Assert.Equal("Quests earn gold and experience. Tap Quests.", game.Seen(Tutorial + "assistantMessage"));
			game.Do("tap " + Hud + "job eHUDClick.JobsClicked", "wait 6");
			Assert.Equal("Clear the Fields", game.Seen(Camera + "HubHUD/questName"));
			game.Do("tap " + Camera + "HubHUD eHubHUD.DoQuestButtonTapped", "wait 6", "tap " + Camera + "HubHUD eHubHUD.DoQuestButtonTapped", "wait 10");
			Assert.Equal("Ember Knight", game.Seen(Camera + "QuestRewardPanel/heroNameLabel"));
			Assert.Equal("Go to the altar to meet Ember Knight.", game.Seen(Tutorial + "assistantMessage"));

			// the altar: the hero leads, then back to the kingdom
			game.Do("tap " + Camera + "QuestRewardPanel eQuestRewardPanel.GoToAltarButtonTapped", "wait 2",
				"tap " + Camera + "ChampionsPanel/championCardList2 eChampionCard.ChampionTapped", "wait 1",
				"tap " + Camera + "HeroSelectorScreen/scrollView/wrapContent/HeroSelectorScreenCard eHeroSelectorScreenCard.HeroTapped", "wait 2");
			Assert.Equal("Ember Knight", game.Seen(Camera + "ChampionsPanel/championCardList2/championNameLabel"));
			Assert.NotNull(game.Seen(Tutorial + "selectCloseHeroDialogArrow"));
			game.Do("tap " + Camera + "AltarMainPanel eAltarMainPanel.CloseButtonTapped", "wait 2");
			Assert.Equal(me.Heroes.Keys.Single(), me.Champions["i2005"]);

			// the attack: the raid list holds the tutorial's opponent, scouting it leads to the battle, which is won
			Assert.Equal("Now let us attack an enemy. Tap Raids.", game.Seen(Tutorial + "assistantMessage"));
			game.Do("tap " + Hud + "attack eHUDClick.AttackClicked", "wait 2");
			string opponent = game.Server.Players.Values.Single(p => p != me).Name;
			Assert.Equal(opponent, game.Seen(Camera + "Raids/grid/RaidsCell#1/playerNameLbl"));
			Assert.NotNull(game.Seen(Tutorial + "selectScoutArrow"));
			game.Do("tap " + Camera + "Raids/grid/RaidsCell#1/scoutBtn eScoutBtnClick.OnClick", "wait 3");
			Assert.Equal(opponent, game.Seen(Camera + "SpyHUD/username"));
			Assert.NotNull(game.Seen(Tutorial + "selectBattleArrow"));
			game.Do("tap " + Camera + "SpyHUD/attackBtn eSpyHUD.AttackClicked", "wait 2");
			Assert.Equal(opponent, game.Seen(Battle + "defenderNameLbl"));
			for (int step = 0; step < 10 && game.Seen(Battle + "battleEndDialogParent") == null; step++)
				game.Do("tap " + Battle + "attackBtn eBattle.AttackBtnClicked", "wait 5");
			Assert.Equal("+10", game.Seen(Battle + "battleEndDialogParent/battleEndHonorPointsLbl"));
			Assert.Equal(1, me.Stat("i27"));

			// the result's Continue brings the name dialog; the name registered ends the tutorial
			game.Do("tap " + Battle + "battleEndDialogParent/battleEndDoneBtn eBattle.DoneBtnClicked", "wait 6");
			const string Dialog = Camera + "RegisterNameDialog";
			game.Do("type " + Dialog + "/usernameInputField Guinevere", "tap " + Dialog + "/okBtnLabel eRegisterNameDialog.OkTapped", "wait 2");
			Assert.Equal("Guinevere", game.Seen(Hud + "playerNameLbl"));
			Assert.Null(game.Seen(Camera + "Tutorial"));
			Assert.Equal(1, PlayerPrefs.GetInt("IS_TUTORIAL_COMPLETED"));
			Assert.DoesNotContain("Exception", game.Output.ToString());

			// the next start of the device
			using var again = new GameSession(tutorialDone: false, server: game.Server, dataDir: game.DataDir);
			again.WaitForMainScreen();
			Assert.False(Singleton<cTutorial>.Instance.IsTutorialMode());
			Assert.Null(again.Seen(Camera + "Tutorial"));
			Assert.Equal("Guinevere", again.Seen(Hud + "playerNameLbl"));
		}

		[Fact]
		public void WhileTheTutorialRunsAMapTapAnswersOnlyWhatItsStepAsksFor()
		{
			using var game = AtThePlantingStep();
			PlayerState me = game.Server.Players.Values.Single();
			string[] plots = me.Inventory.Where(i => i.Value["i57"].ToString() == "1401").Select(i => i.Key).ToArray();
			string planting = game.Seen(Tutorial + "assistantMessage");
			// the planting step: the cottage's ready income is not collected
			game.Do("tap World/isoLayer/isoPropsLayer/" + me.Inventory.First(i => i.Value["i57"].ToString() == "1301").Key, "wait 2");
			Assert.Equal("1000", game.Seen(Hud + "coins"));
			Assert.Equal(planting, game.Seen(Tutorial + "assistantMessage"));
			// the collect step: another plot opens no menu
			game.Do("tap World/isoLayer/isoPropsLayer/" + plots[0], "wait 3", "tap World/isoLayer/isoPropsLayer/" + plots[1], "wait 1");
			Assert.True(Singleton<cTutorial>.Instance.IsTutorialCollectIncomeStep());
			Assert.True(string.IsNullOrEmpty(game.Seen(Hud + "isoDlgObjTapped/caption")));
		}
	}
}
