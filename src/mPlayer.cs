/*
 * Holds one player's stats, guild, war, mailbox and hero-slot state. The constructor fills it once
 * from a string-keyed dictionary, and callers then read and change it through properties. Integers
 * and strings are pulled through GenericHelper by fixed keys. String values equal to "5010" are
 * dropped in favour of defaults, several loaded counters are clamped at zero, and empty
 * collections are created. Most properties pass straight through to their fields. Energy and
 * Stamina instead cap the stored value at EnergyCap and StaminaCap, so those caps should be set
 * before assigning energy or stamina.
 */
using System.Collections.Generic;
using DebugUtility;

public class mPlayer
{
	/// <summary>
	/// The constructor writes these fields directly, so values loaded from the dictionary skip the
	/// capping done by the Energy and Stamina setters.
	/// </summary>
	protected int gold;
	protected int gems;
	protected int experience;
	protected int reputation;
	protected int level;
	protected int health;
	protected int stamina;
	protected int energy;
	protected int skillAttack;
	protected int skillDefense;
	protected int skillEnergy;
	protected int skillHealth;
	protected int skillStamina;
	protected int skillFarming;
	protected int skillPoints;
	protected int fightsWon;
	protected int fightsLost;
	protected int hitKills;
	protected int hitDeaths;
	protected int mapLevel;
	protected int armyCount;
	protected int bankCoins;
	/// <summary>
	/// Not loaded from the dictionary; it starts at -1 and changes only through
	/// RemainingStaminaCount.
	/// </summary>
	protected int remainingStaminaCount;
	/// <summary>
	/// Stored as an int and set to 0 by the constructor rather than read from the dictionary.
	/// </summary>
	protected int isSpyPersonIsWarOpponent;
	protected int energyCap;
	protected int staminaCap;
	protected int healthCap;
	protected int reputationCap;
	protected int honourPts;
	protected int gender;
	protected int asn_count;
	protected string playername;
	/// <summary>
	/// Both email fields default to "5010" and take the dictionary value only when it is present
	/// and differs from that string.
	/// </summary>
	protected string emailID;
	protected string emailQuestStatus;
	/// <summary>
	/// Null when the dictionary has no guild ID or holds "5010" for it; guildName and guildStatus
	/// are left null by the constructor.
	/// </summary>
	protected string guildId;
	protected string guildName;
	protected string guildStatus;
	protected int guildWarPoints;
	protected int guildHonorPoints;
	protected int guildRank;
	protected int guildLastForceWarTime;
	protected int sendSupplyCount;
	protected int sendGiftCount;
	protected int openSupplyCount;
	protected int openGiftCount;
	protected string warId;
	protected int warStatus;
	protected int warType;
	protected string targetGuildName;
	
	/// <summary>
	/// The five hero slots are not filled by the constructor and stay null until assigned through
	/// their properties.
	/// </summary>
	protected mHero leftGuardian;
	protected mHero leftHand;
	
	protected mHero leader;
	
	protected mHero rightHand;
	protected mHero rightGuardian;
	
	/// <summary>
	/// Keyed by string and empty at construction.
	/// </summary>
	protected Dictionary<string,mHero> heroDictionary;
	protected Dictionary<int,int> vipHeroCountDictionary;
	/// <summary>
	/// Holds the caller's dictionary reference, so later changes the caller makes to it show up
	/// here as well.
	/// </summary>
	protected Dictionary<string,object> loadDictionary;
	protected Dictionary<int,int> ownedItemsCounts; // Used in mybag
	/// <summary>
	/// The constructor never creates this list, so it stays null until VipGiftsArray is assigned.
	/// </summary>
	protected List<object> vipGiftsArray; // Used in VIP service
	protected Dictionary<string,object> inboxMessages; // all inbox messages
	protected Dictionary<string,object> news; // all news for a player
	protected string latestMessageTimestamp;
	protected int newMailCount;
	protected int unreadNewsCount;
	protected int readSystemNewsCount;
	
	
	
	
	protected int vipTier; /// current vip tier of player
	protected int totalSpending;
	
	
	/// <summary>
	/// Each constructed player gets a new, empty counter.
	/// </summary>
	private mItemCounter itemCounterDic;
	
	private mIsoObjectExt soldiersUnit;								/// this is used to save InBattle units   
	
	/// <summary>
	/// The four values below are logged by the constructor and then clamped so that negatives
	/// become 0.
	/// </summary>
	private int attackScore;
	private int defenseScore;
	private int reputationPercentage;
	private int baseDefense;
	/// <summary>
	/// Initializes a new instance of the <see cref="mPlayer"/> class.
	/// </summary>
	public mPlayer(Dictionary<string,object> dict)
	{
		// Only the reference is stored; nothing is copied out of dict beyond the fields read
		// below.
		loadDictionary = dict;
		
		// Goes through the property, which stores the new empty map in ownedItemsCounts.
		OwnedItemsCounts = new Dictionary<int, int>();
		
		IsSpyPersonIsWarOpponent = 0;
		
		// Stats are copied straight into fields, so an energy or stamina value above its cap is
		// kept as loaded; the caps themselves are read further down.
		gold = GenericHelper.GetInt("i22", dict);
		gems = GenericHelper.GetInt("i17", dict);
		experience = GenericHelper.GetInt("i34", dict);
		level = GenericHelper.GetInt("i28", dict);
		energy = GenericHelper.GetInt("i99", dict);
		reputation = GenericHelper.GetInt("i26", dict);
		health = GenericHelper.GetInt("i20", dict);
		stamina = GenericHelper.GetInt("i16", dict);
		
		HonourPts = GenericHelper.GetInt("i3245", dict);
		
		
		skillAttack = GenericHelper.GetInt("i13", dict);
		skillDefense = GenericHelper.GetInt("i23", dict);
		skillHealth = GenericHelper.GetInt("i18", dict);
		skillEnergy = GenericHelper.GetInt("i76", dict);
		skillStamina = GenericHelper.GetInt("i14", dict);
		skillFarming = GenericHelper.GetInt("i19", dict);
		skillPoints = GenericHelper.GetInt("i21", dict);
		
		fightsWon = GenericHelper.GetInt("i27", dict);
		fightsLost = GenericHelper.GetInt("i12", dict);
		hitKills = GenericHelper.GetInt("i24", dict);
		hitDeaths = GenericHelper.GetInt("i25", dict);
		
		mapLevel = GenericHelper.GetInt("i54", dict);
		armyCount = GenericHelper.GetInt("i15", dict);
		bankCoins = GenericHelper.GetInt("i172", dict);
		gender = GenericHelper.GetInt("i3311", dict);
		energyCap = GenericHelper.GetInt("i102", dict);
		staminaCap = GenericHelper.GetInt("i101", dict);
		healthCap = GenericHelper.GetInt("i100", dict);
		reputationCap = GenericHelper.GetInt("i180", dict);
		
		vipTier = GenericHelper.GetInt("i3290", dict);
		totalSpending = GenericHelper.GetInt("i3291", dict);
		
		// These defaults stand unless the email checks below find a different value.
		emailID = "5010";
		emailQuestStatus = "5010";
		
		// Set to -1 here, as RemainingSkillPoints is a few lines below; callers see -1 until they
		// assign a value.
		remainingStaminaCount = -1;
		// Asn Count
		asn_count = GenericHelper.GetInt("i416", dict);
		
		playername = GenericHelper.GetString("i31", dict);
		string eMailCheck = null;
		guildId = null;
		guildRank = 0;
		string guildIdCheck = null;
		
		// The key is read once to test for null and again to keep it. A stored "5010" fails the
		// second test, so emailID then stays at its default.
		if(GenericHelper.GetString("i188", dict) != null)
			eMailCheck = GenericHelper.GetString("i188", dict);
		if((eMailCheck != null) && (!eMailCheck.Equals("5010")))
			emailID = GenericHelper.GetString("i188", dict);
		
		string eMailCheck1 = null;
		if(GenericHelper.GetString("i695", dict) != null)
			eMailCheck1 = GenericHelper.GetString("i695", dict);
		
		// Same rule as the email ID: a null or "5010" value keeps the default quest status.
		if((eMailCheck1 != null) && (!eMailCheck1.Equals("5010")))
		{
			emailQuestStatus = GenericHelper.GetString("i695", dict);
		}
		
		// guildId stays null unless a value other than "5010" is present.
		if(GenericHelper.GetString("i451", dict) != null)
			guildIdCheck = GenericHelper.GetString("i451", dict);
		
		if((guildIdCheck != null) && (!guildIdCheck.Equals("5010")))
			guildId = GenericHelper.GetString("i451", dict);
		
		guildWarPoints = GenericHelper.GetInt("i455", dict);
		// Negative war points are stored as 0; for example, -5 becomes 0 and 12 stays 12.
		if(guildWarPoints < 0)
		{
			guildWarPoints = 0;
		}
		
		guildHonorPoints = GenericHelper.GetInt("i3298", dict);
		// Same clamp for honor points: any negative value becomes 0.
		guildHonorPoints = (guildHonorPoints < 0) ? 0 : guildHonorPoints;
		
		string guildRankCheck = null;
		// The key is probed as a string first, so guildRank stays 0 when GetString returns null;
		// otherwise the same key is read again as an integer.
		if(GenericHelper.GetString("i484", dict) != null)
			guildRankCheck = GenericHelper.GetString("i484", dict);
		
		if(guildRankCheck !=null)
			guildRank = GenericHelper.GetInt("i484", dict);
		
		
		sendSupplyCount = GenericHelper.GetInt("i549", dict);
		sendGiftCount = GenericHelper.GetInt("i550", dict);
		openSupplyCount = GenericHelper.GetInt("i556", dict);
		openGiftCount = GenericHelper.GetInt("i557", dict);
		
		if(DebugUtility.Debug.isDebugBuild && DebugUtility.Debug.isDebugBuild && DebugUtility.Debug.isDebugBuild && DebugUtility.Debug.isDebugBuild)
		{
			warId = null;
		}
		// War state is fixed rather than loaded: status 1, type -1 and no target guild.
		warStatus = 1;
		warType = -1;
		RemainingSkillPoints = -1;
		targetGuildName = null;
		guildLastForceWarTime = 0;
		// Mailbox and hero collections start empty so callers can add to them directly;
		// vipGiftsArray is the one collection still null after construction.
		heroDictionary = new Dictionary<string,mHero>();
		vipHeroCountDictionary = new Dictionary<int, int>();
		
		inboxMessages = new Dictionary<string, object>();
		news = new Dictionary<string, object>();
		latestMessageTimestamp = null;
		newMailCount = 0;
		unreadNewsCount = 0;
		readSystemNewsCount = 0;
		// A fresh counter and soldier unit per player, so two players built from the same
		// dictionary share neither object.
		ItemCounterDic = new mItemCounter();
		soldiersUnit = new mIsoObjectExt();
		attackScore = GenericHelper.GetInt("i3333", dict);
		defenseScore= GenericHelper.GetInt("i3334", dict);
		baseDefense = GenericHelper.GetInt("i169", dict);
		reputationPercentage = GenericHelper.GetInt("i166",dict);
		
		// Logged before clamping, so a negative value from the dictionary appears in the log even
		// though the field ends up 0.
		Debug.Log("reputationPercentage: "+reputationPercentage+"    baseDefense: "+ baseDefense);
		Debug.Log("attkScore: "+attackScore+"    defScore: "+defenseScore);
		
		// Negatives become 0: an attackScore of -12 is stored as 0, while 40 stays 40.
		attackScore = (attackScore < 0) ? 0 : attackScore;
		defenseScore = (defenseScore < 0) ? 0 : defenseScore;
		baseDefense = (baseDefense < 0) ? 0 : baseDefense;
		reputationPercentage = (reputationPercentage < 0) ? 0 : reputationPercentage;
	}
	
	
	/// <summary>
	/// These setters store any value unchanged, so a negative score set later is kept even though
	/// loaded negatives were clamped.
	/// </summary>
	public int AttackScore {get{return attackScore;} set {attackScore = value;}}
	public int DefenseScore {get{return defenseScore;} set {defenseScore = value;}}
	public int ReputationPercentage {get{return reputationPercentage;} set {reputationPercentage = value;}}
	public int BaseDefense {get{return baseDefense;} set {baseDefense = value;}}
	
	
	/// <summary>
	/// Exposes the counter object itself, so callers change its totals directly; assigning replaces
	/// it for all later reads.
	/// </summary>
	public  mItemCounter ItemCounterDic{get{return itemCounterDic;} set {itemCounterDic =  value;}}

	
	public int Gold
	{
		get
		{
			return gold;
		}
		set
		{
			gold = value;
		}
	}
	
	public int Gems
	{
		get
		{
			return gems;
		}
		set
		{
			gems = value;
		}
	}
	
	public int Experience
	{
		get
		{
			return experience;
		}
		set
		{
			experience = value;
		}
	}
	
	/// <summary>
	/// Returns the live map, so edits made by callers change the player's own counts.
	/// </summary>
	public Dictionary<int,int> OwnedItemsCounts
	{
		get
		{
			return ownedItemsCounts;
		}
		set
		{
			ownedItemsCounts = value;
		}
	}
	
	/// <summary>
	/// Null until assigned, because the constructor does not create a list.
	/// </summary>
	public List<object> VipGiftsArray
	{
		get
		{
			return vipGiftsArray;
		}
		set
		{
			vipGiftsArray = value;
		}
	}
	
	/// <summary>
	/// Stores the value, then caps it: with EnergyCap 50, setting 70 stores 50 and setting 30
	/// stores 30. Only an upper bound applies, and it uses whatever energyCap holds at the moment
	/// of assignment.
	/// </summary>
	public int Energy 
	{
		get 
		{
			return energy;
		}
		set 
		{
			energy = value;
			
			if(energy > energyCap)
			{
				energy = energyCap;
			}
		}
	}
	
	public int VipTier
	{
		get
		{
			return vipTier;
		}
		set
		{
			vipTier = value;
		}
	}
	
	public int Level 
	{
	  	get
		{
			return level;
		}
		set 
		{
			level = value;
		}
	}
	
	public Dictionary<int,int> VipHeroCountDictionary{get{return vipHeroCountDictionary;} set {vipHeroCountDictionary =  value;}}

	public int TotalSpending
	{
		get
		{
			return totalSpending;
		}
		set
		{
			totalSpending = value;
		}
	}
	
	public int Reputation
	{
		get
		{
			return reputation;
		}
		set
		{
			reputation = value;
		}
	}
	
	public int Health
	{
		get
		{
			return health;
		}
		set
		{
			health = value;
		}
	}

	public int HonourPts
	{
		get
		{
			return honourPts;
		}
		set
		{
			honourPts = value;
		}
	}

	
	/// <summary>
	/// Same capping as Energy, against staminaCap: with StaminaCap 20, setting 25 stores 20.
	/// </summary>
	public int Stamina
	{
		get
		{
			return stamina;
		}
		set
		{
			stamina = value;
			
			if(stamina > staminaCap)
			{
				stamina = staminaCap;
			}
		}
	}
	
	public int SkillAttack
	{
		get
		{
			return skillAttack;
		}
		set
		{
			skillAttack = value;
		}
	}
	
	public int SkillDefense
	{
		get
		{
			return skillDefense;
		}
		set
		{
			skillDefense = value;
		}
	}
	
	public int SkillHealth
	{
		get
		{
			return skillHealth;
		}
		set
		{
			skillHealth = value;
		}
	}
	
	public int SkillEnergy
	{
		get
		{
			return skillEnergy;
		}
		set
		{
			skillEnergy = value;
		}
	}
	
	public int SkillStamina
	{
		get
		{
			return skillStamina;
		}
		set
		{
			skillStamina = value;
		}
	}
	
	public int SkillFarming
	{
		get
		{
			return skillFarming;
		}
		set
		{
			skillFarming = value;
		}
	}
	
	public int SkillPoints
	{
		get
		{
			return skillPoints;
		}
		set
		{
			skillPoints = value;
		}
	}
	
	public int FightsWon
	{
		get
		{
			return fightsWon;
		}
		set
		{
			fightsWon = value;
		}
	}
	
	public int FightsLost
	{
		get
		{
			return fightsLost;
		}
		set
		{
			fightsLost = value;
		}
	}
	
	public int HitKills
	{
		get
		{
			return hitKills;
		}
		set
		{
			hitKills = value;
		}
	}
	
	public int HitDeaths
	{
		get
		{
			return hitDeaths;
		}
		set
		{
			hitDeaths = value;
		}
	}
	
	public int MapLevel
	{
		get
		{
			return mapLevel;
		}
		set
		{
			mapLevel = value;
		}
	}
	
	public int ArmyCount
	{
		get
		{
			return armyCount;
		}
		set
		{
			armyCount = value;
		}
	}
	
	public int BankCoins
	{
		get
		{
			return bankCoins;
		}
		set
		{
			bankCoins = value;
		}
	}

	/// <summary>
	/// Changing the cap does not re-clamp the stored energy; the new cap takes effect on the next
	/// Energy assignment.
	/// </summary>
	public int EnergyCap
	{
		get
		{
			return energyCap;
		}
		set
		{
			energyCap = value;
		}
	}

	/// <summary>
	/// Like EnergyCap, a new value applies only when Stamina is next assigned.
	/// </summary>
	public int StaminaCap
	{
		get
		{
			return staminaCap;
		}
		set
		{
			staminaCap = value;
		}
	}

	public int HealthCap
	{
		get
		{
			return healthCap;
		}
		set
		{
			healthCap = value;
		}
	}

	public int ReputationCap
	{
		get
		{
			return reputationCap;
		}
		set
		{
			reputationCap = value;
		}
	}
		
	public int Asn_count
	{
		get
		{
			return asn_count;
		}
		set
		{
			asn_count = value;
		}
	}	
	
	public int Gender
	{
		get
		{
			return gender;
		}
		set
		{
			gender = value;
		}
	}
	
	public string PlayerName
	{
		get
		{
			return playername;
		}
		set
		{
			playername = value;
		}
	}
	
	
	public string EmailID
	{
		get
		{
			return emailID;
		}
		set
		{
			emailID = value;
		}
	}
	
	public string EmailQuestStatus
	{
		get
		{
			return emailQuestStatus;
		}
		set
		{
			emailQuestStatus = value;
		}
	}
	
	public string GuildId
	{
		get
		{
			return guildId;
		}
		set
		{
			guildId = value;
		}
	}
	
	public string GuildName
	{
		get
		{
			return guildName;
		}
		set
		{
			guildName = value;
		}
	}
	
	public int GuildWarPoints
	{
		get
		{
			return guildWarPoints;
		}
		set
		{
			guildWarPoints = value;
		}
	}
	
	public int GuildHonorPoints
	{
		get
		{
			return guildHonorPoints;
		}
		set
		{
			guildHonorPoints = value;
		}
	}
	
	public int GuildRank
	{
		get
		{
			return guildRank;
		}
		set
		{
			guildRank = value;
		}
	}
	
	public string GuildStatus
	{
		get
		{
			return guildStatus;
		}
		set
		{
			guildStatus = value;
		}
	}
	
	public int GuildLastForceWarTime
	{
		get
		{
			return guildLastForceWarTime;
		}
		set
		{
			guildLastForceWarTime = value;
		}
	}
	
	public int SendSupplyCount
	{
		get
		{
			return sendSupplyCount;
		}
		set
		{
			sendSupplyCount = value;
		}
	}
	
	public int SendGiftCount
	{
		get
		{
			return sendGiftCount;
		}
		set
		{
			sendGiftCount = value;
		}
	}
	
	public int OpenSupplyCount
	{
		get
		{
			return openSupplyCount;
		}
		set
		{
			openSupplyCount = value;
		}
	}
	
	public int OpenGiftCount
	{
		get
		{
			return openGiftCount;
		}
		set
		{
			openGiftCount = value;
		}
	}
	
	/// <summary>
	/// Set to 0 by the constructor; the setter accepts any integer.
	/// </summary>
	public int IsSpyPersonIsWarOpponent
	{
		get
		{
			return isSpyPersonIsWarOpponent;
		}
		set
		{
			isSpyPersonIsWarOpponent = value;
		}
	}
	
	/// <summary>
	/// Reads -1 after construction until a value is assigned.
	/// </summary>
	public int RemainingStaminaCount
	{
		get
		{
			return remainingStaminaCount;
		}
		set
		{
			remainingStaminaCount = value;
		}
	}

	public string WarId
	{
		get
		{
			return warId;
		}
		set
		{
			warId = value;
		}
	}
	
	public int WarStatus
	{
		get
		{
			return warStatus;
		}
		set
		{
			warStatus = value;
		}
	}
	public int WarType
	{
		get
		{
			return warType;
		}
		set 
		{
			warType = value;
		}
	}
	
	/// <summary>
	/// Auto-property with its own hidden backing field; the constructor starts it at -1.
	/// </summary>
	public int RemainingSkillPoints
	{
		get;
		set;
	}

	public string TargetGuildName
	{
		get
		{
			return targetGuildName;
		}
		set
		{
			targetGuildName = value;
		}
	}
	
	/// <summary>
	/// Each hero slot is a plain reference, null until set; the setter does not touch the other
	/// slots or HeroDictionary.
	/// </summary>
	public mHero LeftGuardian
	{
		get
		{
			return leftGuardian;
		}
		set
		{
			leftGuardian = value;
		}
	}
	
	public mHero LeftHand
	{
		get
		{
			return leftHand;
		}
		set
		{
			leftHand = value;
		}
	}
	
	
	
	public mHero Leader
	{
		get
		{
			return leader;
		}
		set
		{
			leader = value;
		}
	}
	
	public mHero RightHand
	{
		get
		{
			return rightHand;
		}
		set
		{
			rightHand = value;
		}
	}

	public mHero RightGuardian
	{
		get
		{
			return rightGuardian;
		}
		set
		{
			rightGuardian = value;
		}
	}
	
	public string LatestMessageTimestamp
	{
		get
		{
			return latestMessageTimestamp;
		}
		set
		{
			latestMessageTimestamp =  value;
		}
	}
	
	
	/// <summary>
	/// The getter hands out the live dictionary, and the setter replaces it wholesale.
	/// </summary>
	public Dictionary<string,mHero> HeroDictionary
	{
		get
		{
			return heroDictionary;
		}
		set
		{
			heroDictionary = value;
		}
	}
	
	
	/// <summary>
	/// Starts empty; the setter swaps in the caller's dictionary without copying it.
	/// </summary>
	public Dictionary<string,object> InboxMessages 
	{
		get
		{
			return inboxMessages;
		}
		set
		{
			inboxMessages = value;
		}
	}
	
	
	/// <summary>
	/// Backed by the soldiersUnit field, which the constructor fills with a new instance.
	/// </summary>
	public mIsoObjectExt SoldierUnit
	{
		get
		{
			return soldiersUnit;
		}
		set
		{
			soldiersUnit = value;
		}
	}
	
	public Dictionary<string,object> News 
	{
		get
		{
			return news;
		}
		set
		{
			news = value;
		}
	}
	
	/// <summary>
	/// The three message counters start at 0 and change only by assignment; no code here updates
	/// them when InboxMessages or News change.
	/// </summary>
	public int NewMailCount
	{
		get
		{
			return newMailCount;
		}
		set
		{
			newMailCount = value;
		}
	}
	
	public int UnreadNewsCount
	{
		get
		{
			return unreadNewsCount;
		}
		set
		{
			unreadNewsCount = value;
		}
	}
	
	public int ReadSystemNewsCount
	{
		get
		{
			return readSystemNewsCount;
		}
		set
		{
			readSystemNewsCount = value;
		}
	}
}
