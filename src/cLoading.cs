using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the loading from launch to the main screen, in phases (kLoading.LOADING_PHASE): it opens
/// the loading screen and connects (register the device, then establish the connection, in
/// cLoadingServer); the connection's reply brings the settings, the player and the inventory;
/// then the promo splash, the new content, the iso world and the HUD; the bar runs to its end; and
/// the game starts. It also pauses and resumes the game, and restarts it after a lost connection.
/// </summary>
public class cLoading : Singleton<cLoading>
{
	#region Catalogue item types

	// Catalogue item types ("itemType") the loading sorts into GameData. The hero's 39 is the
	// game's own (cMarketPurchase, mIsoObjectExt); the game's files give no code for the others,
	// so they are chosen here among the codes no file uses, and the shipped catalogue uses them.
	// The other item types are the game's own: 1 decoration, 2 defence (8 turret and 9 trap with
	// it, as eCoreItemType has them), 3 floor, 5 building, 6 weapon, 7 armour, 11 expansion,
	// 12 boost, 15 crop, 19 farm plot, 20 vehicle, 21 soldier, 44 to 46 reward buildings.
	private const int ITEM_TYPE_HERO = 39;
	private const int ITEM_TYPE_SKILL = 40;
	private const int ITEM_TYPE_CRATE = 41;
	private const int ITEM_TYPE_FARM_REGION = 43;
	private const int ITEM_TYPE_LAUNDERING = 47;
	private const int ITEM_TYPE_CONTINENT = 48;
	private const int ITEM_TYPE_ZONE = 49;
	private const int ITEM_TYPE_HUB = 50;
	private const int ITEM_TYPE_QUEST = 51;

	// A crate's "crateCode" (read by mIsoObjectExt as CrateCode) tells a summon crate of heroes
	// from a special crate of items; the codes are chosen.
	private const int CRATE_CODE_SUMMON = 1;
	private const int CRATE_CODE_SPECIALS = 2;

	/// <summary>
	/// Goals are catalogue entries too, but their "itemType" is their GoalType (mGoal), so they are
	/// told apart by the key only goals have, their GoalCategory.
	/// </summary>
	private const string GOAL_CATEGORY_KEY = "categoryCode";

	#endregion

	/// <summary>
	/// Seconds in the background after which the session is taken as expired and the game connects
	/// again on resume: the session interval cGameTick declares (SESSION_EXPIRED_INTERVAL).
	/// </summary>
	private const float SESSION_EXPIRED_TIME = 356f;

	/// <summary>
	/// How much faster than its crawl the bar runs to its end once everything is loaded.
	/// </summary>
	private const float FINAL_BAR_SPEED = 0.45f;

	public kLoading.LOADING_PHASE loadingPhase;

	/// <summary>
	/// True once the promo splash (or the fixed splash when there is no promotion) is set on the
	/// loading screen; the splash sequence waits for it.
	/// </summary>
	public bool promoSplashReady;

	/// <summary>
	/// True while new content is downloading; the loading text says so.
	/// </summary>
	public bool isDownloadingNewContents;

	/// <summary>
	/// The whole reply of the connection (ec), kept for the phases after it.
	/// </summary>
	public Dictionary<string, object> ecResponseDict;

	/// <summary>
	/// The player's part of the reply (ec "i4"), kept for the heroes, which wait for the catalogue.
	/// </summary>
	private Dictionary<string, object> playerDataDict;

	protected cLoading()
	{
	}

	#region Launch

	/// <summary>
	/// Runs at launch, before the preferences, the strings and GameData exist: the loading starts
	/// from its first phase.
	/// </summary>
	public void InitialChecks()
	{
		loadingPhase = kLoading.LOADING_PHASE.None;
		promoSplashReady = false;
		isDownloadingNewContents = false;
		ecResponseDict = null;
		playerDataDict = null;
	}

	/// <summary>
	/// Opens the loading screen (splash, bar and texts) and connects: a device without a saved
	/// identity registers first, which then connects (cLoadingServer.RegisterDeviceSuccessCallback).
	/// </summary>
	public void Open()
	{
		cLoadingView loadingView = Singleton<cLoadingView>.Instance;
		loadingView.Open();
		loadingView.ShowSplash();
		loadingView.StartCoroutine(loadingView.StartProgressBar());
		loadingView.ShowLoadingText();

		if (string.IsNullOrEmpty(Singleton<cPlayerPrefs>.Instance.UniqueID) || !Singleton<cPlayerPrefs>.Instance.IsExistingPlayer)
		{
			Singleton<cLoadingServer>.Instance.RegisterDevice();
		}
		else
		{
			Singleton<cLoadingServer>.Instance.EstablishConnection();
		}
	}

	/// <summary>
	/// Closes the loading screen when the old scene switch leaves it (cUIManger).
	/// </summary>
	public void Close()
	{
		Singleton<cLoadingView>.Instance.Close();
	}

	#endregion

	#region The connection's reply

	/// <summary>
	/// Takes the game's settings from the connection's reply (ec). The keys the game's files show
	/// are used as they are: "i36" update, "i32"/"i33" experience of the level (as the level-up
	/// reply sends them), "i260"/"i259"/"i258" seconds to the next energy, stamina and health (as
	/// the poll sends them), and the in-app blocks "i3418"/"i3417", which cInappHelper reads
	/// later. The files show no key for the other settings: those are chosen here, "i600" onwards,
	/// a range no reply of the game uses.
	/// </summary>
	public void LoadGameSettings(Dictionary<string, object> ecResponseDict)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;

		// Game time is the server's time at this reply plus the local seconds since (cGameTick).
		gameData.GameServerTimeAtSync = GenericHelper.GetInt("i600", ecResponseDict);				// server time, seconds since 1970
		gameData.GameLocalTimeAtSync = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		gameData.GameTimer = gameData.GameServerTimeAtSync;

		// Server
		gameData.SecurityEnabled = GenericHelper.GetString("i601", ecResponseDict);				// "5003" turns the reply signature check off
		gameData.ServerTimeOut = GenericHelper.GetInt("i602", ecResponseDict);					// seconds
		gameData.ServerPollInterval = GenericHelper.GetInt("i603", ecResponseDict);				// seconds between polls
		gameData.ChatPollInterval = GenericHelper.GetInt("i604", ecResponseDict);				// seconds between chat fetches
		gameData.DownloadURL = GenericHelper.GetString("i605", ecResponseDict);					// where content bundles are
		gameData.ElasticUrl = GenericHelper.GetString("i606", ecResponseDict);					// the error log
		gameData.GameHelpURL = GenericHelper.GetString("i607", ecResponseDict);
		gameData.CurrencySymbol = GenericHelper.GetString("i608", ecResponseDict);				// of the in-app prices

		// Promotion and daily bonus: either may be left out, and then there is none.
		gameData.ActivePromoSplash = GenericHelper.GetDictionary("i609", ecResponseDict);		// "prefab_name", "bundle_name"
		gameData.DailyBonusDict = GenericHelper.GetDictionary("i610", ecResponseDict);			// "i805" today's day key, day key -> "i355", "i806"

		// Player
		gameData.ExpCurrentLevel = GenericHelper.GetInt("i32", ecResponseDict);
		gameData.ExpToNextLevel = GenericHelper.GetInt("i33", ecResponseDict);
		gameData.NextEnergySec = GenericHelper.GetInt("i260", ecResponseDict);
		gameData.NextStaminaSec = GenericHelper.GetInt("i259", ecResponseDict);
		gameData.NextHealthSec = GenericHelper.GetInt("i258", ecResponseDict);
		gameData.EnergyRegen = GenericHelper.GetInt("i611", ecResponseDict);					// seconds a point of energy takes
		gameData.StaminaRegen = GenericHelper.GetInt("i612", ecResponseDict);					// seconds a point of stamina takes
		gameData.AttackSkillUnit = GenericHelper.GetInt("i613", ecResponseDict);				// skill points a step of attack takes
		gameData.DefenseSkillUnit = GenericHelper.GetInt("i614", ecResponseDict);
		gameData.StaminaSkillUnit = GenericHelper.GetInt("i615", ecResponseDict);
		gameData.EnergySkillUnit = GenericHelper.GetInt("i616", ecResponseDict);
		gameData.AttackUnitBonus = GenericHelper.GetInt("i617", ecResponseDict);				// what a step of attack adds
		gameData.DefenseUnitBonus = GenericHelper.GetInt("i618", ecResponseDict);
		gameData.StaminaUnitBonus = GenericHelper.GetInt("i619", ecResponseDict);
		gameData.EnergyUnitBonus = GenericHelper.GetInt("i620", ecResponseDict);
		gameData.SkillResetCost = GenericHelper.GetInt("i621", ecResponseDict);					// gems
		gameData.RenameCost = GenericHelper.GetInt("i622", ecResponseDict);						// gems
		gameData.MinimumUsernameLength = GenericHelper.GetInt("i623", ecResponseDict);
		gameData.MaximumUsernameLength = GenericHelper.GetInt("i624", ecResponseDict);

		// Economy
		gameData.DiamondToCoinRatio = GenericHelper.GetInt("i625", ecResponseDict);
		gameData.SellBuyRatio = GenericHelper.GetFloat("i626", ecResponseDict);					// percent of the price an item sells for
		gameData.BankDepositCharge = GenericHelper.GetInt("i627", ecResponseDict);				// percent
		gameData.FarmPlotLimit = GenericHelper.GetInt("i628", ecResponseDict);
		gameData.FarmPlotNextLevel = GenericHelper.GetInt("i629", ecResponseDict);
		gameData.JobsEconExp = GenericHelper.GetInt("i630", ecResponseDict);					// experience boost of the jobs
		gameData.Max_cash_property_days = GenericHelper.GetInt("i631", ecResponseDict);

		// Battle and heroes
		gameData.MinimumRaidRep = GenericHelper.GetFloat("i632", ecResponseDict);				// percent of the reputation cap
		gameData.FleeStaminaCost = GenericHelper.GetInt("i633", ecResponseDict);
		gameData.TotalTimeForBattle = GenericHelper.GetInt("i634", ecResponseDict);
		gameData.TotalTutorialTimeForBattle = GenericHelper.GetInt("i635", ecResponseDict);
		gameData.LeftHandUnlockLevel = GenericHelper.GetInt("i636", ecResponseDict);
		gameData.RightHandUnlockLevel = GenericHelper.GetInt("i637", ecResponseDict);
		gameData.LeftGuardUnlockLevel = GenericHelper.GetInt("i638", ecResponseDict);
		gameData.RightGuardUnlockLevel = GenericHelper.GetInt("i639", ecResponseDict);
		gameData.EnhancementSettings = GenericHelper.GetDictionary("i640", ecResponseDict);		// "i3020", "i3021"
		gameData.EvolutionSettings = GenericHelper.GetDictionary("i641", ecResponseDict);		// "i3039" to "i3044"
		gameData.EnhancementTable = GenericHelper.GetDictionary("i642", ecResponseDict);		// hero level -> experience

		// Chat, mail and gifts
		gameData.ChatMinLevel = GenericHelper.GetInt("i643", ecResponseDict);
		gameData.ChatMaxLength = GenericHelper.GetInt("i644", ecResponseDict);
		gameData.ChatBufferSize = GenericHelper.GetInt("i645", ecResponseDict);
		gameData.ChatIgnoreTime = GenericHelper.GetInt("i646", ecResponseDict);					// minutes
		gameData.PrivateMsgMaxLength = GenericHelper.GetInt("i647", ecResponseDict);
		gameData.PrivateSubMaxLength = GenericHelper.GetInt("i648", ecResponseDict);
		gameData.MaxGiftDisplayWindow = GenericHelper.GetInt("i649", ecResponseDict);
		gameData.MaxGiftSendAllowed = GenericHelper.GetInt("i650", ecResponseDict);
		gameData.MaxGiftOpenAllowed = GenericHelper.GetInt("i651", ecResponseDict);
		gameData.PushNotificationDays = GenericHelper.GetString("i652", ecResponseDict);		// days, comma separated

		// Alliance, VIP, offers, goals and weather
		gameData.AllianceSettings = new mAllianceSettings(GenericHelper.GetDictionary("i653", ecResponseDict));
		gameData.VipSettingsDictionary = GenericHelper.GetDictionary("i654", ecResponseDict);	// tier -> settings
		gameData.OffersData.InAppOfferProductDictionary = GenericHelper.GetDictionary("i3414", ecResponseDict);	// offer item id -> "i3412" product
		gameData.WeatherState = new mWeatherState();

		// The player's progress on the goals: goal item id -> "i331" count, "i332" "5002" when done.
		Dictionary<string, object> goals = GenericHelper.GetDictionary("i655", ecResponseDict);
		foreach (KeyValuePair<string, object> goal in goals)
		{
			gameData.GoalServerDic[goal.Key] = goal.Value as Dictionary<string, object>;
		}

		// "5002" (a mandatory update) stops the loading in cLoadingServer; "5003" is taken as an
		// optional one, offered once a day, which the loading waits on until it is answered.
		string updateType = GenericHelper.GetString("i36", ecResponseDict);
		if (updateType != null && updateType.Equals("5003"))
		{
			Singleton<cUpdateView>.Instance.ShowUpdateDialog(false);
		}
	}

	/// <summary>
	/// Takes the player from the connection's reply ("i4"): the stats, the mail and news state kept
	/// on the device, and the game settings that come with the player's stats (as UpdateUserData
	/// reads them). The heroes wait for the catalogue (LoadPlayerHeroes).
	/// </summary>
	public void LoadPlayerData(Dictionary<string, object> playerDict)
	{
		playerDataDict = playerDict;

		Singleton<cData>.Instance.AddPlayerData(playerDict);
		Singleton<cData>.Instance.SetPlayerPmData();

		mGameData gameData = Singleton<cData>.Instance.GameData;
		gameData.SoldierPrice = GenericHelper.GetInt("i199", playerDict);
		gameData.ArmyCapacity = GenericHelper.GetInt("i349", playerDict);
		gameData.BuildingEnergyCap = GenericHelper.GetInt("i350", playerDict);
		gameData.BuildingStaminaCap = GenericHelper.GetInt("i3246", playerDict);
	}

	/// <summary>
	/// Takes the player's inventory from the connection's reply ("i62"): instance id -> the item's
	/// dictionary. The iso world places the map's items from it; the inventory and the item counts
	/// are filled once the world exists (LoadInventoryItems).
	/// </summary>
	public void LoadPlayerInventory(Dictionary<string, object> inventoryDict)
	{
		Singleton<cData>.Instance.GameData.CurrentPlayerInventory = inventoryDict;
		Singleton<cInventory>.Instance.InitIventoryObjectsArray();
	}

	#endregion

	#region Phases

	/// <summary>
	/// Moves the loading to a phase and runs it. DownloadSplash follows the connection
	/// (cLoadingServer); LoadIso follows the last download (cServerDownloadQueue) or runs at once
	/// when there is nothing to download; FinalizeLoading lets the bar run to its end, and
	/// LoadingBarCompleted then starts the game.
	/// </summary>
	public void ExecuteLoadingPhase(kLoading.LOADING_PHASE phase)
	{
		loadingPhase = phase;

		switch (phase)
		{
		case kLoading.LOADING_PHASE.DownloadSplash:
			// The catalogue is read just before this phase (cLoadingServer), so what is built
			// from it starts here.
			LoadCatalogItems();
			LoadPlayerHeroes();
			// The seeds the player may still plant of each crop ("i3306" of the reply).
			Singleton<cOverFarming>.Instance.LoadCropStock(ecResponseDict);
			Singleton<cOffers>.Instance.AddOfferInGameData(ecResponseDict);
			Singleton<cOffers>.Instance.UpdateOfferFromCatalog();
			// The store items; the images not shipped are listed for download (cUpdates).
			Singleton<cInappHelper>.Instance.LoadInAppData(ecResponseDict);
			DownloadSplash();
			break;

		case kLoading.LOADING_PHASE.DownloadNewContents:
			isDownloadingNewContents = Singleton<cUpdates>.Instance.HasNewContents();
			if (isDownloadingNewContents)
			{
				Singleton<cUpdates>.Instance.DownloadNewContents();
			}
			else
			{
				ExecuteLoadingPhase(kLoading.LOADING_PHASE.LoadIso);
			}
			break;

		case kLoading.LOADING_PHASE.LoadIso:
			isDownloadingNewContents = false;
			// In the order the loading scene keeps it (eLoadingIso): the world, then the HUD.
			Singleton<cIso>.Instance.Initialize();
			LoadInventoryItems();
			Singleton<cHUD>.Instance.Initialize();
			ExecuteLoadingPhase(kLoading.LOADING_PHASE.FinalizeLoading);
			break;

		case kLoading.LOADING_PHASE.FinalizeLoading:
			// Everything is in: the bar runs on past 0.8 (cLoadingView.StartProgressBar), faster.
			Singleton<cLoadingView>.Instance.barAnimationMultiplier = FINAL_BAR_SPEED;
			break;

		case kLoading.LOADING_PHASE.LoadingCompleted:
			StartGame();
			break;
		}
	}

	/// <summary>
	/// Called on every step of the bar once it is full: the game starts once, when the splash
	/// sequence has been shown and no update question is open.
	/// </summary>
	public void LoadingBarCompleted()
	{
		if (loadingPhase == kLoading.LOADING_PHASE.FinalizeLoading && Singleton<cLoadingView>.Instance.splashSequenceCompleted
			&& !Singleton<cUpdateView>.Instance.askingForUpdate)
		{
			ExecuteLoadingPhase(kLoading.LOADING_PHASE.LoadingCompleted);
		}
	}

	/// <summary>
	/// Sets the promo splash: the promotion the server names, shipped or downloaded, or the fixed
	/// splash when there is none. The splash sequence of the loading screen goes on once it is set.
	/// </summary>
	private void DownloadSplash()
	{
		Dictionary<string, object> promoSplash = Singleton<cData>.Instance.GameData.ActivePromoSplash;
		if (promoSplash == null)
		{
			PromoSplashReady(Singleton<cCatalog>.Instance.GetFixedSplash());
			return;
		}

		Texture splash = Singleton<cCatalog>.Instance.GetSplashImage();
		if (splash != null)
		{
			PromoSplashReady(splash);
		}
		else
		{
			Singleton<cServerDownloadQueue>.Instance.DownloadImage(GenericHelper.GetString("prefab_name", promoSplash),
				GenericHelper.GetString("bundle_name", promoSplash), PromoSplashReady, null);
		}
	}

	private void PromoSplashReady(Texture splash)
	{
		Singleton<cLoadingView>.Instance.SetPromoSplash(splash);
		promoSplashReady = true;
		ExecuteLoadingPhase(kLoading.LOADING_PHASE.DownloadNewContents);
	}

	/// <summary>
	/// The loading is over: the splash fades out, the housekeeping request goes, the game ticks
	/// (polls, chat, regeneration) and the tutorial opens, or for a player who has done it the
	/// main screen, which removes the loading screen.
	/// </summary>
	private void StartGame()
	{
		Singleton<cLoadingView>.Instance.FadeOutPromoSplash();
		StartCoroutine(WaitForPromoSplashFadeOut());

		Singleton<cHouseKeeping>.Instance.HouseKeeping();

		Singleton<cData>.Instance.GameData.FirstConnectionEstablished = true;
		Singleton<cData>.Instance.GameData.StartGameTicker = true;
		Singleton<cGameTick>.Instance.StartTicker();

		Singleton<cTutorial>.Instance.Open();
	}

	IEnumerator WaitForPromoSplashFadeOut()
	{
		// The fade of cLoadingView.FadeOutPromoSplash lasts 0.5 s.
		yield return new WaitForSeconds(0.5f);
		Singleton<cLoadingView>.Instance.RemovedExtendedSplash();
		Singleton<cLoadingView>.Instance.PromoSplashFadedOut();
	}

	#endregion

	#region Catalogue

	/// <summary>
	/// Sorts the catalogue into GameData: the market's items by kind (and the VIP market's), the
	/// boosts the game keeps one object of, the soldier, the heroes and their skills, the crates,
	/// the world map, the regions and the gold packs. Goals are left to cGoals, which builds them
	/// from GoalServerDic; heroes are never made from the catalogue into iso objects (mIsoObjectExt
	/// reads item type 39 as a levelled item): the VIP market's are made by VipHeroItem.
	/// </summary>
	private void LoadCatalogItems()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;

		foreach (KeyValuePair<string, object> entry in gameData.LiveCatalogDictionary)
		{
			Dictionary<string, object> itemData = entry.Value as Dictionary<string, object>;
			int itemId = GenericHelper.IntValue(entry.Key);

			if (itemData.ContainsKey(GOAL_CATEGORY_KEY))
			{
				continue;
			}

			int itemType = GenericHelper.GetInt("itemType", itemData);
			switch (itemType)
			{
			case ITEM_TYPE_HERO:
				gameData.HeroBaseItems[entry.Key] = new mHeroBase(itemData, itemId);
				// The VIP heroes are sold in the VIP market, among its items.
				if (GenericHelper.GetBool("isVIPItem", itemData))
				{
					gameData.VipItems[entry.Key] = VipHeroItem(itemData, itemId);
				}
				break;
			case ITEM_TYPE_SKILL:
				gameData.SkillsDictionary[entry.Key] = new mHeroSkill(itemData);
				break;
			case ITEM_TYPE_CRATE:
				if (GenericHelper.GetInt("crateCode", itemData) == CRATE_CODE_SUMMON)
				{
					gameData.SummonCrateItems[entry.Key] = new mCrate(itemData, itemId);
				}
				else if (GenericHelper.GetInt("crateCode", itemData) == CRATE_CODE_SPECIALS)
				{
					gameData.SpecialsCrateItems[entry.Key] = new mCrate(itemData, itemId);
				}
				break;
			case ITEM_TYPE_CONTINENT:
				gameData.ContinentsItems[entry.Key] = new mContinent(itemData, itemId);
				break;
			case ITEM_TYPE_ZONE:
				gameData.ZonesItems[entry.Key] = new mZone(itemData, itemId);
				break;
			case ITEM_TYPE_HUB:
				gameData.HubsItems[entry.Key] = new mHub(itemData, itemId);
				break;
			case ITEM_TYPE_QUEST:
				gameData.QuestItems[entry.Key] = new mQuest(itemData, itemId);
				break;
			default:
				mIsoObjectExt item = new mIsoObjectExt(itemData, itemId);
				AddIsoItem(gameData, item, entry.Key);
				// The VIP market's items; the other markets leave them out (IsVip).
				if (item.IsVip)
				{
					gameData.VipItems[entry.Key] = item;
				}
				break;
			}
		}

		// Counts of the player's boosts are set from the inventory (LoadInventoryItems).
		gameData.ReGrowthBoostObject = FindBoost(gameData, ePowerBoostType.ReGrowth);
		gameData.BoostEnergyObject = FindBoost(gameData, ePowerBoostType.ENERGY);
		gameData.BoostStaminaObject = FindBoost(gameData, ePowerBoostType.STAMINA);

		// The gold packs of the premium market, cheapest first.
		gameData.LaunderingItems.Sort(delegate(mIsoObjectExt a, mIsoObjectExt b) { return a.Diamonds.CompareTo(b.Diamonds); });
	}

	/// <summary>
	/// A VIP hero as the VIP market's cell shows it (name, stats, gem price, the most a player may
	/// own, picture) and cMarketPurchase buys it (item type 39), set field by field since the
	/// catalogue constructor of mIsoObjectExt does not read heroes.
	/// </summary>
	private mIsoObjectExt VipHeroItem(Dictionary<string, object> itemData, int itemId)
	{
		mIsoObjectExt item = new mIsoObjectExt();
		item.ItemID = itemId;
		item.ItemType = ITEM_TYPE_HERO;
		item.ItemName = GenericHelper.GetString("itemName", itemData);
		item.MultiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", itemData);
		item.Attack = GenericHelper.GetInt("attack", itemData);
		item.Defense = GenericHelper.GetInt("defense", itemData);
		item.Diamonds = GenericHelper.GetInt("diamonds", itemData);
		item.MaxCount = GenericHelper.GetInt("maxCount", itemData);
		item.UnlockLevel = GenericHelper.GetInt("unlockLevel", itemData);
		item.IsVisible = GenericHelper.GetInt("isVisible", itemData);
		item.IsVip = true;
		item.DisplayImage = GenericHelper.GetDictionary("image", itemData);
		return item;
	}

	/// <summary>
	/// Files one catalogue item by its type; item types the game keeps no list of are left out.
	/// </summary>
	private void AddIsoItem(mGameData gameData, mIsoObjectExt item, string itemKey)
	{
		switch (item.ItemType)
		{
		case 1:
			gameData.DecorItems[itemKey] = item;
			break;
		case 2:
		case 8:
		case 9:
			gameData.DefenseItems[itemKey] = item;
			break;
		case 3:
			gameData.GroundsItems[itemKey] = item;
			break;
		case 5:
		case 19:
		case 44:
		case 45:
		case 46:
			gameData.RealEstateItems[itemKey] = item;
			break;
		case 6:
			gameData.WeaponItems[itemKey] = item;
			break;
		case 7:
			gameData.ArmorItems[itemKey] = item;
			break;
		case 11:
			gameData.ExpansionItems[itemKey] = item;
			break;
		case 12:
			gameData.BoostItems[itemKey] = item;
			break;
		case 15:
			gameData.CropItems[itemKey] = item;
			break;
		case 20:
			gameData.VehicleItems[itemKey] = item;
			break;
		case 21:
			// The one soldier: the army market buys it (cMarketPurchase.StartSoldierPurchase).
			Singleton<cData>.Instance.PlayerData.SoldierUnit = item;
			break;
		case ITEM_TYPE_FARM_REGION:
			gameData.FarmRegions.Add(item);
			break;
		case ITEM_TYPE_LAUNDERING:
			gameData.LaunderingItems.Add(item);
			break;
		}
	}

	/// <summary>
	/// A new object of the boost of a code (ePowerBoostType), apart from the market's, for the game
	/// to count the player's boosts of that code on.
	/// </summary>
	private mIsoObjectExt FindBoost(mGameData gameData, ePowerBoostType boostCode)
	{
		foreach (KeyValuePair<string, object> boost in gameData.BoostItems)
		{
			if ((boost.Value as mIsoObjectExt).BoostCode == (int)boostCode)
			{
				return new mIsoObjectExt(GenericHelper.GetDictionary(boost.Key, gameData.LiveCatalogDictionary), GenericHelper.IntValue(boost.Key));
			}
		}
		return null;
	}

	#endregion

	#region Player's heroes and inventory

	/// <summary>
	/// Makes the player's heroes ("i3160" of the player: hero instance id -> the hero, "i57" its
	/// hero item, as the purchase replies send new heroes) and seats the champions ("i2007": the
	/// slots "i2001" to "i2005", as the evolve reply sends them).
	/// </summary>
	private void LoadPlayerHeroes()
	{
		mPlayer player = Singleton<cData>.Instance.PlayerData;

		Dictionary<string, object> heroes = GenericHelper.GetDictionary("i3160", playerDataDict);
		foreach (KeyValuePair<string, object> heroEntry in heroes)
		{
			Dictionary<string, object> heroDict = heroEntry.Value as Dictionary<string, object>;
			mHeroBase heroBase = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.HeroBaseItems, GenericHelper.GetString("i57", heroDict));
			player.HeroDictionary.Add(heroEntry.Key, new mHero(heroDict, heroBase, heroEntry.Key));
			player.ItemCounterDic.Increment(heroBase.HeroID, 1);
		}

		// The slots in ChampionSlot's order: left guard, left hand, leader, right hand, right guard.
		Dictionary<string, object> champions = GenericHelper.GetDictionary("i2007", playerDataDict);
		player.LeftGuardian = SeatChampion(player, GenericHelper.GetString("i2003", champions), 0);
		player.LeftHand = SeatChampion(player, GenericHelper.GetString("i2001", champions), 1);
		player.Leader = SeatChampion(player, GenericHelper.GetString("i2005", champions), 2);
		player.RightHand = SeatChampion(player, GenericHelper.GetString("i2002", champions), 3);
		player.RightGuardian = SeatChampion(player, GenericHelper.GetString("i2004", champions), 4);
	}

	/// <summary>
	/// The hero of an instance id, made the champion of a slot; null for an empty slot.
	/// </summary>
	private mHero SeatChampion(mPlayer player, string heroInstanceId, int slot)
	{
		if (heroInstanceId == null)
		{
			return null;
		}
		mHero hero = player.HeroDictionary.GetValue(heroInstanceId);
		hero.AssignChampion(slot);
		return hero;
	}

	/// <summary>
	/// Counts the player's items (PlayerData.ItemCounterDic, which the market's limits and the
	/// regions read) and fills the inventory, as the purchases do (cMarketServer.PurchaseComplete,
	/// cIso.StoreCompleteOnServer): weapons, armour, boosts and vehicles by their count, the boosts
	/// on the one object of their code, and the objects in storage. The objects on the map are the
	/// iso world's (cIso.CreateIsoWorld); soldiers are the player's army count. An entry holds its
	/// item id in "i57", its count in "i67", "timeStamp", "regionId" and "isStored", as cIso reads
	/// and writes entries.
	/// </summary>
	private void LoadInventoryItems()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		mItemCounter itemCounter = Singleton<cData>.Instance.PlayerData.ItemCounterDic;

		// Adding to the inventory writes the entries back (cIso.addToCurrentPlayerInventory), so
		// they are copied first.
		List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>(gameData.CurrentPlayerInventory);
		foreach (KeyValuePair<string, object> entry in entries)
		{
			Dictionary<string, object> inventoryItem = entry.Value as Dictionary<string, object>;
			string itemId = GenericHelper.GetString("i57", inventoryItem);
			mIsoObjectExt item = new mIsoObjectExt(GenericHelper.GetDictionary(itemId, gameData.LiveCatalogDictionary), GenericHelper.IntValue(itemId));
			if (item.ItemType == 21)
			{
				continue;
			}
			if (item.ItemType == 12)
			{
				item = BoostObject(gameData, item.BoostCode);
			}
			item.InstanceId = entry.Key;
			item.OwnedCount = GenericHelper.GetInt("i67", inventoryItem);
			item.TimeStamp = GenericHelper.GetInt("timeStamp", inventoryItem);

			if (GenericHelper.IsStackableobject(item) || item.ItemType == 20)
			{
				Singleton<cInventory>.Instance.AddItemToInventory(item);
			}
			else
			{
				if (GenericHelper.GetBool("isStored", inventoryItem))
				{
					item.IsStored = true;
					item.RegionID = Mathf.Max(GenericHelper.GetInt("regionId", inventoryItem), 0);
					Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict(item);
				}
				itemCounter.Increment(item.ItemID, 1);
			}
		}
	}

	/// <summary>
	/// The object GameData counts the boosts of a code on.
	/// </summary>
	private mIsoObjectExt BoostObject(mGameData gameData, int boostCode)
	{
		if (boostCode == (int)ePowerBoostType.ReGrowth)
		{
			return gameData.ReGrowthBoostObject;
		}
		if (boostCode == (int)ePowerBoostType.ENERGY)
		{
			return gameData.BoostEnergyObject;
		}
		return gameData.BoostStaminaObject;
	}

	#endregion

	#region Pause, resume and reconnection

	/// <summary>
	/// The app goes to the background: the time is kept, to tell on resume how long it was away,
	/// and the preferences are written, since the app may be killed there.
	/// </summary>
	public void GamePaused()
	{
		Singleton<cData>.Instance.GameData.AppBackgroundRuntime = Time.realtimeSinceStartup;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	/// <summary>
	/// The app comes back: after a long absence the session has expired on the server, so the game
	/// connects and loads again.
	/// </summary>
	public void GameResumed()
	{
		if (loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted
			&& Time.realtimeSinceStartup - Singleton<cData>.Instance.GameData.AppBackgroundRuntime > SESSION_EXPIRED_TIME)
		{
			RetryConnection();
		}
	}

	/// <summary>
	/// Starts the game again without quitting, after a lost connection, a new or recovered
	/// account, or a new language: every controller is dropped and the start scene is loaded
	/// again, so the game launches afresh (eAppState) with the identity and language now saved,
	/// shows the loading screen, connects and loads.
	/// </summary>
	public void RetryConnection()
	{
		Singleton<SNSLoader>.Instance.Hide();

		// The iso world's own state goes with it, as on a region switch (cGame).
		if (loadingPhase == kLoading.LOADING_PHASE.FinalizeLoading || loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted)
		{
			Singleton<cIso>.Instance.DestroyIsoWorld();
			Singleton<cDenizenMap>.Instance.DestroyDenizens();
		}

		// The controllers outlive scene loads (Singleton): each is destroyed, to be made anew, as
		// at the first launch, when the new scene asks for it.
		foreach (MonoBehaviour behaviour in FindObjectsOfType(typeof(MonoBehaviour)))
		{
			if (IsController(behaviour.GetType()))
			{
				Destroy(behaviour.transform.root.gameObject);
			}
		}

		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// True for the game's controllers, the classes that derive from Singleton.
	/// </summary>
	private static bool IsController(Type type)
	{
		for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
		{
			if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Singleton<>))
			{
				return true;
			}
		}
		return false;
	}

	#endregion
}
