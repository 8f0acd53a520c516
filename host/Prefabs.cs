// What the game's prefabs hold beyond what the prefab stand-in makes on demand, as their files would: the handlers
// they start with and wire to their sliders, how their objects are grouped, and the values the editor sets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;

namespace Host
{
	public static class Prefabs
	{
		/// <summary>Fills a prefab Resources.Load has just made, by its name.</summary>
		public static void Build(GameObject prefab)
		{
			switch (prefab.name)
			{
				// closes itself on a tap elsewhere
				case "hudInfoDialog": prefab.AddComponent<eHudInfo>(); break;
				// the buttons' handlers
				case "UpdateDialog": prefab.AddComponent<eUpdateDialog>(); break;
				case "MaintenanceDialog": prefab.AddComponent<eMaintenanceDialog>(); break;
				// the VIP icon and tier label sit on a badge of their own, which a VIP-0 line hides
				case "chatMessage":
					rChatMessage message = prefab.GetComponent<rChatMessage>();
					var badge = new GameObject("vipBadge");
					badge.transform.parent = prefab.transform;
					message.vipTierIcon.transform.parent = badge.transform;
					message.vipTierLbl.transform.parent = badge.transform;
					break;
				// the count sliders send their changes to the dialogs' handlers
				case "sellBuyDlg":
					UISlider count = prefab.GetComponent<rSellBuyDlg>().slider;
					// the count starts at one
					count.value = 0f;
					Wire(count, "SliderValueUpdate", typeof(eSellBuyDlg));
					break;
				// the reward slots and the purchase notice (with its text and button) start hidden
				case "OffersPrefab":
					rOffers offers = prefab.GetComponent<rOffers>();
					offers.successDialogText.transform.parent = offers.successDialog.transform;
					offers.doneLbl.transform.parent = offers.successDialog.transform;
					foreach (GameObject hidden in new[] { offers.successDialog, offers.item1, offers.item2, offers.item3, offers.item4, offers.item5 })
						hidden.SetActive(false);
					break;
				// the story's screens, each holding its text, show one by one; the last one's fade-out ends the story
				case "IntroStory":
					rIntroStory story = prefab.GetComponent<rIntroStory>();
					for (int screen = 0; screen < story.introStoryList.Length; screen++)
					{
						story.introStoryLableList[screen].transform.parent = story.introStoryList[screen].transform;
						story.introStoryList[screen].SetActive(false);
					}
					TweenColor fadeOut = story.introStoryList[story.introStoryList.Length - 1].GetComponent<TweenColor>();
					fadeOut.enabled = false;
					fadeOut.onFinished.Add(new EventDelegate(prefab.AddComponent<eIntroStory>(), "LastStoryFadedOutEvent"));
					break;
				// the tutorial's arrows show only when a step points with them
				case "Tutorial":
					rTutorial tutorial = prefab.GetComponent<rTutorial>();
					foreach (System.Reflection.FieldInfo field in typeof(rTutorial).GetFields())
						if (field.Name.EndsWith("Arrow")) ((GameObject)field.GetValue(tutorial)).SetActive(false);
					break;
				case "BuySoldiersDlg": Wire(prefab.GetComponent<rBuySoldiersDlg>().slider, "SliderValueUpdate", typeof(eBuySoldiersDlg)); break;
				case "PlantDlg": Wire(prefab.GetComponent<rPlantDlg>().slider, "SliderValueChanged", typeof(ePlantSlider)); break;
				case "CropsDialog": Wire(prefab.GetComponent<rCropPlant>().slider, "CropPlantSliderValueChanged", typeof(eCropDialog)); break;
				case "Continents": NameZoneButtons(prefab.GetComponent<rContinent>()); break;
				// the enhance panel's ten feeder thumbnails ("maximum 10 feeders", cEnhancePanelView), each showing its card back
				// until feeders are picked and its glow only while the enhancement plays; the hero's image, name, stats (on
				// their holder), level (on the progress bar's), order and stars, and the details (with their text) show once
				// a hero is picked, the cost once a feeder is; the animation's layers and glows only while it plays
				case "EnhancePanel":
					rEnhancePanel enhance = prefab.GetComponent<rEnhancePanel>();
					Lengthen(enhance.feederThumbnailList, 10);
					foreach (GameObject slot in enhance.feederThumbnailList)
					{
						rFeederThumbnail thumbnail = slot.GetComponent<rFeederThumbnail>();
						Hide(thumbnail.feederImage, thumbnail.feederMask, thumbnail.feederGlow);
					}
					Under(enhance.heroAttackDefenseValueHolder, enhance.heroAttackLabel, enhance.heroDefenseLabel, enhance.heroMasteryLabel);
					Under(enhance.heroProgressBarHolder, enhance.heroProgressBar, enhance.heroLevelLabel);
					Under(enhance.enhanceDetailsBackground, enhance.enhanceDetailsLabel);
					Under(enhance.animationItemsContainer, enhance.darkLayer, enhance.glowLayer);
					Hide(enhance.heroImage, enhance.heroNameLabel, enhance.heroAttackDefenseValueHolder, enhance.heroProgressBarHolder,
						enhance.enhanceDetailsBackground, enhance.goldIcon, enhance.enhanceCostLabel, enhance.enhanceCostValueLabel,
						enhance.animationItemsContainer, enhance.heroGlow, enhance.heroBangGlow);
					Hide(enhance.heroEvolutionStarList, enhance.heroOrderIconList);
					break;
				// the raid list's rows, as many as the list shows (cRaids.MAX_COUNT): cRaidsView fills or hides each by its
				// index; the "no opponents" image, with its label, shows only for an empty list
				case "Raids":
					rRaidsView raids = prefab.GetComponent<rRaidsView>();
					for (int row = 0; row < Singleton<cRaids>.Instance.MAX_COUNT; row++) StandIn.Prefab("RaidsCell").transform.parent = raids.grid.transform;
					raids.noOpponensfoundLbl.transform.parent = raids.emptyRaidImage.transform;
					raids.emptyRaidImage.gameObject.SetActive(false);
					break;
				// the battle's army info (its rArmyInfo, with the battle's equipment grids, and its help page with the help
				// texts), end dialog and flee dialogs start hidden, each holding its own objects
				case "BattlePrefab":
					rBattle battle = prefab.GetComponent<rBattle>();
					rArmyInfo armyInfo = prefab.GetComponent<rArmyInfo>();
					armyInfo.attackerGrid = battle.attackerGrid;
					armyInfo.defenderGrid = battle.defenderGrid;
					Group(battle.armyInfo, armyInfo, field => true);
					var helpTexts = new[] { "titleLbl", "generalDesc", "weaponLbl", "armorLbl", "vehicleLbl", "soldierDesc", "repDesc", "defDesc" };
					Group(armyInfo.armyHelp, armyInfo, field => System.Array.IndexOf(helpTexts, field) >= 0);
					Group(battle.battleEndDialogParent, battle, field => field.StartsWith("battleEnd") || field.StartsWith("dot"));
					Group(battle.fleeDialogBeforeFirstAttack, battle, field => field.StartsWith("fleeDialogBeforeFirstAttack_"));
					Group(battle.fleeDialogAfterFirstAttack, battle, field => field.StartsWith("fleeDialogAfterFirstAttack_"));
					break;
				// a crop cell's button is the object with its seed handler; its time, cost, sale, experience and count show
				// only on an unlocked cell, the level it needs only on a locked one
				case "CropItem":
					rCropMarketItem crop = prefab.GetComponent<rCropMarketItem>();
					Object.DestroyImmediate(crop.button.gameObject);
					crop.button = crop.tapEvent.GetComponent<UIButton>();
					Under(crop.enabledSet, crop.lblTimeCaption, crop.lblTimeValue, crop.lblCostCaption, crop.lblCostValue, crop.lblSaleCaption,
						crop.lblSaleValue, crop.lblExpCaption, crop.lblExpValue, crop.lblRemaining);
					Under(crop.disabledSet, crop.lblRequireslevel);
					break;
				case "marketBaseItem": case "marketDecoreFloorItem": case "marketExpansionItem": NestMarketItem(prefab.GetComponent<rMarketItem>()); break;
				// the five champion cards (cChampionsPanelView.LoadChampions), each with its attack, defence and skill on the
				// placeholder that only a filled card shows, as it does the info button; the tutorial's arrow shows only when the
				// tutorial points with it
				case "ChampionsPanel":
					rChampionsPanel panel = prefab.GetComponent<rChampionsPanel>();
					Object.DestroyImmediate(panel.championCardList[5]);
					panel.championCardList.RemoveAt(5);
					Hide(panel.tutorialArrow);
					foreach (GameObject card in panel.championCardList)
					{
						rChampionCard champion = card.GetComponent<rChampionCard>();
						Under(champion.attackDefensePlaceholder, champion.attackLabel, champion.defenseLabel, champion.skillLabel);
						Hide(champion.infoButton);
					}
					break;
				// each list on its scroll, the active one shown, and the "no goals" text on its frame, which the tabs switch
				// between; the goal cell template, whose copies show; a cell's "new" tag, with its text, and its reward's
				// icon show as its goal is
				case "GoalsPanel":
					rGoalsPanel goals = prefab.GetComponent<rGoalsPanel>();
					Under(goals.activeGoalScroll, goals.activeGoalCellsGrid);
					Under(goals.completedGoalScroll, goals.completedGoalCellsGrid);
					Under(goals.noGoalsFrame, goals.noGoalsLabel);
					goals.activeGoalsTab.group = goals.completedGoalsTab.group = 1;
					goals.activeGoalsTab.value = true;
					rGoalCell goal = goals.goalsCell.GetComponent<rGoalCell>();
					Under(goal.newTag, goal.newTagLabel);
					Hide(goals.completedGoalScroll, goals.noGoalsFrame, goal, goal.newTag, goal.rewardItem, goal.rewardGems, goal.rewardGold);
					break;
				// a selector card's markers show as its hero is: its grade, order, stars and lower background (a champion's with
				// its title); a feeder's stamp, and its glow and tick while it is picked
				case "HeroSelectorScreenCard":
					rHeroSelectorScreenCard heroCard = prefab.GetComponent<rHeroSelectorScreenCard>();
					Under(heroCard.championLowerBackground, heroCard.championTypeLabel);
					Hide(heroCard.heroLowerBackground, heroCard.championLowerBackground);
					Hide(heroCard.gradeIconList, heroCard.orderIconList, heroCard.evolutionStarList);
					break;
				case "FeederSelectorScreenCard":
					rFeederSelectorScreenCard feederCard = prefab.GetComponent<rFeederSelectorScreenCard>();
					Under(feederCard.stamp, feederCard.stampLabel);
					Under(feederCard.championLowerBackground, feederCard.championTypeLabel);
					Hide(feederCard.feederLowerBackground, feederCard.championLowerBackground, feederCard.stamp, feederCard.championSelectionGlow,
						feederCard.heroSelectionGlow, feederCard.selectionTick);
					Hide(feederCard.gradeIconList, feederCard.orderIconList, feederCard.evolutionStarList);
					break;
				// the "no heroes" strip, with its text, shows only for an empty list
				case "ViewYourHeroesDialog":
					rViewYourHeroesDialog heroes = prefab.GetComponent<rViewYourHeroesDialog>();
					Under(heroes.noHeroesAvailableStrip, heroes.noHeroesAvailableTextTexture);
					Hide(heroes.noHeroesAvailableStrip);
					break;
				// a hero cell's grade and order icons show as its hero is
				case "ViewHeroesHeroCell":
					rViewHeroesHeroCell heroCell = prefab.GetComponent<rViewHeroesHeroCell>();
					Hide(heroCell.gradeIconList, heroCell.orderIconList);
					break;
				// the hero book's and the quest's and hub's reward cards: the hero's grade, order and stars show as the hero is,
				// its level, on the progress bar's holder, for a level above 0
				case "HeroBookPanel":
					rHeroBookPanel book = prefab.GetComponent<rHeroBookPanel>();
					Under(book.progressBarPlaceholder, book.progressBar, book.levelLabel);
					Hide(book.progressBarPlaceholder);
					Hide(book.gradeIconList, book.orderIconList, book.evolutionStarList);
					break;
				case "QuestRewardPanel":
					rQuestRewardPanel questReward = prefab.GetComponent<rQuestRewardPanel>();
					Under(questReward.progressBarPlaceholder, questReward.progressBar, questReward.levelLabel);
					Hide(questReward.progressBarPlaceholder);
					Hide(questReward.gradeIconList, questReward.orderIconList, questReward.evolutionStarList);
					break;
				case "HubCompletionView":
					rHubCompletionView hubReward = prefab.GetComponent<rHubCompletionView>();
					Under(hubReward.progressBarPlaceholder, hubReward.progressBar, hubReward.levelLabel);
					Hide(hubReward.progressBarPlaceholder);
					Hide(hubReward.gradeIconList, hubReward.orderIconList, hubReward.evolutionStarList);
					break;
				// the "no heroes" text on its image, which shows only for an empty list; each tab's label on its tab (the
				// evolution feeder's list hides the tabs); the five champion slots' thumbnails (ChampionType 0 to 4), with their
				// names, on their holder, which only the champion assignment shows
				case "HeroSelectorScreen":
					rHeroSelectorScreen selector = prefab.GetComponent<rHeroSelectorScreen>();
					Under(selector.nonHeroesAvailableImage, selector.noHeroesAvailableTextLabel);
					for (int tab = 0; tab < selector.tabList.Count; tab++) Under(selector.tabList[tab], selector.tabLabelList[tab]);
					Shorten(selector.thumbnailList, 5);
					Under(selector.championThumbnailHolder, selector.thumbnailList.ToArray());
					Hide(selector.nonHeroesAvailableImage, selector.championThumbnailHolder);
					break;
				// the "no heroes" text on its image, which shows only for an empty list; the three tabs (Common, Uncommon, Rare)
				case "FeederSelectorScreen":
					rFeederSelectorScreen feeders = prefab.GetComponent<rFeederSelectorScreen>();
					Under(feeders.noHeroesAvailableImage, feeders.noHeroesAvailableTextLabel);
					Shorten(feeders.tabList, 3); Shorten(feeders.tabLabelList, 3);
					Hide(feeders.noHeroesAvailableImage);
					break;
				// the hero's image, name, stats (on their holder), level (on the progress bar's), order and stars show once a
				// hero is picked, the feeder's once a feeder is; the animation's layers and glows only while it plays
				case "EvolvePanel":
					rEvolvePanel evolve = prefab.GetComponent<rEvolvePanel>();
					Under(evolve.heroAttackDefenseValueHolder, evolve.heroAttackLabel, evolve.heroDefenseLabel, evolve.heroMasteryLabel);
					Under(evolve.heroProgressBarHolder, evolve.heroProgressBar, evolve.heroLevelLabel);
					Under(evolve.feederAttackDefenseValueHolder, evolve.feederAttackLabel, evolve.feederDefenseLabel, evolve.feederMasteryLabel);
					Under(evolve.feederProgressBarHolder, evolve.feederProgressBar, evolve.feederLevelLabel);
					Under(evolve.animationItemsContainer, evolve.darkLayer, evolve.glowLayer);
					Hide(evolve.heroImage, evolve.heroNameLabel, evolve.heroAttackDefenseValueHolder, evolve.heroProgressBarHolder, evolve.feederImage,
						evolve.feederNameLabel, evolve.feederAttackDefenseValueHolder, evolve.feederProgressBarHolder, evolve.animationItemsContainer,
						evolve.heroGlow, evolve.heroBangGlow, evolve.feederGlow);
					Hide(evolve.heroEvolutionStarList, evolve.heroOrderIconList, evolve.feederEvolutionStarList, evolve.feederOrderIconList);
					break;
				// the stars before and after show as the heroes' evolutions are
				case "EvolutionResultPanel":
					rEvolutionResultPanel evolution = prefab.GetComponent<rEvolutionResultPanel>();
					Hide(evolution.previousEvolutionStarList, evolution.updatedEvolutionStarList);
					break;
				// the bonus hero's name, stats and image on its container, which shows only when there is one
				case "SummonResult":
					rSummonResult summoned = prefab.GetComponent<rSummonResult>();
					Under(summoned.BonusHeroContainer, summoned.bonusHeroName, summoned.bonusHeroAttack, summoned.bonusHeroDefense, summoned.bonusHeroImage);
					break;
				// each label sits on the group or button it names; the spy's title and close button show only when spying
				case "inventory":
					rInventory inventory = prefab.GetComponent<rInventory>();
					Under(inventory.currency, inventory.coinsLbl, inventory.diamondsLbl);
					Under(inventory.title, inventory.titleLbl);
					Under(inventory.inventoryTab, inventory.inventoryTabLbl);
					Under(inventory.storageTab, inventory.storageTabLbl);
					Under(inventory.noItems, inventory.noItemsLbl);
					Under(inventory.bottomDescGrp, inventory.bottomTextLbl);
					Hide(inventory.titleSpy, inventory.closeBtnSpy);
					break;
				// a VIP tier's rewards, each with its tip, which shows when the reward is tapped
				case "vipDetailItem":
					rVipDetailItem tier = prefab.GetComponent<rVipDetailItem>();
					Under(tier.reward1Tip, tier.reward1TipText);
					Under(tier.reward2Tip, tier.reward2TipText);
					Under(tier.reward1, tier.reward1Image, tier.reward1CountLbl, tier.reward1Tip, tier.reward1ComingSoonText);
					Under(tier.reward2, tier.reward2Image, tier.reward2CountLbl, tier.reward2Tip, tier.reward2ComingSoonText);
					Hide(tier.reward1Tip, tier.reward2Tip);
					break;
				// the tick shows on the member chosen
				case "LeaveAlliance": Hide(prefab.GetComponent<rLeaveAlliance>().tickMark); break;
				// the user card, with its name, level and buttons' labels, shows when a line is tapped; the "not feeling
				// chatty" text is on its bubble
				case "Chat":
					rChat chat = prefab.GetComponent<rChat>();
					Under(chat.notFeelingChattyBubble, chat.notFeelingChattyTextLbl);
					Under(chat.userInfoDialog, chat.usernameLbl, chat.userLevelLbl, chat.scoutBtnLbl, chat.championsBtnLbl, chat.pmBtnLbl,
						chat.reportBtnLbl, chat.ignoreBtnLbl, chat.giftBtnLbl, chat.giftCountBtnLbl);
					Hide(chat.userInfoDialog);
					// the sending line, its three dots (the loader fades dots[0-2]), tier and text, on the root that the loader
					// shows while a message is sent
					cChatLoading sending = chat.chatLoading;
					for (int dot = 3; dot < sending.dots.Length; dot++) Object.DestroyImmediate(sending.dots[dot].gameObject);
					System.Array.Resize(ref sending.dots, 3);
					Under(sending.root, sending.dots);
					Under(sending.root, sending.vipTier, sending.messageLabel);
					Hide(sending.root);
					break;
				// the marker of the player's own row or alliance
				case "HallOfLegendsCellHonor": Hide(prefab.GetComponent<rHallOfLegendsCellHonor>().greenCircle); break;
				case "HallOfLegendsCellGuilds": Hide(prefab.GetComponent<rHallOfLegendsCellGuilds>().greenCircle); break;
				// the strip's five days (items[day - 1]), each with its markers, which the bonus shows by the day
				case "DailyBonus":
					rDailyBonus bonus = prefab.GetComponent<rDailyBonus>();
					for (int day = 5; day < bonus.items.Length; day++) Object.DestroyImmediate(bonus.items[day].gameObject);
					System.Array.Resize(ref bonus.items, 5);
					foreach (rDailyBonusItem day in bonus.items) Hide(day.tick, day.coins, day.gems, day.unknown);
					break;
				// the icon of the goal's reward shows as the reward is: an item, gold or gems
				case "GoalInfoPanel":
					rGoalInfoPanel goalInfo = prefab.GetComponent<rGoalInfoPanel>();
					Hide(goalInfo.rewardItem, goalInfo.rewardGold, goalInfo.rewardGems);
					break;
				case "GoalCompletionPanel":
					rGoalCompletionPanel goalDone = prefab.GetComponent<rGoalCompletionPanel>();
					Hide(goalDone.rewardItemIcon, goalDone.rewardGoldIcon, goalDone.rewardGemsIcon);
					break;
				// the gem packs and the gold packs on their markets, which the tabs switch; each tab's label on it, the tab
				// showing its sprite (GenericHelper.SelectTab); a pack's sale tag, with its text, shows on a discount
				case "PremiumMarketPrefab":
					rPremiumMarket premium = prefab.GetComponent<rPremiumMarket>();
					GameObject[] gemPacks = { premium.gemsItem1, premium.gemsItem2, premium.gemsItem3, premium.gemsItem4, premium.gemsItem5, premium.gemsItem6 };
					GameObject[] goldPacks = { premium.goldItem1, premium.goldItem2, premium.goldItem3, premium.goldItem4, premium.goldItem5, premium.goldItem6 };
					Under(premium.GemsMarket, gemPacks);
					Under(premium.GoldMarket, goldPacks);
					foreach (GameObject pack in gemPacks.Concat(goldPacks))
					{
						rPremiumItem packRefs = pack.GetComponent<rPremiumItem>();
						Under(packRefs.saleTag, packRefs.saleDiscount);
						Hide(packRefs.saleTag);
					}
					premium.gemsTab.gameObject.AddComponent<UISprite>();
					premium.goldTab.gameObject.AddComponent<UISprite>();
					Under(premium.gemsTab, premium.gemsTabLbl);
					Under(premium.goldTab, premium.goldTabLbl);
					premium.gemsTabLbl.text = Singleton<cLocale>.Instance.GetString("KEY_GEMS");
					premium.goldTabLbl.text = Singleton<cLocale>.Instance.GetString("KEY_GOLD");
					break;
				// the marker of the player's own row or alliance
				case "MyAllianceMembersCell": Hide(prefab.GetComponent<rMyAllianceMembersCell>().greenCircle); break;
				case "MemberCellSearchAlliance": Hide(prefab.GetComponent<rMemberCellSearchAlliances>().greenCircle); break;
				// the tick shows on the rows chosen
				case "IgnoredUserName": Hide(prefab.GetComponent<rIgnoredName>().checkMark); break;
				default:
					if (prefab.name.EndsWith("Zone")) NameHubButtons(prefab.GetComponent<rZone>());
					if (prefab.name.EndsWith("Hub")) NumberJobTiles(prefab.GetComponent<rHubMapPanel>());
					break;
			}
		}

		/// <summary>Adds copies of a list's last object beside it, named on from its first ("name0", "name1", ...), up to count.</summary>
		static void Lengthen(List<GameObject> list, int count)
		{
			string name = list[0].name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			while (list.Count < count)
			{
				GameObject copy = (GameObject)Object.Instantiate(list[list.Count - 1]);
				copy.name = name + list.Count;
				copy.transform.parent = list[0].transform.parent;
				list.Add(copy);
			}
		}

		/// <summary>Removes a list's objects past count, as the prefab holds no more.</summary>
		static void Shorten<T>(List<T> list, int count) where T : Object
		{
			for (int i = count; i < list.Count; i++) Object.DestroyImmediate(Of(list[i]));
			list.RemoveRange(count, list.Count - count);
		}

		/// <summary>Puts the objects of the reference fields whose names pass under holder, which starts hidden.</summary>
		static void Group(GameObject holder, Component refs, System.Func<string, bool> picks)
		{
			foreach (System.Reflection.FieldInfo field in refs.GetType().GetFields())
			{
				object value = field.GetValue(refs);
				GameObject go = value is Component c ? c.gameObject : value as GameObject;
				if (go != null && go != holder && picks(field.Name)) go.transform.parent = holder.transform;
			}
			holder.SetActive(false);
		}

		/// <summary>Puts the parts (objects or components) under holder's object, as the prefab nests them.</summary>
		static void Under(Object holder, params Object[] parts)
		{
			foreach (Object part in parts) Of(part).transform.parent = Of(holder).transform;
		}

		/// <summary>Hides the objects that the code shows only when they apply.</summary>
		static void Hide(params Object[] parts)
		{
			foreach (Object part in parts) Of(part).SetActive(false);
		}

		/// <summary>Hides each object of the lists, as <see cref="Hide(Object[])"/> does.</summary>
		static void Hide(params IEnumerable<Object>[] lists)
		{
			foreach (IEnumerable<Object> list in lists) Hide(list.ToArray());
		}

		static GameObject Of(Object o) => o is Component c ? c.gameObject : (GameObject)o;

		/// <summary>
		/// A market cell: each stat's labels on its group, the groups, price, owned count and sold notice on the unlocked
		/// state, the level it needs on the locked state, which the views switch between. The attack group shows only in
		/// the weapons', armours' and vehicles' markets.
		/// </summary>
		static void NestMarketItem(rMarketItem item)
		{
			Under(item.lockedState, item.itemBgLockedFrame, item.unlockLevel, item.unlockLevelCount, item.unlockLevelRequiresLabel);
			Under(item.army, item.armyCount, item.armyText, item.armyMax);
			Under(item.energy, item.energyCount, item.energyText, item.energyMax);
			Under(item.income, item.incomeCount, item.incomeTime, item.incomeCollectionText, item.minTextLabel);
			Under(item.stamina, item.staminaCount, item.staminaText, item.staminaMax);
			Under(item.reputation, item.reputationCount, item.reputationText);
			Under(item.defence, item.armyDefence, item.buildingDefence, item.defenceText, item.defenceCount);
			Under(item.attack, item.attackText, item.attackCount);
			Under(item.coins, item.coinsCount);
			Under(item.diamonds, item.diamondsCount);
			Under(item.ownedItems, item.ownedCount, item.ownedText);
			Under(item.sold, item.soldLbl);
			Under(item.unlockedState, item.itemBgUnlockedFrame, item.army, item.energy, item.income, item.stamina, item.reputation, item.defence,
				item.attack, item.coins, item.diamonds, item.ownedItems, item.sold);
			Hide(item.attack);
		}

		static void Wire(UISlider slider, string method, System.Type handler) =>
			slider.onChange.Add(new EventDelegate((MonoBehaviour)slider.gameObject.AddComponent(handler), method));

		/// <summary>
		/// The continent map: each continent's zone n is a button "Zone&lt;n&gt;Button" (eContinent.ZoneTapped reads n from
		/// the tapped button's name) with the zone's name on it, under that continent, which the map shows alone.
		/// </summary>
		static void NameZoneButtons(rContinent map)
		{
			var buttons = new[] { map.zone1ButtonList, map.zone2ButtonList, map.zone3ButtonList, map.zone4ButtonList };
			var names = new[] { map.zone1NameLabelList, map.zone2NameLabelList, map.zone3NameLabelList, map.zone4NameLabelList };
			for (int continent = 0; continent < map.continents.Count; continent++)
				for (int zone = 0; zone < buttons.Length; zone++)
				{
					GameObject button = buttons[zone][continent].gameObject;
					button.name = "Zone" + (zone + 1) + "Button";
					button.transform.parent = map.continents[continent].transform;
					names[zone][continent].transform.parent = button.transform;
				}
		}

		/// <summary>A zone map: hub n is a button "Button&lt;n&gt;" (eZone.HubTapped reads n from its name) with the hub's name on it.</summary>
		static void NameHubButtons(rZone zone)
		{
			for (int hub = 0; hub < zone.hubPackageList.Count; hub++)
			{
				zone.hubPackageList[hub].name = "Button" + (hub + 1);
				zone.hubNameLabel[hub].transform.parent = zone.hubPackageList[hub].transform;
			}
		}

		/// <summary>
		/// A hub map's path (cHubMapPanelView opens "&lt;hub name&gt;Hub" once cHubMapPanel knows the hub's quests): quest n
		/// of the hub stands on path tile n, whose jobNumber is n; the start tile and any tiles past the last quest are
		/// plain path (jobNumber 0). The tiles' marks start hidden. Each tile is its own button, with the handler that walks
		/// the character to it, disabled until the hub's HUD has come in (cHubMapPanelView.EnablePathTiles).
		/// </summary>
		static void NumberJobTiles(rHubMapPanel hub)
		{
			int quests = Singleton<cHubMapPanel>.Instance.HubSpecificQuests?.Count ?? 0;
			List<GameObject> path = hub.completePathList;
			Lengthen(path, quests + 1);
			for (int i = 0; i < path.Count; i++)
			{
				GameObject tile = path[i];
				rTile tileRef = tile.GetComponent<rTile>();
				tileRef.jobNumber = i <= quests ? i : 0;
				// the path runs in a line, one grid step and 60 units a tile
				tileRef.tileCoordinates = new Vector2(i, 0);
				tile.transform.localPosition = new Vector3(60 * i, 0, 0);
				// a job's mark shows once the map sets its state
				foreach (UISprite mark in new[] { tileRef.jobLockedWatermark, tileRef.jobCompletedWatermark, tileRef.jobUnlockedWatermark })
					mark.gameObject.SetActive(false);
				Object.DestroyImmediate(tileRef.tileButton.gameObject);
				tileRef.tileButton = tile.GetComponent<UIButton>();
				tileRef.tileButton.enabled = false;
				tile.AddComponent<eTile>();
			}
		}
	}
}
