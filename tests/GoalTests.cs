/*
 * Checks the goals list and its progress through the HUD and the goals panel. It also checks the
 * battle's buff icons by driving cBuffsHelper directly on a battle prefab the test builds.
 * GoalProgress opens the panel and reads one goal's progress label. The harvest test shifts the
 * server clock so the crop is ripe. The weapon test starts a second session on the same server and
 * device folder to see the goal stay completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BazaarBattle.UnityClient;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Goals (their list and progress) and the battle's buff icons.</summary>
	public class GoalTests
	{
		const string Hud = "UIRoot/Camera/HUD/";
		const string Panel = "UIRoot/Camera/HUD/camera/GoalsPanel/activeGoalScroll/activeGoalCellsGrid";

		/// <summary>
		/// Opens the panel each time it is called and picks the cell by its label with First, so a
		/// goal that is not listed throws instead of giving null.
		/// </summary>
		static string GoalProgress(GameSession game, string name)
		{
			game.Do("tap " + Hud + "goalsNotification eHUDClick.GoalsButtonClicked", "wait 1");
			GameObject cell = Host.Player.FindPath(Panel).GetComponentsInChildren<rGoalCell>()
				.First(c => c.goalLabel.text == name).gameObject;
			return cell.GetComponent<rGoalCell>().progressBarLabel.text;
		}

		[Fact]
		public void TheHudCountsNewGoalsUntilTheGoalsPanelShowsThem()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// Four goals are counted as new; opening the panel clears the badge, after which Seen
			// gives null.
			Assert.Equal("4", game.Seen(Hud + "goalsNotificationCount"));

			game.Do("tap " + Hud + "goalsNotification eHUDClick.GoalsButtonClicked", "wait 1");
			string[] shown = Host.Player.FindPath(Panel).GetComponentsInChildren<rGoalCell>().Select(c => c.goalLabel.text).ToArray();
			Assert.Equal(new[] { "Harvest 5 wheat", "Buy a weapon", "Finish the Old Mill", "Deposit gold in the vault" }, shown);
			Assert.Null(game.Seen(Hud + "goalsNotificationCount"));
		}

		[Fact]
		public void HarvestingCountsTowardTheHarvestGoal()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			string plot = game.Server.Players.Values.Single().Inventory.First(i => i.Value["i57"].ToString() == "1401").Key;
			// the seeds go in as if 200 seconds ago, so the wheat (120 seconds) is grown
			Func<long> now = game.Server.Clock;
			// Wraps the current clock rather than fixing a time, so the offset stays at 200
			// seconds however long planting takes.
			game.Server.Clock = () => now() - 200;
			game.Do("tap World/isoLayer/isoPropsLayer/" + plot, "tap " + Hud + "isoDlgObjTapped eIsoDlgTaps.PlantTap", "wait 1",
				"tap " + Hud + "camera/CropMarket/scrollView/CropItem/tapEvent eCropTapped.SeedTapped", "wait 1",
				"tap " + Hud + "camera/PlantDlg ePlantTapped.PlantTapped", "wait 2");
			// Restored before the harvest, so only the planting was shifted back.
			game.Server.Clock = now;

			// three plots are planted and harvested: 3 of 5
			game.Do("tap World/isoLayer/isoPropsLayer/" + plot, "wait 1", "tap " + Hud + "camera/HarvestDlg eHarvestTaps.AllCropsTapped", "wait 3");
			Assert.Equal("60%", GoalProgress(game, "Harvest 5 wheat"));
		}

		[Fact]
		public void BuyingAWeaponCompletesItsGoalAndPaysItsReward()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap " + Hud + "menu eHUDClick.MenuBtnClicked", "tap " + Hud + "camera/Market/marketMenu eMarketClick.ArmyClicked", "wait 1",
				"tap " + Hud + "camera/Market/armyMenu eArmyMarketClick.WeaponsTabClicked", "wait 1",
				"tap " + Hud + "camera/Market/armyMenu/grid/item eMarketBaseItemClick.OnClick", "wait 1",
				"tap UIRoot/Camera/Dialogs/sellBuyDlg eSellBuyDlg.Buy", "wait 2");
			Assert.Equal("Buy a weapon", game.Seen(Hud + "camera/GoalCompletionPanel/goalName"));
			// 1000 gold, less the Short Sword's 100, and the goal's 150
			Assert.Equal("1050", game.Seen(Hud + "coins"));

			// Same server and data folder, as a second start. This session is disposed first; game
			// owns the server and stops it afterwards.
			using var again = new GameSession(server: game.Server, dataDir: game.DataDir);
			again.WaitForMainScreen();
			again.Do("tap " + Hud + "goalsNotification eHUDClick.GoalsButtonClicked", "wait 1");
			// Once completed, the goal leaves the active list and shows under the completed tab.
			Assert.DoesNotContain(Host.Player.FindPath(Panel).GetComponentsInChildren<rGoalCell>(), c => c.goalLabel.text == "Buy a weapon");
			again.Do("tap " + Hud + "camera/GoalsPanel/completedGoalsTab eGoalsPanel.CompletedGoalsTabClicked", "wait 1");
			Assert.Equal("Buy a weapon", again.Seen(Hud + "camera/GoalsPanel/completedGoalScroll/completedGoalCellsGrid/goalsCell/goalLabel"));
		}

		[Fact]
		public void BuffIconsFillTheSlotsInCastOrderAndAUsedUpOneMakesRoom()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// The test makes the prefab and hands it to cBattleView with no fight behind it, so
			// cBuffsHelper has slots to place icons in.
			GameObject battle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BattlePrefab"));
			Singleton<cBattleView>.Instance.rBattle = battle.GetComponent<rBattle>();
			rBuffPositions slots = battle.GetComponent<rBuffPositions>();
			// Distinct positions let the asserts tell which slot an icon went to.
			slots.attacker_1.transform.localPosition = new Vector3(10, 0, 0);
			slots.attacker_2.transform.localPosition = new Vector3(20, 0, 0);
			Singleton<cBuffsHelper>.Instance.Open(slots);

			var step = new mBattleStep { AttackerBuffsAndDebuffs = new List<mPlayerBuff>(), DefenderBuffsAndDebuffs = new List<mPlayerBuff>() };
			// A single step keyed "0", whose attacker buff list the test fills and later changes.
			Singleton<cBattle>.Instance.battleData = new mBattle
			{
				AttackerPlayer = new mBattlePlayer(), DefenderPlayer = new mBattlePlayer(),
				BattleSteps = new Dictionary<string, mBattleStep> { { "0", step } },
			};
			// Only the id and the instance count vary; the other fields are the same for every
			// buff made here.
			mPlayerBuff Buff(string id, int instances) => new mPlayerBuff(new Dictionary<string, object>
				{ { "i3116", id }, { "i3095", instances }, { "i3100", 3101 }, { "i3175", "5002" }, { "i3177", 3 } });
			// The buff joins the step and the attacker's skill takes the same id before
			// CreateBuffIcon is called; the icon is then found under that id in BuffSpritesDic.
			void Cast(string id, int instances)
			{
				step.AttackerBuffsAndDebuffs.Add(Buff(id, instances));
				step.AttackerSkill = new mHeroSkill { InstanceID = id, SkillType = 17 };
				Singleton<cBuffsHelper>.Instance.CreateBuffIcon(17, true);
			}
			Cast("first", 1);
			Cast("second", 2);
			var icons = Singleton<cBattleView>.Instance.AttackerPlayer.BuffSpritesDic;
			Assert.Equal(slots.attacker_1.transform.position, icons["first"].transform.position);
			Assert.Equal(slots.attacker_2.transform.position, icons["second"].transform.position);
			// The count label shows the buff's instance count.
			Assert.Equal("2", icons["second"].GetComponent<rBuff>().countLbl.text);

			// the first buff is used up and the second has one instance left
			step.AttackerBuffsAndDebuffs.Clear();
			step.AttackerBuffsAndDebuffs.Add(Buff("first", 0));
			step.AttackerBuffsAndDebuffs.Add(Buff("second", 1));
			// The first buff now has 0 instances, so its icon is removed; the second moves up into
			// the first slot and its count drops to 1.
			Singleton<cBuffsHelper>.Instance.AdjustBuffCountIfRequired();
			Assert.False(icons.ContainsKey("first"));
			Assert.Equal(slots.attacker_1.transform.position, icons["second"].transform.position);
			Assert.Equal("1", icons["second"].GetComponent<rBuff>().countLbl.text);
		}
	}
}
