/*
 * Holds the client's game-wide settings, counters, flags and cached catalog collections as private
 * fields. Each field is exposed through a get/set property with no checks, so any caller can read
 * a value or replace a whole collection reference. Both constructors write the same defaults
 * except for a few entries, mainly PlistName and which collections are allocated or left null. The
 * only logic here is a chat ignore list. It maps each ignored name to the GameTimer value at the
 * moment it was added, matches names case-insensitively, and drops an entry once more than
 * ChatIgnoreTime whole 60-unit blocks of GameTimer have passed. Checking an entry can remove it as
 * a side effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ignore-list expiry check reads GameTimer and ChatIgnoreTime from
/// Singleton&lt;cData&gt;.Instance.GameData rather than from this object. The list therefore
/// expires as intended on that shared instance, or on a copy whose timer tracks it.
/// </summary>
public class mGameData
{
	/// <summary>
	/// Both constructors reset this to 0; no member of this class compares or updates it.
	/// </summary>
	private int catalogVersion;

	private int expCurrentLevel;

	private int expToNextLevel;

	/// <summary>
	/// The ignore list stamps each new entry with this value, turned into a string. The expiry
	/// check later subtracts the stamp from the shared instance's GameTimer, so the timer has to
	/// keep counting upward for entries to expire.
	/// </summary>
	private int gameTimer;

	/// <summary>
	/// Paired with gameServerTimeAtSync; both constructors start the pair at 0 and only the
	/// properties touch them here.
	/// </summary>
	private int gameLocalTimeAtSync;

	private int gameServerTimeAtSync;

	/// <summary>
	/// Starts at 0 in both constructors, like serverPollInterval below; this class never advances
	/// either value.
	/// </summary>
	private int serverPollCounter;

	private int serverPollInterval;

	private int totalUpdatesCount;

	private int currentUpdateNumber;

	/// <summary>
	/// Defaults to 30 in both constructors, one of the few counters that doesn't start at 0.
	/// </summary>
	private int serverTimeOut;

	private int renameCost;

	private int attackSkillUnit;

	private int defenseSkillUnit;

	private int staminaSkillUnit;

	private int healthSkillUnit;

	private int energySkillUnit;

	private int attackUnitBonus;

	private int defenseUnitBonus;

	private int staminaUnitBonus;

	private int healthUnitBonus;

	private int energyUnitBonus;

	private int minimumBounty;

	private int hitListFee;

	private int bankDepositCharge;

	private int farmPlotLimit;

	private int farmPlotNextLevel;

	private int skillResetCost;

	private int minimumUsernameLength;

	private int maximumUsernameLength;

	private int fleeStaminaCost;

	private int healthCoins;

	/// <summary>
	/// Float multiplier that both constructors set to 0f, so any product taken with it is 0 until a
	/// real value is assigned.
	/// </summary>
	private float healthCoinsMult;

	private int marketLockLevel;

	private int jobsEconCoins;

	private int jobsEconExp;

	private int farmEconCoins;

	private int farmEconExp;

	/// <summary>
	/// The next three second counters all start at 0; nothing in this class counts them down.
	/// </summary>
	private int nextEnergySec;

	private int nextStaminaSec;

	private int nextHealthSec;

	private int energyRegen;

	private int staminaRegen;

	/// <summary>
	/// Defaults to 1000 in both constructors rather than 0, so a caller that multiplies by it gets
	/// a non-zero amount before settings arrive.
	/// </summary>
	private int diamondToCoinRatio;

	/// <summary>
	/// Both constructors start this at 1f, which leaves a value unchanged if a caller scales a
	/// price by it.
	/// </summary>
	private float sellBuyRatio;

	/// <summary>
	/// Float that defaults to 1f in both constructors, not 0.
	/// </summary>
	private float minimumRaidRep;

	/// <summary>
	/// The initializer runs before either constructor body, and both bodies then assign
	/// Application.persistentDataPath again. The value is Unity's per-application writable folder,
	/// and a caller can overwrite it through DocumentsDirectory.
	/// </summary>
	private string documentsDirectory = Application.persistentDataPath;

	/// <summary>
	/// Kept as one comma-separated string that defaults to "4,7,15"; splitting it into numbers is
	/// left to whoever reads it.
	/// </summary>
	private string pushNotificationDays;

	/// <summary>
	/// Defaults to 3 in both constructors.
	/// </summary>
	private int pushNotificationLaunchCount;

	/// <summary>
	/// Defaults to 1 in both constructors.
	/// </summary>
	private int max_cash_property_days;

	/// <summary>
	/// Defaults to 10, while currentMovingCharacterCount below starts at 0; this class never
	/// compares the two.
	/// </summary>
	private int maxMovingCharacterCount;

	private int currentMovingCharacterCount;

	private int facebookRewardDiamond;

	private int inviteFacebookFriendReward;

	private int fadFlurryPercentage;

	private int buildingStaminaCap;

	private int buildingEnergyCap;

	/// <summary>
	/// Starts at -1 instead of 0, together with zoneMasteryMaxLevel below, so code comparing a
	/// level against either one sees a negative cap until a value is assigned.
	/// </summary>
	private int maxLevelCap;

	private int zoneMasteryMaxLevel;

	private int weatherCode;

	private int currentRegion;

	private int spyingFromRegion;

	private int offerCode;

	private int mobClickCoinsReward;

	private int mobClickDiamondsReward;

	private int mobClickRandomization;

	private int mobClickDiamondChance;

	private int mobClickClientInterval;

	private int mobClickTimeStamp;

	private int fadTimeStamp;

	private int fadReward;

	private int fadCancelFee;

	private int fadPeriod;

	private int fadClientInterval;

	/// <summary>
	/// Starts at 0; this class only stores it.
	/// </summary>
	private int systemsNewsCounter;

	/// <summary>
	/// The chat limits in this group all start at 0 in both constructors. The two private message
	/// lengths below default to 150 and 20 instead.
	/// </summary>
	private int chatSpamLimit;

	private int chatBufferSize;

	private int chatMaxLength;

	private int chatDisplayTime;

	private int chatPollInterval;

	/// <summary>
	/// Defaults to 5. IsIgnoreTimeLeft keeps an entry while the elapsed GameTimer divided by 60
	/// (truncated) is at most this value. With 5, an entry survives until 360 units have passed.
	/// </summary>
	private int chatIgnoreTime;

	private int chatMinLevel;

	/// <summary>
	/// Defaults to 150 in both constructors.
	/// </summary>
	private int privateMsgMaxLength;

	/// <summary>
	/// Defaults to 20 in both constructors.
	/// </summary>
	private int privateSubMaxLength;

	/// <summary>
	/// Defaults to 86400 in both constructors.
	/// </summary>
	private int dranoNexPopupTime;

	/// <summary>
	/// Set at construction to whole seconds since 1970-01-01 UTC. The property setter can replace
	/// it later.
	/// </summary>
	private int reqestTimeForServerCall;

	private bool isMobClickON;

	private bool isFadON;

	private bool isTestMode;

	private bool showTestNotice;

	private bool isSpyMode;

	private bool firstConnectionEstablished;

	private bool startGameTicker;

	private bool appPurchaseInProgress;

	private bool waitingForPollResponse;

	/// <summary>
	/// Music, sound effects, weather, chatting and world chat all start enabled (true). Push
	/// notifications and every other flag start false.
	/// </summary>
	private bool isMusicEnable;

	private bool isSfxEnable;

	private bool isChatPasscodeSet;

	private bool isFirstTimeEnablingWorldChat;

	private bool isWeatherEnable;

	private bool isPushNotificationEnable;

	private bool isChattingEnable;

	private bool isWorldChatEnable;

	private bool isEmailSuccessPopupShown;

	private bool isIPad;

	/// <summary>
	/// Neither constructor assigns this, so it stays null until a caller sets it. IsChatPasscodeSet
	/// is a separate flag and is not derived from it.
	/// </summary>
	private string chatPasscode;

	private string uniqueId;

	private string downloadURL;

	private string elasticUrl;

	/// <summary>
	/// The parameterless constructor sets string.Empty and the dictionary constructor sets
	/// "playerData", so callers can't assume the name is non-empty.
	/// </summary>
	private string plistName;

	private string mobClickCode;

	private string fadCode;

	private string gameHelpURL;

	private string systemNewURL;

	private string facebookPermissions;

	/// <summary>
	/// A string, not a bool, despite the name; both constructors assign the same fixed string to
	/// it.
	/// </summary>
	private string securityEnabled;

	/// <summary>
	/// These five object references start null in both constructors and stay null until a caller
	/// assigns them.
	/// </summary>
	private mIsoObjectExt farmPlotObject;

	private mIsoObjectExt reGrowthBoostObject;

	private mIsoObjectExt instaGrowthBoostObject;

	private mIsoObjectExt boostEnergyObject;

	private mIsoObjectExt boostStaminaObject;

	/// <summary>
	/// Null after either constructor; reading it before it is assigned yields null, not an empty
	/// dictionary.
	/// </summary>
	private Dictionary<string, object> liveCatalogDictionary;

	/// <summary>
	/// Never assigned by either constructor, so it is null until spy data is stored; spyUserData
	/// below behaves the same way.
	/// </summary>
	private Dictionary<string, object> spyInventory;

	/// <summary>
	/// The parameterless constructor allocates an empty dictionary, but the dictionary constructor
	/// leaves it null, so code that reads it has to handle both.
	/// </summary>
	private Dictionary<string, object> currentPlayerInventory;

	/// <summary>
	/// Not assigned in either constructor, so null until set.
	/// </summary>
	private Dictionary<string, object> currentPlayerInventoryTemp;

	private Dictionary<string, object> visitPlayerPlist;

	/// <summary>
	/// Allocated as an empty ArrayList by both constructors, so adding to it right after
	/// construction works.
	/// </summary>
	private ArrayList serverQueue;

	private Dictionary<string, object> decorItems;

	private Dictionary<string, object> defenseItems;

	private Dictionary<string, object> groundsItems;

	private ArrayList farmPlotsItems;

	private Dictionary<string, object> realEstateItems;

	private Dictionary<string, object> weaponItems;

	private Dictionary<string, object> armorItems;

	private Dictionary<string, object> vehicleItems;

	private Dictionary<string, object> boostItems;

	private Dictionary<string, object> cropItems;

	private Dictionary<string, object> vipItems;

	private Dictionary<string, object> vipSettingsDictionary;

	/// <summary>
	/// Left null by both constructors, unlike newsFeed, cratesArray and farmRegions, which start as
	/// empty lists.
	/// </summary>
	private ArrayList productInfoList;

	private ArrayList newsFeed;

	private ArrayList cratesArray;

	private ArrayList farmRegions;

	private Dictionary<string, mQuest> questItems;

	private Dictionary<string, mZone> zonesItems;

	private Dictionary<string, mContinent> continentsItems;

	private Dictionary<string, Dictionary<string, object>> goalServerDic;

	/// <summary>
	/// Only the parameterless constructor allocates this; after the dictionary constructor it is
	/// null.
	/// </summary>
	private Dictionary<string, object> expansionItems;

	private int crop_cap;

	/// <summary>
	/// Null after either constructor.
	/// </summary>
	private Dictionary<string, object> activePromoSplash;

	private Dictionary<string, mHero> enemyHeroDictionary;

	/// <summary>
	/// Both constructors allocate this one. The evolution, summon, enhancement-table and
	/// product-configuration dictionaries below are allocated only by the parameterless constructor
	/// and are null otherwise.
	/// </summary>
	private Dictionary<string, object> enhancementSettings;

	private Dictionary<string, object> evolutionSettings;

	private Dictionary<string, object> summonSettings;

	private Dictionary<string, object> enhancementTable;

	private Dictionary<string, object> appleProductsConfiguration;

	private Dictionary<string, mHeroBase> heroBaseItems;

	/// <summary>
	/// Maps a player name, spelled as it was first added, to the GameTimer value at that moment
	/// stored as a string. Both constructors allocate it empty.
	/// </summary>
	private Dictionary<string, object> ignoredPlayers;

	/// <summary>
	/// Not assigned by either constructor, so it is null until set.
	/// </summary>
	private Dictionary<string, object> isoEditedObjects;

	private Dictionary<string, object> spyUserData;

	private Dictionary<string, mHub> hubsItems;

	private Dictionary<string, mCrate> summonCrateItems;

	private Dictionary<string, object> specialsCrateItems;

	private Dictionary<string, mHeroSkill> skillsDictionary;

	private Dictionary<string, object> dailyBonusDict;

	/// <summary>
	/// The four unlock levels are never set by the constructors, so they keep the int default of 0.
	/// </summary>
	private int leftHandUnlockLevel;

	private int rightHandUnlockLevel;

	private int leftGuardUnlockLevel;

	private int rightGuardUnlockLevel;

	private int totalTimeForBattle;

	private int totalTutorialTimeForBattle;

	private string upgradeUrl;

	private int defaultLanguage;

	private Dictionary<string, object> enabledLanguages;

	private int openScreenBeforeEnteringBattle;

	private string deviceToken;

	/// <summary>
	/// Exposed as TransactionId; TransactionDict below is the public name of transactionList.
	/// </summary>
	private int transactioId;

	/// <summary>
	/// Keyed by int, unlike the other string-keyed dictionaries; both constructors allocate it
	/// empty.
	/// </summary>
	private Dictionary<int, object> transactionList;

	private int purchaseFromVault;

	private int denizensCountExpansion_0;

	private int denizensCountExpansion_1;

	private int denizensCountExpansion_2;

	private int denizensCountExpansion_3;

	private mWeatherState weatherState;

	private string deviceId;

	private string sessionId;

	private string server_LB_IP;

	private string buildVersion;

	/// <summary>
	/// The constructors assign the three gift limits directly to the fields, skipping the
	/// properties; all three start at 0.
	/// </summary>
	private int maxGiftSendAllowed;

	private int maxGiftOpenAllowed;

	private int maxGiftDisplayWindow;

	private int soldierPrice;

	private int armyCapacity;

	/// <summary>
	/// Defaults to 15 in both constructors, written straight to the field.
	/// </summary>
	private int maxVipTiers;

	/// <summary>
	/// Never assigned by either constructor, so it is null until set.
	/// </summary>
	private mAllianceSettings allianceSettings;

	/// <summary>
	/// The dictionary constructor sets it to 0f; the parameterless one leaves the float default,
	/// which is also 0.
	/// </summary>
	private float appBackgroundRuntime;

	private string currencySymbol;

	/// <summary>
	/// Both constructors create a fresh mOffersData, so this is non-null right after construction.
	/// </summary>
	private mOffersData offersData;

	private List<mStoreItem> storeItems;

	private List<mIsoObjectExt> launderingItems;

	/// <summary>
	/// A public field with no property wrapper. No constructor sets it, so it keeps the enum
	/// default UI.None, the first member.
	/// </summary>
	public UI currentUI;

	public string CurrencySymbol
	{
		get
		{
			return currencySymbol;
		}
		set
		{
			currencySymbol = value;
		}
	}

	public mOffersData OffersData
	{
		get
		{
			return offersData;
		}
		set
		{
			offersData = value;
		}
	}

	public List<mStoreItem> StoreItems
	{
		get
		{
			return storeItems;
		}
		set
		{
			storeItems = value;
		}
	}

	public string UpgradeUrl
	{
		get
		{
			return upgradeUrl;
		}
		set
		{
			upgradeUrl = value;
		}
	}

	public List<mIsoObjectExt> LaunderingItems
	{
		get
		{
			return launderingItems;
		}
		set
		{
			launderingItems = value;
		}
	}

	public string BuildVersion
	{
		get
		{
			return buildVersion;
		}
		set
		{
			buildVersion = value;
		}
	}

	public int EnergyRegen
	{
		get
		{
			return energyRegen;
		}
		set
		{
			energyRegen = value;
		}
	}

	public int StaminaRegen
	{
		get
		{
			return staminaRegen;
		}
		set
		{
			staminaRegen = value;
		}
	}

	public int TransactionId
	{
		get
		{
			return transactioId;
		}
		set
		{
			transactioId = value;
		}
	}

	public mWeatherState WeatherState
	{
		get
		{
			return weatherState;
		}
		set
		{
			weatherState = value;
		}
	}

	public int MaxVipTiers
	{
		get
		{
			return maxVipTiers;
		}
		set
		{
			maxVipTiers = value;
		}
	}

	/// <summary>
	/// The public name for the field transactionList; get and set pass the same dictionary
	/// reference.
	/// </summary>
	public Dictionary<int, object> TransactionDict
	{
		get
		{
			return transactionList;
		}
		set
		{
			transactionList = value;
		}
	}

	public int OpenScreenBeforeEnteringBattle
	{
		get
		{
			return openScreenBeforeEnteringBattle;
		}
		set
		{
			openScreenBeforeEnteringBattle = value;
		}
	}

	public int DenizensCountExpansion_3
	{
		get
		{
			return denizensCountExpansion_3;
		}
		set
		{
			denizensCountExpansion_3 = value;
		}
	}

	public Dictionary<string, object> DailyBonusDict
	{
		get
		{
			return dailyBonusDict;
		}
		set
		{
			dailyBonusDict = value;
		}
	}

	public Dictionary<string, object> VipSettingsDictionary
	{
		get
		{
			return vipSettingsDictionary;
		}
		set
		{
			vipSettingsDictionary = value;
		}
	}

	public int DenizensCountExpansion_1
	{
		get
		{
			return denizensCountExpansion_1;
		}
		set
		{
			denizensCountExpansion_1 = value;
		}
	}

	public int DenizensCountExpansion_2
	{
		get
		{
			return denizensCountExpansion_2;
		}
		set
		{
			denizensCountExpansion_2 = value;
		}
	}

	public int DenizensCountExpansion_0
	{
		get
		{
			return denizensCountExpansion_0;
		}
		set
		{
			denizensCountExpansion_0 = value;
		}
	}

	public int PurchaseFromVault
	{
		get
		{
			return purchaseFromVault;
		}
		set
		{
			purchaseFromVault = value;
		}
	}

	public Dictionary<string, object> VipItems
	{
		get
		{
			return vipItems;
		}
		set
		{
			vipItems = value;
		}
	}

	public int CatalogVersion
	{
		get
		{
			return catalogVersion;
		}
		set
		{
			catalogVersion = value;
		}
	}

	public int ExpCurrentLevel
	{
		get
		{
			return expCurrentLevel;
		}
		set
		{
			expCurrentLevel = value;
		}
	}

	public int ExpToNextLevel
	{
		get
		{
			return expToNextLevel;
		}
		set
		{
			expToNextLevel = value;
		}
	}

	public int GameTimer
	{
		get
		{
			return gameTimer;
		}
		set
		{
			gameTimer = value;
		}
	}

	public int GameLocalTimeAtSync
	{
		get
		{
			return gameLocalTimeAtSync;
		}
		set
		{
			gameLocalTimeAtSync = value;
		}
	}

	public int GameServerTimeAtSync
	{
		get
		{
			return gameServerTimeAtSync;
		}
		set
		{
			gameServerTimeAtSync = value;
		}
	}

	public ArrayList FarmPlotsItems
	{
		get
		{
			return farmPlotsItems;
		}
		set
		{
			farmPlotsItems = value;
		}
	}

	public int BuildingStaminaCap
	{
		get
		{
			return buildingStaminaCap;
		}
		set
		{
			buildingStaminaCap = value;
		}
	}

	public int ServerPollCounter
	{
		get
		{
			return serverPollCounter;
		}
		set
		{
			serverPollCounter = value;
		}
	}

	public int ServerPollInterval
	{
		get
		{
			return serverPollInterval;
		}
		set
		{
			serverPollInterval = value;
		}
	}

	public int TotalUpdatesCount
	{
		get
		{
			return totalUpdatesCount;
		}
		set
		{
			totalUpdatesCount = value;
		}
	}

	public int CurrentUpdateNumber
	{
		get
		{
			return currentUpdateNumber;
		}
		set
		{
			currentUpdateNumber = value;
		}
	}

	public Dictionary<string, mHeroSkill> SkillsDictionary
	{
		get
		{
			return skillsDictionary;
		}
		set
		{
			skillsDictionary = value;
		}
	}

	public string SecurityEnabled
	{
		get
		{
			return securityEnabled;
		}
		set
		{
			securityEnabled = value;
		}
	}

	public int AttackSkillUnit
	{
		get
		{
			return attackSkillUnit;
		}
		set
		{
			attackSkillUnit = value;
		}
	}

	public int DefenseSkillUnit
	{
		get
		{
			return defenseSkillUnit;
		}
		set
		{
			defenseSkillUnit = value;
		}
	}

	public int StaminaSkillUnit
	{
		get
		{
			return staminaSkillUnit;
		}
		set
		{
			staminaSkillUnit = value;
		}
	}

	public Dictionary<string, mZone> ZonesItems
	{
		get
		{
			return zonesItems;
		}
		set
		{
			zonesItems = value;
		}
	}

	public int HealthSkillUnit
	{
		get
		{
			return healthSkillUnit;
		}
		set
		{
			healthSkillUnit = value;
		}
	}

	public int EnergySkillUnit
	{
		get
		{
			return energySkillUnit;
		}
		set
		{
			energySkillUnit = value;
		}
	}

	public int AttackUnitBonus
	{
		get
		{
			return attackUnitBonus;
		}
		set
		{
			attackUnitBonus = value;
		}
	}

	public int DefenseUnitBonus
	{
		get
		{
			return defenseUnitBonus;
		}
		set
		{
			defenseUnitBonus = value;
		}
	}

	public int StaminaUnitBonus
	{
		get
		{
			return staminaUnitBonus;
		}
		set
		{
			staminaUnitBonus = value;
		}
	}

	public int HealthUnitBonus
	{
		get
		{
			return healthUnitBonus;
		}
		set
		{
			healthUnitBonus = value;
		}
	}

	public int EnergyUnitBonus
	{
		get
		{
			return energyUnitBonus;
		}
		set
		{
			energyUnitBonus = value;
		}
	}

	public int MinimumBounty
	{
		get
		{
			return minimumBounty;
		}
		set
		{
			minimumBounty = value;
		}
	}

	public int HitListFee
	{
		get
		{
			return hitListFee;
		}
		set
		{
			hitListFee = value;
		}
	}

	public int BankDepositCharge
	{
		get
		{
			return bankDepositCharge;
		}
		set
		{
			bankDepositCharge = value;
		}
	}

	public int FarmPlotLimit
	{
		get
		{
			return farmPlotLimit;
		}
		set
		{
			farmPlotLimit = value;
		}
	}

	public int FarmPlotNextLevel
	{
		get
		{
			return farmPlotNextLevel;
		}
		set
		{
			farmPlotNextLevel = value;
		}
	}

	public int SkillResetCost
	{
		get
		{
			return skillResetCost;
		}
		set
		{
			skillResetCost = value;
		}
	}

	public int MinimumUsernameLength
	{
		get
		{
			return minimumUsernameLength;
		}
		set
		{
			minimumUsernameLength = value;
		}
	}

	public int MaximumUsernameLength
	{
		get
		{
			return maximumUsernameLength;
		}
		set
		{
			maximumUsernameLength = value;
		}
	}

	public int FleeStaminaCost
	{
		get
		{
			return fleeStaminaCost;
		}
		set
		{
			fleeStaminaCost = value;
		}
	}

	public int HealthCoins
	{
		get
		{
			return healthCoins;
		}
		set
		{
			healthCoins = value;
		}
	}

	public float HealthCoinsMult
	{
		get
		{
			return healthCoinsMult;
		}
		set
		{
			healthCoinsMult = value;
		}
	}

	public int MarketLockLevel
	{
		get
		{
			return marketLockLevel;
		}
		set
		{
			marketLockLevel = value;
		}
	}

	public int JobsEconCoins
	{
		get
		{
			return jobsEconCoins;
		}
		set
		{
			jobsEconCoins = value;
		}
	}

	public int JobsEconExp
	{
		get
		{
			return jobsEconExp;
		}
		set
		{
			jobsEconExp = value;
		}
	}

	public int FarmEconCoins
	{
		get
		{
			return farmEconCoins;
		}
		set
		{
			farmEconCoins = value;
		}
	}

	public int FarmEconExp
	{
		get
		{
			return farmEconExp;
		}
		set
		{
			farmEconExp = value;
		}
	}

	public int NextEnergySec
	{
		get
		{
			return nextEnergySec;
		}
		set
		{
			nextEnergySec = value;
		}
	}

	public int NextStaminaSec
	{
		get
		{
			return nextStaminaSec;
		}
		set
		{
			nextStaminaSec = value;
		}
	}

	public int NextHealthSec
	{
		get
		{
			return nextHealthSec;
		}
		set
		{
			nextHealthSec = value;
		}
	}

	public int DiamondToCoinRatio
	{
		get
		{
			return diamondToCoinRatio;
		}
		set
		{
			diamondToCoinRatio = value;
		}
	}

	public float SellBuyRatio
	{
		get
		{
			return sellBuyRatio;
		}
		set
		{
			sellBuyRatio = value;
		}
	}

	public float MinimumRaidRep
	{
		get
		{
			return minimumRaidRep;
		}
		set
		{
			minimumRaidRep = value;
		}
	}

	public string DocumentsDirectory
	{
		get
		{
			return documentsDirectory;
		}
		set
		{
			documentsDirectory = value;
		}
	}

	public int ServerTimeOut
	{
		get
		{
			return serverTimeOut;
		}
		set
		{
			serverTimeOut = value;
		}
	}

	public int RenameCost
	{
		get
		{
			return renameCost;
		}
		set
		{
			renameCost = value;
		}
	}

	public string PushNotificationDays
	{
		get
		{
			return pushNotificationDays;
		}
		set
		{
			pushNotificationDays = value;
		}
	}

	public int PushNotificationLaunchCount
	{
		get
		{
			return pushNotificationLaunchCount;
		}
		set
		{
			pushNotificationLaunchCount = value;
		}
	}

	public int Max_cash_property_days
	{
		get
		{
			return max_cash_property_days;
		}
		set
		{
			max_cash_property_days = value;
		}
	}

	public int MaxMovingCharacterCount
	{
		get
		{
			return maxMovingCharacterCount;
		}
		set
		{
			maxMovingCharacterCount = value;
		}
	}

	public int CurrentMovingCharacterCount
	{
		get
		{
			return currentMovingCharacterCount;
		}
		set
		{
			currentMovingCharacterCount = value;
		}
	}

	public int FacebookRewardDiamond
	{
		get
		{
			return facebookRewardDiamond;
		}
		set
		{
			facebookRewardDiamond = value;
		}
	}

	public int InviteFacebookFriendReward
	{
		get
		{
			return inviteFacebookFriendReward;
		}
		set
		{
			inviteFacebookFriendReward = value;
		}
	}

	public int FadFlurryPercentage
	{
		get
		{
			return fadFlurryPercentage;
		}
		set
		{
			fadFlurryPercentage = value;
		}
	}

	public int BuildingEnergyCap
	{
		get
		{
			return buildingEnergyCap;
		}
		set
		{
			buildingEnergyCap = value;
		}
	}

	public int DranoNexPopupTime
	{
		get
		{
			return dranoNexPopupTime;
		}
		set
		{
			dranoNexPopupTime = value;
		}
	}

	public int WeatherCode
	{
		get
		{
			return weatherCode;
		}
		set
		{
			weatherCode = value;
		}
	}

	public int CurrentRegion
	{
		get
		{
			return currentRegion;
		}
		set
		{
			currentRegion = value;
		}
	}

	public int SpyingFromRegion
	{
		get
		{
			return spyingFromRegion;
		}
		set
		{
			spyingFromRegion = value;
		}
	}

	public int OfferCode
	{
		get
		{
			return offerCode;
		}
		set
		{
			offerCode = value;
		}
	}

	public int MobClickCoinsReward
	{
		get
		{
			return mobClickCoinsReward;
		}
		set
		{
			mobClickCoinsReward = value;
		}
	}

	public int MobClickDiamondsReward
	{
		get
		{
			return mobClickDiamondsReward;
		}
		set
		{
			mobClickDiamondsReward = value;
		}
	}

	public int MobClickRandomization
	{
		get
		{
			return mobClickRandomization;
		}
		set
		{
			mobClickRandomization = value;
		}
	}

	public int MobClickDiamondChance
	{
		get
		{
			return mobClickDiamondChance;
		}
		set
		{
			mobClickDiamondChance = value;
		}
	}

	public int MobClickClientInterval
	{
		get
		{
			return mobClickClientInterval;
		}
		set
		{
			mobClickClientInterval = value;
		}
	}

	public int MobClickTimeStamp
	{
		get
		{
			return mobClickTimeStamp;
		}
		set
		{
			mobClickTimeStamp = value;
		}
	}

	public string MobClickCode
	{
		get
		{
			return mobClickCode;
		}
		set
		{
			mobClickCode = value;
		}
	}

	public int FadReward
	{
		get
		{
			return fadReward;
		}
		set
		{
			fadReward = value;
		}
	}

	public string FadCode
	{
		get
		{
			return fadCode;
		}
		set
		{
			fadCode = value;
		}
	}

	public int FadCancelFee
	{
		get
		{
			return fadCancelFee;
		}
		set
		{
			fadCancelFee = value;
		}
	}

	public int FadPeriod
	{
		get
		{
			return fadPeriod;
		}
		set
		{
			fadPeriod = value;
		}
	}

	public int FadClientInterval
	{
		get
		{
			return fadClientInterval;
		}
		set
		{
			fadClientInterval = value;
		}
	}

	public int FadTimeStamp
	{
		get
		{
			return fadTimeStamp;
		}
		set
		{
			fadTimeStamp = value;
		}
	}

	public bool IsMobClickON
	{
		get
		{
			return isMobClickON;
		}
		set
		{
			isMobClickON = value;
		}
	}

	public bool IsFadON
	{
		get
		{
			return isFadON;
		}
		set
		{
			isFadON = value;
		}
	}

	public int ChatIgnoreTime
	{
		get
		{
			return chatIgnoreTime;
		}
		set
		{
			chatIgnoreTime = value;
		}
	}

	public int ChatMinLevel
	{
		get
		{
			return chatMinLevel;
		}
		set
		{
			chatMinLevel = value;
		}
	}

	public int SystemsNewsCounter
	{
		get
		{
			return systemsNewsCounter;
		}
		set
		{
			systemsNewsCounter = value;
		}
	}

	public int MaxLevelCap
	{
		get
		{
			return maxLevelCap;
		}
		set
		{
			maxLevelCap = value;
		}
	}

	public int ZoneMasteryMaxLevel
	{
		get
		{
			return zoneMasteryMaxLevel;
		}
		set
		{
			zoneMasteryMaxLevel = value;
		}
	}

	public bool IsTestMode
	{
		get
		{
			return isTestMode;
		}
		set
		{
			isTestMode = value;
		}
	}

	public bool ShowTestNotice
	{
		get
		{
			return showTestNotice;
		}
		set
		{
			showTestNotice = value;
		}
	}

	public bool IsSpyMode
	{
		get
		{
			return isSpyMode;
		}
		set
		{
			isSpyMode = value;
		}
	}

	public bool FirstConnectionEstablished
	{
		get
		{
			return firstConnectionEstablished;
		}
		set
		{
			firstConnectionEstablished = value;
		}
	}

	public bool StartGameTicker
	{
		get
		{
			return startGameTicker;
		}
		set
		{
			startGameTicker = value;
		}
	}

	public bool AppPurchaseInProgress
	{
		get
		{
			return appPurchaseInProgress;
		}
		set
		{
			appPurchaseInProgress = value;
		}
	}

	public bool WaitingForPollResponse
	{
		get
		{
			return waitingForPollResponse;
		}
		set
		{
			waitingForPollResponse = value;
		}
	}

	public bool IsMusicEnable
	{
		get
		{
			return isMusicEnable;
		}
		set
		{
			isMusicEnable = value;
		}
	}

	public bool IsSfxEnable
	{
		get
		{
			return isSfxEnable;
		}
		set
		{
			isSfxEnable = value;
		}
	}

	public bool IsChatPasscodeSet
	{
		get
		{
			return isChatPasscodeSet;
		}
		set
		{
			isChatPasscodeSet = value;
		}
	}

	public string ChatPasscode
	{
		get
		{
			return chatPasscode;
		}
		set
		{
			chatPasscode = value;
		}
	}

	public bool IsFirstTimeEnablingWorldChat
	{
		get
		{
			return isFirstTimeEnablingWorldChat;
		}
		set
		{
			isFirstTimeEnablingWorldChat = value;
		}
	}

	public bool IsWeatherEnable
	{
		get
		{
			return isWeatherEnable;
		}
		set
		{
			isWeatherEnable = value;
		}
	}

	public bool IsPushNotificationEnable
	{
		get
		{
			return isPushNotificationEnable;
		}
		set
		{
			isPushNotificationEnable = value;
		}
	}

	public bool IsChattingEnable
	{
		get
		{
			return isChattingEnable;
		}
		set
		{
			isChattingEnable = value;
		}
	}

	public bool IsWorldChatEnable
	{
		get
		{
			return isWorldChatEnable;
		}
		set
		{
			isWorldChatEnable = value;
		}
	}

	public bool IsIPad
	{
		get
		{
			return isIPad;
		}
		set
		{
			isIPad = value;
		}
	}

	public bool IsEmailSuccessPopupShown
	{
		get
		{
			return isEmailSuccessPopupShown;
		}
		set
		{
			isEmailSuccessPopupShown = value;
		}
	}

	public string GameHelpURL
	{
		get
		{
			return gameHelpURL;
		}
		set
		{
			gameHelpURL = value;
		}
	}

	public string SystemNewURL
	{
		get
		{
			return systemNewURL;
		}
		set
		{
			systemNewURL = value;
		}
	}

	public string FacebookPermissions
	{
		get
		{
			return facebookPermissions;
		}
		set
		{
			facebookPermissions = value;
		}
	}

	public string UniqueId
	{
		get
		{
			return uniqueId;
		}
		set
		{
			uniqueId = value;
		}
	}

	public string DownloadURL
	{
		get
		{
			return downloadURL;
		}
		set
		{
			downloadURL = value;
		}
	}

	public string ElasticUrl
	{
		get
		{
			return elasticUrl;
		}
		set
		{
			elasticUrl = value;
		}
	}

	public string PlistName
	{
		get
		{
			return plistName;
		}
		set
		{
			plistName = value;
		}
	}

	public mIsoObjectExt FarmPlotObject
	{
		get
		{
			return farmPlotObject;
		}
		set
		{
			farmPlotObject = value;
		}
	}

	public mIsoObjectExt ReGrowthBoostObject
	{
		get
		{
			return reGrowthBoostObject;
		}
		set
		{
			reGrowthBoostObject = value;
		}
	}

	public mIsoObjectExt InstaGrowthBoostObject
	{
		get
		{
			return instaGrowthBoostObject;
		}
		set
		{
			instaGrowthBoostObject = value;
		}
	}

	public mIsoObjectExt BoostEnergyObject
	{
		get
		{
			return boostEnergyObject;
		}
		set
		{
			boostEnergyObject = value;
		}
	}

	public mIsoObjectExt BoostStaminaObject
	{
		get
		{
			return boostStaminaObject;
		}
		set
		{
			boostStaminaObject = value;
		}
	}

	public Dictionary<string, object> LiveCatalogDictionary
	{
		get
		{
			return liveCatalogDictionary;
		}
		set
		{
			liveCatalogDictionary = value;
		}
	}

	public Dictionary<string, object> CurrentPlayerInventory
	{
		get
		{
			return currentPlayerInventory;
		}
		set
		{
			currentPlayerInventory = value;
		}
	}

	public Dictionary<string, object> SpyInventory
	{
		get
		{
			return spyInventory;
		}
		set
		{
			spyInventory = value;
		}
	}

	public Dictionary<string, object> CurrentPlayerInventoryTemp
	{
		get
		{
			return currentPlayerInventoryTemp;
		}
		set
		{
			currentPlayerInventoryTemp = value;
		}
	}

	public Dictionary<string, object> VisitPlayerPlist
	{
		get
		{
			return visitPlayerPlist;
		}
		set
		{
			visitPlayerPlist = value;
		}
	}

	public ArrayList ServerQueue
	{
		get
		{
			return serverQueue;
		}
		set
		{
			serverQueue = value;
		}
	}

	public Dictionary<string, object> DecorItems
	{
		get
		{
			return decorItems;
		}
		set
		{
			decorItems = value;
		}
	}

	public Dictionary<string, object> DefenseItems
	{
		get
		{
			return defenseItems;
		}
		set
		{
			defenseItems = value;
		}
	}

	public Dictionary<string, object> GroundsItems
	{
		get
		{
			return groundsItems;
		}
		set
		{
			groundsItems = value;
		}
	}

	public Dictionary<string, object> RealEstateItems
	{
		get
		{
			return realEstateItems;
		}
		set
		{
			realEstateItems = value;
		}
	}

	public Dictionary<string, object> WeaponItems
	{
		get
		{
			return weaponItems;
		}
		set
		{
			weaponItems = value;
		}
	}

	public Dictionary<string, object> ArmorItems
	{
		get
		{
			return armorItems;
		}
		set
		{
			armorItems = value;
		}
	}

	public Dictionary<string, object> VehicleItems
	{
		get
		{
			return vehicleItems;
		}
		set
		{
			vehicleItems = value;
		}
	}

	public Dictionary<string, object> BoostItems
	{
		get
		{
			return boostItems;
		}
		set
		{
			boostItems = value;
		}
	}

	public Dictionary<string, object> CropItems
	{
		get
		{
			return cropItems;
		}
		set
		{
			cropItems = value;
		}
	}

	public Dictionary<string, mHeroBase> HeroBaseItems
	{
		get
		{
			return heroBaseItems;
		}
		set
		{
			heroBaseItems = value;
		}
	}

	/// <summary>
	/// The getter is private, so outside code can replace the whole dictionary but can't read it
	/// directly. It reads a snapshot from GetIgnoredPlayersCopy instead.
	/// </summary>
	public Dictionary<string, object> IgnoredPlayers
	{
		private get
		{
			return ignoredPlayers;
		}
		set
		{
			ignoredPlayers = value;
		}
	}

	public Dictionary<string, object> IsoEditedObjects
	{
		get
		{
			return isoEditedObjects;
		}
		set
		{
			isoEditedObjects = value;
		}
	}

	public Dictionary<string, object> SpyUserData
	{
		get
		{
			return spyUserData;
		}
		set
		{
			spyUserData = value;
		}
	}

	public Dictionary<string, mContinent> ContinentsItems
	{
		get
		{
			return continentsItems;
		}
		set
		{
			continentsItems = value;
		}
	}

	public Dictionary<string, object> ExpansionItems
	{
		get
		{
			return expansionItems;
		}
		set
		{
			expansionItems = value;
		}
	}

	public Dictionary<string, mHub> HubsItems
	{
		get
		{
			return hubsItems;
		}
		set
		{
			hubsItems = value;
		}
	}

	public Dictionary<string, mQuest> QuestItems
	{
		get
		{
			return questItems;
		}
		set
		{
			questItems = value;
		}
	}

	public Dictionary<string, Dictionary<string, object>> GoalServerDic
	{
		get
		{
			return goalServerDic;
		}
		set
		{
			goalServerDic = value;
		}
	}

	public ArrayList ProductInfoList
	{
		get
		{
			return productInfoList;
		}
		set
		{
			productInfoList = value;
		}
	}

	public ArrayList NewsFeed
	{
		get
		{
			return newsFeed;
		}
		set
		{
			newsFeed = value;
		}
	}

	public ArrayList FarmRegions
	{
		get
		{
			return farmRegions;
		}
		set
		{
			farmRegions = value;
		}
	}

	public ArrayList CratesArray
	{
		get
		{
			return cratesArray;
		}
		set
		{
			cratesArray = value;
		}
	}

	public int ChatSpamLimit
	{
		get
		{
			return chatSpamLimit;
		}
		set
		{
			chatSpamLimit = value;
		}
	}

	public int ChatBufferSize
	{
		get
		{
			return chatBufferSize;
		}
		set
		{
			chatBufferSize = value;
		}
	}

	public int ChatMaxLength
	{
		get
		{
			return chatMaxLength;
		}
		set
		{
			chatMaxLength = value;
		}
	}

	public int ChatDisplayTime
	{
		get
		{
			return chatDisplayTime;
		}
		set
		{
			chatDisplayTime = value;
		}
	}

	public int ChatPollInterval
	{
		get
		{
			return chatPollInterval;
		}
		set
		{
			chatPollInterval = value;
		}
	}

	public int PrivateMsgMaxLength
	{
		get
		{
			return privateMsgMaxLength;
		}
		set
		{
			privateMsgMaxLength = value;
		}
	}

	public int PrivateSubMaxLength
	{
		get
		{
			return privateSubMaxLength;
		}
		set
		{
			privateSubMaxLength = value;
		}
	}

	public int Crop_cap
	{
		get
		{
			return crop_cap;
		}
		set
		{
			crop_cap = value;
		}
	}

	public Dictionary<string, object> ActivePromoSplash
	{
		get
		{
			return activePromoSplash;
		}
		set
		{
			activePromoSplash = value;
		}
	}

	public Dictionary<string, mHero> EnemyHeroDictionary
	{
		get
		{
			return enemyHeroDictionary;
		}
		set
		{
			enemyHeroDictionary = value;
		}
	}

	public Dictionary<string, object> EvolutionSettings
	{
		get
		{
			return evolutionSettings;
		}
		set
		{
			evolutionSettings = value;
		}
	}

	public Dictionary<string, object> EnhancementSettings
	{
		get
		{
			return enhancementSettings;
		}
		set
		{
			enhancementSettings = value;
		}
	}

	public Dictionary<string, object> SummonSettings
	{
		get
		{
			return summonSettings;
		}
		set
		{
			summonSettings = value;
		}
	}

	public Dictionary<string, object> EnhancementTable
	{
		get
		{
			return enhancementTable;
		}
		set
		{
			enhancementTable = value;
		}
	}

	public Dictionary<string, object> AppleProductsConfiguration
	{
		get
		{
			return appleProductsConfiguration;
		}
		set
		{
			appleProductsConfiguration = value;
		}
	}

	public int TotalTimeForBattle
	{
		get
		{
			return totalTimeForBattle;
		}
		set
		{
			totalTimeForBattle = value;
		}
	}

	public int TotalTutorialTimeForBattle
	{
		get
		{
			return totalTutorialTimeForBattle;
		}
		set
		{
			totalTutorialTimeForBattle = value;
		}
	}

	public Dictionary<string, mCrate> SummonCrateItems
	{
		get
		{
			return summonCrateItems;
		}
		set
		{
			summonCrateItems = value;
		}
	}

	public Dictionary<string, object> SpecialsCrateItems
	{
		get
		{
			return specialsCrateItems;
		}
		set
		{
			specialsCrateItems = value;
		}
	}

	public int LeftHandUnlockLevel
	{
		get
		{
			return leftHandUnlockLevel;
		}
		set
		{
			leftHandUnlockLevel = value;
		}
	}

	public int RightHandUnlockLevel
	{
		get
		{
			return rightHandUnlockLevel;
		}
		set
		{
			rightHandUnlockLevel = value;
		}
	}

	public int LeftGuardUnlockLevel
	{
		get
		{
			return leftGuardUnlockLevel;
		}
		set
		{
			leftGuardUnlockLevel = value;
		}
	}

	public int RightGuardUnlockLevel
	{
		get
		{
			return rightGuardUnlockLevel;
		}
		set
		{
			rightGuardUnlockLevel = value;
		}
	}

	public int ReqestTimeForServerCall
	{
		get
		{
			return reqestTimeForServerCall;
		}
		set
		{
			reqestTimeForServerCall = value;
		}
	}

	public int DefaultLanguage
	{
		get
		{
			return defaultLanguage;
		}
		set
		{
			defaultLanguage = value;
		}
	}

	public Dictionary<string, object> EnabledLanguages
	{
		get
		{
			return enabledLanguages;
		}
		set
		{
			enabledLanguages = value;
		}
	}

	public string DeviceToken
	{
		get
		{
			return deviceToken;
		}
		set
		{
			deviceToken = value;
		}
	}

	public string DeviceId
	{
		get
		{
			return deviceId;
		}
		set
		{
			deviceId = value;
		}
	}

	public string SessionId
	{
		get
		{
			return sessionId;
		}
		set
		{
			sessionId = value;
		}
	}

	public string Server_LB_IP
	{
		get
		{
			return server_LB_IP;
		}
		set
		{
			server_LB_IP = value;
		}
	}

	public int MaxGiftSendAllowed
	{
		get
		{
			return maxGiftSendAllowed;
		}
		set
		{
			maxGiftSendAllowed = value;
		}
	}

	public int MaxGiftOpenAllowed
	{
		get
		{
			return maxGiftOpenAllowed;
		}
		set
		{
			maxGiftOpenAllowed = value;
		}
	}

	public int ArmyCapacity
	{
		get
		{
			return armyCapacity;
		}
		set
		{
			armyCapacity = value;
		}
	}

	public int SoldierPrice
	{
		get
		{
			return soldierPrice;
		}
		set
		{
			soldierPrice = value;
		}
	}

	public int MaxGiftDisplayWindow
	{
		get
		{
			return maxGiftDisplayWindow;
		}
		set
		{
			maxGiftDisplayWindow = value;
		}
	}

	public mAllianceSettings AllianceSettings
	{
		get
		{
			return allianceSettings;
		}
		set
		{
			allianceSettings = value;
		}
	}

	public float AppBackgroundRuntime
	{
		get
		{
			return appBackgroundRuntime;
		}
		set
		{
			appBackgroundRuntime = value;
		}
	}

	/// <summary>
	/// Builds the defaults for a fresh session. Scalars get fixed starting values, most collections
	/// are allocated empty, CurrentPlayerInventory starts as an empty dictionary and PlistName as
	/// string.Empty.
	/// </summary>
	public mGameData()
	{
		// Subtracting the Unix epoch from UtcNow gives a TimeSpan. TotalSeconds is a double, and
		// the int cast drops the fractional part, so 90.7 seconds after the epoch would store 90.
		reqestTimeForServerCall = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		// These two caps start at -1 while the counters after them start at 0.
		ZoneMasteryMaxLevel = -1;
		MaxLevelCap = -1;
		CatalogVersion = 0;
		ExpCurrentLevel = 0;
		ExpToNextLevel = 0;
		GameTimer = 0;
		GameLocalTimeAtSync = 0;
		GameServerTimeAtSync = 0;
		ServerPollCounter = 0;
		ServerPollInterval = 0;
		TotalUpdatesCount = 0;
		CurrentUpdateNumber = 0;
		AttackSkillUnit = 0;
		DefenseSkillUnit = 0;
		StaminaSkillUnit = 0;
		HealthSkillUnit = 0;
		EnergySkillUnit = 0;
		AttackUnitBonus = 0;
		DefenseUnitBonus = 0;
		StaminaUnitBonus = 0;
		HealthUnitBonus = 0;
		EnergyUnitBonus = 0;
		MinimumBounty = 0;
		HitListFee = 0;
		BankDepositCharge = 0;
		FarmPlotLimit = 0;
		FarmPlotNextLevel = 0;
		SkillResetCost = 0;
		FleeStaminaCost = 0;
		HealthCoins = 0;
		HealthCoinsMult = 0f;
		MarketLockLevel = 0;
		JobsEconCoins = 0;
		JobsEconExp = 0;
		FarmEconCoins = 0;
		FarmEconExp = 0;
		NextEnergySec = 0;
		NextStaminaSec = 0;
		NextHealthSec = 0;
		EnergyRegen = 0;
		StaminaRegen = 0;
		// The few non-zero numeric defaults in this block (1000, 1f, 30, 3, 10, 5, 15, 86400, 150,
		// 20) match those in the dictionary constructor.
		DiamondToCoinRatio = 1000;
		SellBuyRatio = 1f;
		MinimumRaidRep = 1f;
		ServerTimeOut = 30;
		// A single string holding comma-separated numbers.
		PushNotificationDays = "4,7,15";
		PushNotificationLaunchCount = 3;
		Max_cash_property_days = 1;
		MaxMovingCharacterCount = 10;
		CurrentMovingCharacterCount = 0;
		FacebookRewardDiamond = 0;
		InviteFacebookFriendReward = 0;
		FadFlurryPercentage = 0;
		BuildingStaminaCap = 0;
		BuildingEnergyCap = 0;
		ChatIgnoreTime = 5;
		WeatherCode = 0;
		CurrentRegion = 0;
		SpyingFromRegion = 0;
		OfferCode = 0;
		MobClickCoinsReward = 0;
		MobClickDiamondsReward = 0;
		MobClickRandomization = 0;
		MobClickDiamondChance = 0;
		MobClickClientInterval = 0;
		MobClickTimeStamp = 0;
		FadReward = 0;
		FadCancelFee = 0;
		FadPeriod = 0;
		FadClientInterval = 0;
		FadTimeStamp = 0;
		SystemsNewsCounter = 0;
		// These lines write the gift limit fields directly instead of going through their
		// properties; the result is the same.
		maxGiftSendAllowed = 0;
		maxGiftOpenAllowed = 0;
		maxGiftDisplayWindow = 0;
		SoldierPrice = 0;
		ArmyCapacity = 0;
		maxVipTiers = 15;
		DranoNexPopupTime = 86400;
		IsMobClickON = false;
		IsFadON = false;
		IsTestMode = false;
		ShowTestNotice = false;
		IsSpyMode = false;
		FirstConnectionEstablished = false;
		StartGameTicker = false;
		AppPurchaseInProgress = false;
		WaitingForPollResponse = false;
		IsMusicEnable = true;
		IsSfxEnable = true;
		IsWeatherEnable = true;
		IsChattingEnable = true;
		IsWorldChatEnable = true;
		IsPushNotificationEnable = false;
		IsFirstTimeEnablingWorldChat = false;
		IsChatPasscodeSet = false;
		IsIPad = false;
		IsEmailSuccessPopupShown = false;
		UniqueId = null;
		DownloadURL = null;
		ElasticUrl = null;
		// The empty string here is where this constructor differs from the dictionary one, which
		// uses "playerData".
		PlistName = string.Empty;
		MobClickCode = null;
		FadCode = null;
		GameHelpURL = null;
		SystemNewURL = null;
		FacebookPermissions = null;
		FarmPlotObject = null;
		ReGrowthBoostObject = null;
		InstaGrowthBoostObject = null;
		BoostEnergyObject = null;
		BoostStaminaObject = null;
		ChatSpamLimit = 0;
		ChatBufferSize = 0;
		ChatMaxLength = 0;
		ChatDisplayTime = 0;
		ChatPollInterval = 0;
		PrivateMsgMaxLength = 150;
		PrivateSubMaxLength = 20;
		Crop_cap = 0;
		// Repeats the field initializer's value, so a property that was changed can't have
		// happened yet at this point anyway.
		DocumentsDirectory = Application.persistentDataPath;
		LiveCatalogDictionary = null;
		// Allocated here, so callers that build the object this way can add to the inventory right
		// away.
		CurrentPlayerInventory = new Dictionary<string, object>();
		VisitPlayerPlist = null;
		ServerQueue = new ArrayList();
		DecorItems = new Dictionary<string, object>();
		DefenseItems = new Dictionary<string, object>();
		GroundsItems = new Dictionary<string, object>();
		RealEstateItems = new Dictionary<string, object>();
		VipSettingsDictionary = new Dictionary<string, object>();
		WeaponItems = new Dictionary<string, object>();
		ArmorItems = new Dictionary<string, object>();
		VehicleItems = new Dictionary<string, object>();
		BoostItems = new Dictionary<string, object>();
		CropItems = new Dictionary<string, object>();
		// Assigned through the field rather than the VipItems property; either way it ends up as a
		// new empty dictionary.
		vipItems = new Dictionary<string, object>();
		NewsFeed = new ArrayList();
		FarmRegions = new ArrayList();
		FarmPlotsItems = new ArrayList();
		CratesArray = new ArrayList();
		ProductInfoList = null;
		DefaultLanguage = 0;
		ActivePromoSplash = null;
		SkillsDictionary = new Dictionary<string, mHeroSkill>();
		dailyBonusDict = new Dictionary<string, object>();
		EnemyHeroDictionary = new Dictionary<string, mHero>();
		enhancementSettings = new Dictionary<string, object>();
		evolutionSettings = new Dictionary<string, object>();
		summonSettings = new Dictionary<string, object>();
		// These settings dictionaries are allocated only in this constructor; the dictionary
		// constructor leaves them null.
		enhancementTable = new Dictionary<string, object>();
		appleProductsConfiguration = new Dictionary<string, object>();
		ExpansionItems = new Dictionary<string, object>();
		HeroBaseItems = new Dictionary<string, mHeroBase>();
		ContinentsItems = new Dictionary<string, mContinent>();
		ZonesItems = new Dictionary<string, mZone>();
		QuestItems = new Dictionary<string, mQuest>();
		HubsItems = new Dictionary<string, mHub>();
		GoalServerDic = new Dictionary<string, Dictionary<string, object>>();
		SummonCrateItems = new Dictionary<string, mCrate>();
		SpecialsCrateItems = new Dictionary<string, object>();
		enabledLanguages = new Dictionary<string, object>();
		// Starting empty means IsPlayerIgnored and GetNameIfIgnored can enumerate the keys at once
		// without a null check.
		ignoredPlayers = new Dictionary<string, object>();
		TotalTimeForBattle = 0;
		TotalTutorialTimeForBattle = 0;
		// Stored as a string, not a number.
		SecurityEnabled = "5002";
		DeviceToken = string.Empty;
		TransactionId = 0;
		TransactionDict = new Dictionary<int, object>();
		PurchaseFromVault = 0;
		// Non-null empty containers for offers, store items and laundering items.
		offersData = new mOffersData();
		storeItems = new List<mStoreItem>();
		launderingItems = new List<mIsoObjectExt>();
	}

	/// <summary>
	/// Takes a dictionary argument but fills the same defaults through assignments alone. It
	/// differs from the parameterless constructor in a few places. PlistName becomes "playerData"
	/// and CurrentPlayerInventory stays null. ExpansionItems and the evolution, summon,
	/// enhancement-table and product-configuration dictionaries are not allocated.
	/// </summary>
	public mGameData(Dictionary<string, object> dict)
	{
		// Same Unix-seconds calculation as the other constructor, truncated to int.
		reqestTimeForServerCall = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		ZoneMasteryMaxLevel = -1;
		MaxLevelCap = -1;
		CatalogVersion = 0;
		ExpCurrentLevel = 0;
		ExpToNextLevel = 0;
		GameTimer = 0;
		GameLocalTimeAtSync = 0;
		GameServerTimeAtSync = 0;
		ServerPollCounter = 0;
		ServerPollInterval = 0;
		TotalUpdatesCount = 0;
		CurrentUpdateNumber = 0;
		AttackSkillUnit = 0;
		DefenseSkillUnit = 0;
		StaminaSkillUnit = 0;
		HealthSkillUnit = 0;
		EnergySkillUnit = 0;
		AttackUnitBonus = 0;
		DefenseUnitBonus = 0;
		StaminaUnitBonus = 0;
		HealthUnitBonus = 0;
		EnergyUnitBonus = 0;
		MinimumBounty = 0;
		HitListFee = 0;
		BankDepositCharge = 0;
		FarmPlotLimit = 0;
		FarmPlotNextLevel = 0;
		SkillResetCost = 0;
		FleeStaminaCost = 0;
		// Set to 0f here and again at the end of this constructor; both writes store the same
		// value.
		AppBackgroundRuntime = 0f;
		HealthCoins = 0;
		HealthCoinsMult = 0f;
		MarketLockLevel = 0;
		JobsEconCoins = 0;
		JobsEconExp = 0;
		FarmEconCoins = 0;
		FarmEconExp = 0;
		NextEnergySec = 0;
		NextStaminaSec = 0;
		NextHealthSec = 0;
		EnergyRegen = 0;
		StaminaRegen = 0;
		DiamondToCoinRatio = 1000;
		SellBuyRatio = 1f;
		MinimumRaidRep = 1f;
		ServerTimeOut = 30;
		PushNotificationDays = "4,7,15";
		PushNotificationLaunchCount = 3;
		Max_cash_property_days = 1;
		MaxMovingCharacterCount = 10;
		CurrentMovingCharacterCount = 0;
		FacebookRewardDiamond = 0;
		InviteFacebookFriendReward = 0;
		FadFlurryPercentage = 0;
		BuildingStaminaCap = 0;
		BuildingEnergyCap = 0;
		ChatIgnoreTime = 5;
		WeatherCode = 0;
		CurrentRegion = 0;
		SpyingFromRegion = 0;
		OfferCode = 0;
		MobClickCoinsReward = 0;
		MobClickDiamondsReward = 0;
		MobClickRandomization = 0;
		MobClickDiamondChance = 0;
		MobClickClientInterval = 0;
		MobClickTimeStamp = 0;
		FadReward = 0;
		FadCancelFee = 0;
		FadPeriod = 0;
		FadClientInterval = 0;
		FadTimeStamp = 0;
		SystemsNewsCounter = 0;
		maxGiftSendAllowed = 0;
		maxGiftOpenAllowed = 0;
		maxGiftDisplayWindow = 0;
		SoldierPrice = 0;
		ArmyCapacity = 0;
		maxVipTiers = 15;
		DranoNexPopupTime = 86400;
		IsMobClickON = false;
		IsFadON = false;
		IsTestMode = false;
		ShowTestNotice = false;
		IsSpyMode = false;
		FirstConnectionEstablished = false;
		StartGameTicker = false;
		AppPurchaseInProgress = false;
		WaitingForPollResponse = false;
		IsMusicEnable = true;
		IsSfxEnable = true;
		IsWeatherEnable = true;
		IsChattingEnable = true;
		IsWorldChatEnable = true;
		// Unlike the other constructor, IsFirstTimeEnablingWorldChat and IsChatPasscodeSet aren't
		// written here, so they keep the bool default false. The outcome matches.
		IsPushNotificationEnable = false;
		IsIPad = false;
		IsEmailSuccessPopupShown = false;
		UniqueId = null;
		DownloadURL = null;
		ElasticUrl = null;
		// A fixed name here, where the parameterless constructor leaves it empty.
		PlistName = "playerData";
		MobClickCode = null;
		FadCode = null;
		GameHelpURL = null;
		SystemNewURL = null;
		FacebookPermissions = null;
		FarmPlotObject = null;
		ReGrowthBoostObject = null;
		InstaGrowthBoostObject = null;
		BoostEnergyObject = null;
		BoostStaminaObject = null;
		ChatSpamLimit = 0;
		ChatBufferSize = 0;
		ChatMaxLength = 0;
		ChatDisplayTime = 0;
		ChatPollInterval = 0;
		PrivateMsgMaxLength = 150;
		PrivateSubMaxLength = 20;
		Crop_cap = 0;
		DocumentsDirectory = Application.persistentDataPath;
		LiveCatalogDictionary = null;
		// Left null in this constructor, so code using this path must assign an inventory before
		// adding to it.
		CurrentPlayerInventory = null;
		VisitPlayerPlist = null;
		ServerQueue = new ArrayList();
		DecorItems = new Dictionary<string, object>();
		DefenseItems = new Dictionary<string, object>();
		GroundsItems = new Dictionary<string, object>();
		RealEstateItems = new Dictionary<string, object>();
		VipSettingsDictionary = new Dictionary<string, object>();
		WeaponItems = new Dictionary<string, object>();
		ArmorItems = new Dictionary<string, object>();
		VehicleItems = new Dictionary<string, object>();
		BoostItems = new Dictionary<string, object>();
		CropItems = new Dictionary<string, object>();
		vipItems = new Dictionary<string, object>();
		NewsFeed = new ArrayList();
		FarmRegions = new ArrayList();
		FarmPlotsItems = new ArrayList();
		CratesArray = new ArrayList();
		ProductInfoList = null;
		DefaultLanguage = 0;
		ActivePromoSplash = null;
		SkillsDictionary = new Dictionary<string, mHeroSkill>();
		dailyBonusDict = new Dictionary<string, object>();
		EnemyHeroDictionary = new Dictionary<string, mHero>();
		// Goes through the property, unlike the parameterless constructor's direct field write.
		// Evolution, summon and enhancement-table settings stay null here.
		EnhancementSettings = new Dictionary<string, object>();
		HeroBaseItems = new Dictionary<string, mHeroBase>();
		ContinentsItems = new Dictionary<string, mContinent>();
		ZonesItems = new Dictionary<string, mZone>();
		QuestItems = new Dictionary<string, mQuest>();
		HubsItems = new Dictionary<string, mHub>();
		GoalServerDic = new Dictionary<string, Dictionary<string, object>>();
		SummonCrateItems = new Dictionary<string, mCrate>();
		SpecialsCrateItems = new Dictionary<string, object>();
		// Both constructors allocate the language and ignore dictionaries empty.
		enabledLanguages = new Dictionary<string, object>();
		ignoredPlayers = new Dictionary<string, object>();
		TotalTimeForBattle = 0;
		TotalTutorialTimeForBattle = 0;
		SecurityEnabled = "5002";
		DeviceToken = string.Empty;
		TransactionId = 0;
		TransactionDict = new Dictionary<int, object>();
		PurchaseFromVault = 0;
		offersData = new mOffersData();
		storeItems = new List<mStoreItem>();
		launderingItems = new List<mIsoObjectExt>();
		// The second write of 0f to this value in this constructor.
		AppBackgroundRuntime = 0f;
	}

	/// <summary>
	/// Returns a new Dictionary built from the current entries, so a caller can enumerate or change
	/// the result without touching the live list. Expired entries are not pruned first; call
	/// RunAnUnignorePass before copying if only active entries are wanted.
	/// </summary>
	public Dictionary<string, object> GetIgnoredPlayersCopy()
	{
		// The Dictionary copy constructor gets the live dictionary through the private getter; a
		// null list would make this throw.
		return new Dictionary<string, object>(IgnoredPlayers);
	}

	/// <summary>
	/// Adds a name with the current GameTimer as its timestamp and persists the list. Returns false
	/// when the name, compared case-insensitively, is already actively ignored. An expired entry
	/// for the name is removed during the check, so the call then re-adds it with a fresh stamp and
	/// returns true.
	/// </summary>
	public bool AddPlayerToIgnoredPlayersList(string username)
	{
		// IsPlayerIgnored can remove an expired entry before returning false, so by the time Add
		// runs no key differing only in case is left to clash with it.
		if (!IsPlayerIgnored(username))
		{
			// The key keeps the caller's spelling, and later lookups match it ignoring case. The
			// value is a string, read back as an int in GetTimeStamp.
			IgnoredPlayers.Add(username, GameTimer.ToString());
			// Saving happens only on a successful add; the remove and expiry paths below don't
			// save.
			SaveIgnoredPlayersPrefs();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes the entry whose stored key matches the name ignoring case and returns true, or
	/// returns false if there is none. The expiry time isn't checked, and the change isn't
	/// persisted here; call SaveIgnoredPlayersPrefs to store it.
	/// </summary>
	public bool RemovePlayerFromIgnoredPlayersList(string username)
	{
		// The stored spelling is needed because Dictionary.Remove compares keys exactly. A name
		// typed in a different case would otherwise not be found.
		string nameIfIgnored = GetNameIfIgnored(username);
		if (nameIfIgnored != null)
		{
			IgnoredPlayers.Remove(nameIfIgnored);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hands the live ignore dictionary to the preferences singleton's IgnoredPlayers property,
	/// then calls SavePrefs. The assignment has to come first so the save includes the current
	/// list.
	/// </summary>
	public void SaveIgnoredPlayersPrefs()
	{
		Singleton<cPlayerPrefs>.Instance.IgnoredPlayers = IgnoredPlayers;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	/// <summary>
	/// Scans every key in order and returns the first one that equals the given name under an
	/// ordinal, case-insensitive comparison, or null if none does. For example, "Bob" finds a
	/// stored "bob" and returns "bob".
	/// </summary>
	private string GetNameIfIgnored(string playerName)
	{
		// Linear over all keys, so each lookup costs one comparison per ignored player.
		foreach (string key in IgnoredPlayers.Keys)
		{
			// Equals is called on the argument, so a null name throws once the list has at least
			// one key.
			if (playerName.Equals(key, StringComparison.OrdinalIgnoreCase))
			{
				return key;
			}
		}
		return null;
	}

	/// <summary>
	/// True only when the name is listed and its ignore time has not run out. If the time has run
	/// out, the entry is deleted as part of this call and false is returned, so a plain query can
	/// shrink the list.
	/// </summary>
	public bool IsPlayerIgnored(string playerName)
	{
		string nameIfIgnored = GetNameIfIgnored(playerName);
		if (nameIfIgnored == null)
		{
			return false;
		}
		// Delegates both the expiry test and the removal, so one lookup decides the answer and
		// cleans up.
		if (CheckTimeAndUnignoreUser(nameIfIgnored))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Removes every expired entry from the ignore list. It does not persist the result.
	/// </summary>
	public void RunAnUnignorePass()
	{
		// Records whether this enumeration removed an entry.
		bool flag = false;
		foreach (KeyValuePair<string, object> ignoredPlayer in IgnoredPlayers)
		{
			// CheckTimeAndUnignoreUser may remove the current key from the dictionary being
			// enumerated. Continuing the foreach after that would throw an
			// InvalidOperationException.
			if (CheckTimeAndUnignoreUser(ignoredPlayer.Key))
			{
				flag = true;
				// Leaving right after a removal avoids touching the modified enumerator.
				break;
			}
		}
		if (flag)
		{
			// Starts a fresh enumeration after each removal. Each call deletes at most one entry,
			// so the recursion goes one level deeper per expired entry and stops on the first pass
			// that removes nothing. With three expired names, it takes four calls in all.
			RunAnUnignorePass();
		}
	}

	/// <summary>
	/// Looks the name up ignoring case and, if found, removes it when its time has run out. Whether
	/// it removed the entry is not reported, and prefs aren't saved.
	/// </summary>
	public void UnignoreUserIfTimeComplete(string username)
	{
		string nameIfIgnored = GetNameIfIgnored(username);
		if (nameIfIgnored != null)
		{
			CheckTimeAndUnignoreUser(nameIfIgnored);
		}
	}

	/// <summary>
	/// Returns false and leaves the entry when time is left. Otherwise it removes the entry under
	/// its exact stored key and returns true. The name passed in must already be the stored
	/// spelling, as GetNameIfIgnored returns.
	/// </summary>
	private bool CheckTimeAndUnignoreUser(string ignoredName)
	{
		if (IsIgnoreTimeLeft(GetTimeStamp(ignoredName)))
		{
			return false;
		}
		// Removal comes after the time check, so an entry still inside its window is never
		// touched.
		IgnoredPlayers.Remove(ignoredName);
		return true;
	}

	/// <summary>
	/// Fetches the stored value for the exact key and converts it to int through GenericHelper. The
	/// value was written as GameTimer.ToString() in AddPlayerToIgnoredPlayersList.
	/// </summary>
	private int GetTimeStamp(string username)
	{
		return GenericHelper.IntValue(GenericHelper.GetValue(IgnoredPlayers, username));
	}

	/// <summary>
	/// True while the entry should stay ignored. Elapsed time is the shared instance's GameTimer
	/// minus the stamp, divided by 60 with integer truncation. It must exceed ChatIgnoreTime to end
	/// the ignore.
	/// </summary>
	private bool IsIgnoreTimeLeft(int timeStamp)
	{
		// Reads GameTimer through the singleton, not this instance. With stamp 1000 and GameTimer
		// 1359, (359)/60 is 5. A timer that has fallen below the stamp gives a negative
		// difference; for example -30/60 truncates to 0, which counts as time left.
		int num = (Singleton<cData>.Instance.GameData.GameTimer - timeStamp) / 60;
		// A strict comparison. With ChatIgnoreTime 5, a result of 5 still keeps the entry, and at
		// GameTimer 1360 the result 6 ends it.
		if (num > Singleton<cData>.Instance.GameData.ChatIgnoreTime)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The value kept in the public currentUI field.
	/// </summary>
	public enum UI
	{
		/// <summary>
		/// First member, so it is the value of currentUI until something assigns another.
		/// </summary>
		None,
		hud,
		baseMarket,
		expansionsMarket,
		specialsMarket
	}
}
