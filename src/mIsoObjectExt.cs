using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Class to handle item specific data like name, cost, coins, diamounds, attack, defense, reputation, spirite sheet and ground, animation set data and list.
/// Most of the data is available in JSON configuration file. It contains information of all the grids, structures, Facades, story structures, Visitor structures, 
/// Boris standard, Krusty krab, Tikis, burgers, Levelcompletion Reward grid, Road grids and other package grids.
/// 
/// Do not Change any field until/unless you are sure about any Instance of mIsoObjectExt are changed. Any object that is used in CopyConstructor of mIsoObjectExt 
/// to be updated in case of any new object added in the list that is getting used in constructor of mIsoObjectExt.
/// </summary>
public class mIsoObjectExt
{    
	#region Member Variables
	/// <summary>
	/// Shared by every instance and keyed by item ID: the first construction for an ID parses the
	/// catalogue entry and stores a copy, and later constructions for that ID copy from the stored
	/// object and ignore the itemData passed in.
	/// </summary>
	static Dictionary<int, mIsoObjectExt> cache;
    private int itemID;
    /// <summary>
    /// Parsed from the string "5010" each time an instance is built; the parameterless constructor
    /// assigns the same value again.
    /// </summary>
    private int cropItemID = GenericHelper.IntValue("5010");
    private int market;
    private int category;
    private int itemType;
    private int unlockLevel;
    private int coins;
    private int diamonds;
    private int attack;
    private int defense;
    private int reputation;
    /// <summary>
    /// The four shredder probabilities start at -1, the same value GetInt returns for a missing
    /// key, so -1 means "not configured" either way.
    /// </summary>
    private int probability_1=-1;
    private int probability_2=-1;
    private int probability_3=-1;
    private int probability_4=-1;
    private int abilityCode;
    private int mapSize;
    private int boostCount;
    private int boostCode;
    private float spriteOffsetX;
    private float spriteOffsetY;
    private int lootProbability;
    private int maturityTime;
    private int income;
    private int experience;    
    private int animationType;    
    private int iconType;
    private int timeStamp;
    private int cropTimeStamp;
    private int ownedCount;
    private int wiltTime;
    private int crateCode;
    private int maxCount;
    private int regionID;
    private int harvestItemID;
    private int harvestedDiamonds;
    private int level;    
    private int isoLayer;
    private int armyCapacity;
    private int buildingStamina;
    private int buildingEnergy;
    /// <summary>
    /// The same codes are listed on the OpsAppliedType property; this is never read from
    /// configuration and starts at 0.
    /// </summary>
    private int opsAppliedType; // 0 = default, 1 = take_cover, 2 = snipe, 3 = mortar_strike
    private int boostQuantity;
    private ArrayList catCommon;
    private ArrayList catUncommon;
    private ArrayList catRare;
    private ArrayList catEpic;
    private bool isNotificationEnabled;
    private bool isGroundTile;    
    private bool isWaterTile;
    private bool isAllowedOnWater;
    private int isVisible;
    private bool isSpwanable;
    private bool isStored;
    private bool isProgressBarVisible;
    private bool isOverlapAllowed;
    private bool isPirated;

	private string productId;
	private string papayaProductId;
    private string itemName;
    private Dictionary<string, object> multiLingualItemName;
    private string guiImage;
    private string guiImageDisabled;
    private Dictionary<string, object> seededImage;
    private Dictionary<string, object> wiltedImage;
    private Dictionary<string, object> displayImage;
    private Dictionary<string, object> cropHalfGrownImage;
    private Dictionary<string, object> cropFullGrownImage;
    private string spriteSheet;
    private string animationFile;
    private string shortDesc;
    private string longDesc;
    private Dictionary<string, object> multiLingualShortDesc;
    private Dictionary<string,object> multiLingualLongDesc;
    private string instanceId;
    private string devString;
    private string pirateName;
    private string attackSet;
    private string defenseSet;
    private List<object> pivotMap;
	private Dictionary<string,object> itemData;

    private int currentPowerPlotState; //Current power plot state
    private object isoUserData;     //User Defined data associated with particular IsoObject will be stored here
    private Vector2 farmPlotOffset; //Stores the offset value for farm plot by comparison to power plot..

    private string denizenSound1;
    private string denizenSound2;
    private string denizenSound3;
    private string denizenSound4;
    private bool canTalk;
    private bool canWalk;
    private bool isDownloadedImage;
    private bool isVip;
    private bool isThemed;
    private string stackingVehicleInstanceId;
    private int regenInterval;
    #endregion

    #region Properties
    
    /// <summary>
    /// Gets/Sets Iso data list of Rare category
    /// </summary>
    public ArrayList CatRare
    {
        get { return catRare; }
        set { catRare = value; }
    }

    /// <summary>
    /// Gets/Sets Iso data list of Epic category
    /// </summary>
    public ArrayList CatEpic
    {
        get { return catEpic; }
        set { catEpic = value; }
    }

    /// <summary>
    /// Gets/Sets Iso data list of UnCommon category
    /// </summary>
    public ArrayList CatUncommon
    {
        get { return catUncommon; }
        set { catUncommon = value; }
    }

    /// <summary>
    /// Gets/Sets Iso data list of Common category
    /// </summary>
    public ArrayList CatCommon
    {
        get { return catCommon; }
        set { catCommon = value; }
    }

    /// <summary>
    /// Gets/Sets the ItemID if the item.
    /// </summary>
    public int ItemID
    {
        get { return itemID; }
        set { itemID = value; }
    }

    /// <summary>
    /// Gets/Sets the rCurrrent power worker plots state.
    /// </summary>
    public int CurrentPowerPlotState
    {
        get { return currentPowerPlotState; }
        set { currentPowerPlotState = value; }
    }

    /// <summary>
    /// Gets/Sets the CropItemID if the item.
    /// </summary>
    public int CropItemID
    {
        get { return cropItemID; }
        set { cropItemID = value; }
    }

    /// <summary>
    /// Gets/Sets the first item's probability to be rewarded from a shredder
    /// </summary>
    public int Probability_1
    {
        get { return probability_1; }
        set { probability_1 = value; }
    }

    /// <summary>
    /// Gets/Sets the second item's probability to be rewarded from a shredder
    /// </summary>
    public int Probability_2
    {
        get { return probability_2; }
        set { probability_2 = value; }
    }

    /// <summary>
    /// Gets/Sets the third item's probability to be rewarded from a shredder
    /// </summary>
    public int Probability_3
    {
        get { return probability_3; }
        set { probability_3 = value; }
    }

    /// <summary>
    /// Gets/Sets the fourth item's probability to be rewarded from a shredder
    /// </summary>
    public int Probability_4
    {
        get { return probability_4; }
        set { probability_4 = value; }
    }

    /// <summary>
    /// Gets/Sets the market to which this item is associated.
    /// </summary>
    public int Market
    {
        get { return market; }
        set { market = value; }
    }

    /// <summary>
    /// Gets/Sets the category to which this item belongs.
    /// </summary>
    public int Category
    {
        get { return category; }
        set { category = value; }
    }

    /// <summary>
    /// Gets/Sets the type of this item.
    /// </summary>
    public int ItemType
    {
        get { return itemType; }
        set { itemType = value; }
    }

    /// <summary>
    /// Gets/Sets the level at which this item will be unlocked by player.
    /// </summary>
    public int UnlockLevel
    {
        get { return unlockLevel; }
        set { unlockLevel = value; }
    }

    /// <summary>
    /// Gets/Sets the amount of coins that can be retrieved by playing game with this item.
    /// </summary>
    public int Coins
    {
        get { return coins; }
        set { coins = value; }
    }

    /// <summary>
    /// Gets/Sets the amount of Cash that can be retrieved by playing game with this item.
    /// </summary>
    public int Diamonds
    {
        get { return diamonds; }
        set { diamonds = value; }
    }

    /// <summary>
    /// Gets/Sets the attack power of this item.
    /// </summary>
    public int Attack
    {
        get { return attack; }
        set { attack = value; }
    }

    /// <summary>
    /// Gets/Sets the is vip property of this item.
    /// </summary>
    public bool IsVip
    {
        get { return isVip; }
        set { isVip = value; }
    }

    /// <summary>
    /// Gets/Sets the defense power of this item.
    /// </summary>
    public int Defense
    {
        get { return defense; }
        set { defense = value; }
    }

    /// <summary>
    /// Gets/Sets the reputation of this item.
    /// </summary>
    public int Reputation
    {
        get { return reputation; }
        set { reputation = value; }
    }
	
	/// <summary>
    /// Gets/Sets the ability code given to Gargamel when played on this item.
    /// </summary>
    public int AbilityCode
    {
		get { return abilityCode; }
        set { abilityCode = value; }
    }

    /// <summary>
    /// Gets/Sets the is themed property of this item.
    /// </summary>
    public bool IsThemed
    {
        get { return isThemed; }
        set { isThemed = value; }
    }

    /// <summary>
    ///  time takes to build the structure object. 
    /// </summary>
    public int BuildingStamina
    {
        get { return buildingStamina; }
        set { buildingStamina = value; }
    }

    /// <summary>
    /// Product ID for the In App Purchase.
    /// </summary>
    public string ProductId
    {
        get { return productId; }
        set { productId = value; }
    }
	
	/// <summary>
    /// Papaya Product ID fetched from backend
    /// </summary>
    public string PapayaProductId
    {
        get { return papayaProductId; }
        set { papayaProductId = value; }
    }
	
    /// <summary>
    /// Gets/Sets the map size.
    /// </summary>
    public int MapSize
    {
        get { return mapSize; }
        set { mapSize = value; }
    }

    /// <summary>
    /// Gets/Sets the boosting count of this item.
    /// </summary>
    public int BoostCount
    {
        get { return boostCount; }
        set { boostCount = value;}
    }

    /// <summary>
    /// Gets/Sets the code used for boosting.
    /// </summary>
    public int BoostCode
    {
        get { return boostCode; }
        set { boostCode = value; }
    }

    /// <summary>
    /// Gets/Sets x-axis sprite offset.
    /// </summary>
    public float SpriteOffsetX
    {
        get { return spriteOffsetX; }
        set { spriteOffsetX = value;}
    }

    /// <summary>
    /// Gets/Sets y-axis sprite offset.
    /// </summary>
    public float SpriteOffsetY
    {
        get { return spriteOffsetY; }
        set { spriteOffsetY = value;}
    }
            
    /// <summary>
    /// Gets/Sets the probability of getting any item from this item by playing game(enemy's base removal).
    /// </summary>
    public int LootProbability
    {
        get { return lootProbability; }
        set { lootProbability = value; }
    }

    /// <summary>
    /// Gets/Sets the amount of time(in second)to get item of this type if the item is similar to plantable.
    /// </summary>
    public int MaturityTime
    {
        get { return maturityTime; }
        set { maturityTime = value; }
    }

    /// <summary>
    /// Gets/Sets the amount of money this item can generate in one day(24hrs) if it is a money generator.
    /// </summary>
    public int Income
    {
        get { return income; }
        set { income = value; }
    }

    /// <summary>
    /// Gets/Sets the experience this item can generate in one day(24hrs).
    /// </summary>
    public int Experience
    {
        get { return experience; }
        set { experience = value; }
    }

    /// <summary>
    /// Gets/Sets the animation type of content.
    /// </summary>
    public int AnimationType
    {
        get { return animationType; }
        set { animationType = value;}
    }

    /// <summary>
    /// Gets/Sets the type of the icon to be displayed at the top of this item when it is purchased and user collect its cost.
    /// </summary>
    public int IconType
    {
        get { return iconType; }
        set { iconType = value; }
    }

    /// <summary>
    /// Gets/sets the timestamp of this item.
    /// </summary>
    public int TimeStamp
    {
        get { return timeStamp; }
        set { timeStamp = value;}
    }

    /// <summary>
    /// Gets/sets the time stamp for the crops.
    /// </summary>
    public int CropTimeStamp
    {
        get { return cropTimeStamp; }
        set { cropTimeStamp = value;}
    }

    /// <summary>
    /// Gets/sets the count of items owned by player.
    /// </summary>
    public int OwnedCount
    {
        get { return ownedCount; }
        set { ownedCount = value; }
    }

    /// <summary>
    /// Gets/Sets the wilt time(time after which it will go to wilt state if not harvested till that time).
    /// </summary>
    public int WiltTime
    {
        get { return wiltTime; }
        set { wiltTime = value;}
    }

    /// <summary>
    /// Gets/Sets the crate code for this item to retrieve crate(open/lock) state.
    /// </summary>
    public int CrateCode
    {
        get { return crateCode; }
        set { crateCode = value; }
    }

	/// <summary>
    /// Gets/Sets the maximum amount of this item allowed to buy by player.
    /// </summary>
    public int MaxCount
    {
        get { return maxCount; }
        set { maxCount = value; }
    }

    /// <summary>
    /// Gets/Sets the region id to be given to this item when it is placed on the game world.
    /// </summary>
    public int RegionID
    {
        get { return regionID; }
        set { regionID = value; }
    }

    /// <summary>
    /// Gets/Sets the item id which is rewarded when item is harvested
    /// </summary>
    public int HarvestItemID
    {
        get { return harvestItemID; }
        set { harvestItemID = value; }
    }

    /// <summary>
    /// Gets/Sets the amount of diamonds,rewarded when item is harvested
    /// </summary>
    public int HarvestedDiamonds
    {
        get { return harvestedDiamonds; }
        set { harvestedDiamonds = value; }
    }

    /// <summary>
    /// Gets/Sets the level of the item.
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    
    /// <summary>
    /// Gets/Sets the iso layer to which this item belongs.
    /// </summary>
    public int IsoLayer
    {
        get { return isoLayer; }
        set { isoLayer = value;}
    }

    /// <summary>
    /// Gets/Sets the Capacity of the Military  building.
    /// </summary>
    public int ArmyCapacity
    {
        get { return armyCapacity; }
        set { armyCapacity = value;}
    }

    /// <summary>
    ///  Gets/Sets the energy required to move the character
    /// </summary>
    public int BuildingEnergy
    {
        get { return buildingEnergy; }
        set { buildingEnergy = value;}
    }

    /// <summary>
    /// Gets/Sets the type of the military ops done on this gird.  0: default, 1: take cover,  2 =snipe,  3 = mortar strike.
    /// </summary>
    public int OpsAppliedType
    {
        get { return opsAppliedType; }
        set { opsAppliedType = value;}
    }

    /// <summary>
    /// Gets/Sets the number of boosts
    /// </summary>
    public int BoostQuantity
    {
        get { return boostQuantity; }
        set { boostQuantity = value;}
    }

    /// <summary>
    /// Gets/Sets the notificaton enabled value if the iso obj is building and is to be shown when in construction.
    /// </summary>
    public bool IsNotificationEnabled
    {
        get { return isNotificationEnabled; }
        set { isNotificationEnabled = value; }
    }

	/// <summary>
    /// Gets/Sets the ground tile flag.
    /// </summary>
    public bool IsGroundTile
    {
		get { return isGroundTile; }
        set { isGroundTile = value; }
    }

    /// <summary>
    /// Gets/Sets the water tile flag (is props).
    /// </summary>
    public bool IsWaterTile
    {
        get { return isWaterTile; }
        set { isWaterTile = value;}
    }

    /// <summary>
    /// Gets/Sets the flag that is allowed on water or not.
    /// </summary>
    public bool IsAllowedOnWater
    {
        get { return isAllowedOnWater; }
        set { isAllowedOnWater = value;}
    }

    /// <summary>
    /// Flag whether this item to be shown on UI.
    /// </summary>
    public int IsVisible
    {
        get { return isVisible; }
        set { isVisible = value; }
    }

    /// <summary>
    /// Gets/Sets whether this item is spawnable.
    /// </summary>
    public bool IsSpwanable
    {
        // This is an auto-property, so it does not read or write the isSpwanable field, and the
        // constructors and CopyItem never set it, so it stays false unless a caller assigns it.
        get;
        set;
    }

    /// <summary>
    /// Gets/Sets whether this Item is stored under storage building
    /// </summary>
    public bool IsStored
    {
        get { return isStored; }
        set { isStored = value;}
    }

    /// <summary>
    /// Gets/Sets flag to indicate whether progress bar is to be shown(true) or not(false).
    /// </summary>
    public bool IsProgressBarVisible
    {
        get { return isProgressBarVisible; }
        set { isProgressBarVisible = value; }
    }

    /// <summary>
    /// Gets/Sets flag to indicate whether this item is overlap interactive or not.
    /// If it is overlap interactive, Character can be played on this Isometric object.
    /// </summary>
    public bool IsOverlapAllowed
    {
        get { return isOverlapAllowed; }
        set { isOverlapAllowed = value; }
    }

    /// <summary>
    /// Gets/Sets flag to indicate whether this item is pirated.
    /// </summary>
    public bool IsPirated
    {
        get { return isPirated; }

        set { isPirated = value; }
    }

    /// <summary>
    /// Returns the localized item name based on current language selected by player.
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        return Singleton<cLocale>.Instance.GetLocalizedDynamicString(multiLingualItemName, itemName);
    }

    /// <summary>
	/// Gets/Sets the name of the item in default language.
	/// </summary>
    public string ItemName
    {
        get { return itemName; }
        set { itemName = value;}
    }

    /// <summary>
    /// Gets/Sets the multi-lingual item name in all languages supported by game.
    /// </summary>
    public Dictionary<string, object> MultiLingualItemName
    {
        get { return multiLingualItemName; }
        set { multiLingualItemName = value; }
    }

    public string GuiImage
    {
        get { return guiImage; }
        set { guiImage = value; }
    }

    /// <summary>
    /// Gets/Sets the data for disabled(during construction) gui image.
    /// </summary>
    public string GuiImageDisabled
    {
        get { return guiImageDisabled; }
        set { guiImageDisabled = value; }
    }

    /// <summary>
    /// Gets/Sets the data for seeded image.
    /// </summary>
    public Dictionary<string, object> SeededImage
    {
        get { return seededImage; }
        set { seededImage = value; }
    }

    /// <summary>
    /// Gets/Sets the data for wilted image.
    /// </summary>
    public Dictionary<string, object> WiltedImage 
    {
        get { return wiltedImage; }
        set { wiltedImage = value;}
    }

    /// <summary>
    /// Gets/Sets the data for display image.
    /// </summary>
    public Dictionary<string, object> DisplayImage 
    {
        get { return displayImage; }
        set { displayImage = value; }
    }



    /// <summary>
    /// Gets/Sets the data for cropHalfGrownImage.
    /// </summary>
    public Dictionary<string, object> CropHalfGrownImage
    {
        get { return cropHalfGrownImage; }
        set { cropHalfGrownImage = value; }
    }
    /// <summary>
    /// Gets/Sets the data for cropFullGrown image.
    /// </summary>
    public Dictionary<string, object> CropFullGrownImage
    {
        get { return cropFullGrownImage; }
        set { cropFullGrownImage = value; }
    }

    /// <summary>
    /// Gets/Sets the sprite sheet of tile images related to this item.
    /// </summary>
    public string SpriteSheet 
    {
        get { return spriteSheet; }
        set { spriteSheet = value; }
    }

    /// <summary>
    /// Gets/Sets the name of the animation file.
    /// </summary>
    public string AnimationFile
    {
        get { return animationFile; }
        set { animationFile = value; }
    }

    /// <summary>
    /// Gets/Sets the short description(up to three lines) about this item.
    /// </summary>
    public string ShortDesc
    {
        get { return shortDesc; }
        set { shortDesc = value; }
    }

    /// <summary>
    /// Gets/Sets the long(three/four lines) description about this item.
    /// </summary>
    public string LongDesc
    {
        get { return longDesc; }
        set { longDesc = value; }
    }

    /// <summary>
    /// Gets/Sets the multi-lingual long description in all languages supported by game.
    /// </summary>
    public Dictionary<string, object> MultiLingualLongDesc
    {
        get { return multiLingualLongDesc; }
        set { multiLingualLongDesc = value; }
    }

    /// <summary>
    /// Gets/Sets the multi-lingual short description in all languages supported by game.
    /// </summary>
    public Dictionary<string, object> MultiLingualShortDesc
    {
        get { return multiLingualShortDesc; }
        set { multiLingualShortDesc = value; }
    }

    /// <summary>
    /// Gets/Sets the instance Id
    /// </summary>
   
    public string InstanceId 
    {
        get { return instanceId; }
        set { instanceId = value;}
    }


    /// <summary>
    /// gets Setsthe StackingVehicleInstanceId of the rIsoObject
    /// </summary>
    public string StackingVehicleInstanceId
    {
        get { return stackingVehicleInstanceId; }
        set { stackingVehicleInstanceId = value; }
    }
    /// <summary>
    /// get set RegenInterval
    /// </summary>
    public int RegenInterval
    {
        get { return regenInterval; }
        set { regenInterval = value; }
    }

    /// <summary>
    /// Gets/Sets the dev string ,internally used in code or logic.
    /// </summary>
    public string DevString
    {
        get { return devString; }
        set { devString = value;}
    }

    public string PirateName
    {
        get { return pirateName; }

        set { pirateName = value; }
    }

    /// <summary>
    /// Gets/Sets the key attack set for Military building
    /// </summary>
    public string AttackSet
    {
        get { return attackSet; }
        set { attackSet = value; }
    }

    /// <summary>
    /// Gets/Sets the key defense set for Military building
    /// </summary>
    public string DefenseSet
    {
        get { return defenseSet; }
        set { defenseSet = value; }
    }

    public List<object> PivotMap
    {
        get { return pivotMap; }
        set { pivotMap = value; }
    }

    /// <summary>
    /// Gets/sets the user defined data.
    /// </summary>
    public object IsoUserData
    {
        get { return isoUserData; }
        set { isoUserData = value; }
    }

    /// <summary>
    /// Gets/Sets the offset value for farm plot by comparison to power plot..
    /// </summary>
    public Vector2 FarmPlotOffset
    {
        get { return farmPlotOffset; }
        set { farmPlotOffset = value; }
    }

    /// <summary>
    /// Gets/Sets the denizen's first dialogue
    /// </summary>
    public string DenizenSound1
    {
        get { return denizenSound1; }
        set
        {
            denizenSound1 = value;
        }
    }

    /// <summary>
    /// Gets/Sets the denizen's second dialogue
    /// </summary>
    public string DenizenSound2
    {
        get { return denizenSound2; }
        set { denizenSound2 = value; }
    }

    /// <summary>
    /// Dialogue sound for Denizen
    /// </summary>
    public string DenizenSound3
    {
        get { return denizenSound3; }
        set { denizenSound3 = value; }
    }

    /// <summary>
    /// Gets/Sets the denizen's fourth dialogue
    /// </summary>
    public string DenizenSound4
    {
        get { return denizenSound4; }
        set { denizenSound4 = value; }
    }

    /// <summary>
    /// Gets/Sets the denizen's talking feature
    /// </summary>
    public bool CanTalk
    {
        get { return canTalk; }
        set { canTalk = value; }
    }

    /// <summary>
    /// Gets/Sets the denizen's walking feature
    /// </summary>
    public bool CanWalk
    {
        get { return canWalk; }
        set { canWalk = value; }
    }
        

    public bool IsDownloadedImage
    {
        get { return isDownloadedImage; }
        set { isDownloadedImage = value; }
    }
    #endregion

    /// <summary>
    /// This copy constructor creates a user item from the catalog.
    /// </summary>
    /// <param name="itemData">details of the item</param>
    /// <param name="itemId">itemID(key) for the item</param>

    public mIsoObjectExt(Dictionary<string,object> itemData, int itemId)
    {
		// Kept so the GetInt, GetString and GetBool helpers can read from it; it is stored even
		// when the cache already holds this ID and none of it is read.
		this.itemData = itemData;
		if(cache == null)
		{
			cache = new Dictionary<int, mIsoObjectExt>();
		}
		
		// Null means this ID has not been cached yet; any non-null result makes the else branch
		// copy from the cached object.
		mIsoObjectExt isoObject = GenericHelper.GetValue(cache, itemId);
		
		if(isoObject == null)
		{
	        ItemID = itemId; // itemid

	        //retrieving values from the catlog
	        Market = GetInt("market");
	        Category = GetInt("category");     

	        ItemType = GetInt("itemType");
            UnlockLevel = GetInt("unlockLevel");
            Coins = GetInt("coins");
	        Diamonds = GetInt("diamonds");

	        Attack = GetInt("attack");
	        Defense = GetInt("defense");
	        Reputation = GetInt("reputation");
			AbilityCode = GetInt("abilityCode");

	        MapSize = GetInt("mapSize");
	        BoostCount = GetInt("boostCount");
	        BoostCode = GetInt("boostCode");

	        // Configuration offsets are read as ints and doubled, so a stored 12 becomes 24.0f; a
	        // missing key gives -1 and so -2.
	        SpriteOffsetX = GetInt("spriteOffsetX")*2;
            SpriteOffsetY = GetInt("spriteOffsetY")*2;
            LootProbability = GetInt("lootProbability");

	        MaturityTime = GetInt("maturityTime");
	        Income = GetInt("income");
	        Experience = GetInt("experience");

	        AnimationType = GetInt("animationType");
            WiltTime = GetInt("wiltTime");
            CrateCode = GetInt("crateCode");
            MaxCount = GetInt("maxCount"); 

            Probability_1 = GetInt("probability_1");
            Probability_2 = GetInt("probability_2");
            Probability_3 = GetInt("probability_3");
            Probability_4 = GetInt("probability_4");

	        ArmyCapacity = GetInt("armyCapacity");
	        BuildingEnergy = GetInt("energy");
	        BuildingStamina = GetInt("stamina");
	        BoostQuantity = GetInt("quantity");
			//Common strings
	        SpriteSheet = GetString("spriteSheet");
	        ShortDesc = GetString("shortDesc");
	        LongDesc = GetString("longDesc");
	        DevString = GetString("devString");

	        // Not in the catalogue; PirateName, IsStored, IsProgressBarVisible, IsPirated,
	        // IconType, the time stamps and OwnedCount all start at defaults here.
	        PirateName = null;

	        IsWaterTile = GetBool("isProp");
	        IsAllowedOnWater = GetBool("isWaterEnabled");
	        IsVisible = GetInt("isVisible");

	        IsStored = false;
	        IsProgressBarVisible = false;
	        IsOverlapAllowed = GetBool("isOverlapAllowed");
	        IsPirated = false;
            FarmPlotOffset = new Vector2(0, 0);

			AttackSet = GetString("attackSet");
	        DefenseSet = GetString("defenseSet");

            IconType = 0; //default
			TimeStamp = 0;
			CropTimeStamp = 0;
			OwnedCount = 0;
	        IsoLayer = GetInt("isoLayer");
			
	        ItemName = GetString("itemName");
	        SeededImage = null;
	        WiltedImage = null;

            IsDownloadedImage = GetBool("isDownloadedImage");
            IsVip = GetBool("isVIPItem");
            IsThemed = GetBool("themed");
            StackingVehicleInstanceId = null;
            RegenInterval = GetInt("regenInterval");
            // Missing keys read as -1 through GetInt, so a negative layer is clamped to 0.
            if (IsoLayer < 0) IsoLayer = 0;
			// Level is never read from configuration, so on this path it is 0 before this line and
			// always ends up 1.
			if (Level <= 1) Level = 1;
			
			// Only an existing dictionary is assigned; otherwise the field stays null, unlike the
			// parameterless constructor, which sets empty dictionaries.
			if(GenericHelper.GetDictionary("itemNameMultiLingual", itemData) != null) {
				MultiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", itemData);
			}
			
			if(GenericHelper.GetDictionary("longDescMultiLingual", itemData) != null) {
				MultiLingualLongDesc = GenericHelper.GetDictionary("longDescMultiLingual", itemData);
			}
			
			if(GenericHelper.GetDictionary("shortDescMultiLingual", itemData) != null) {
				MultiLingualShortDesc = GenericHelper.GetDictionary("shortDescMultiLingual", itemData);

			}
	        // setting the attack defense based on level for level based multi level set.
	        if (ItemType == 39)
	        {
				ArrayList attArray = null;
	            if (attArray != null) Attack = GenericHelper.IntValue(attArray[Level - 1]);
				
				ArrayList defArray = null;
	            if (defArray != null) Defense = GenericHelper.IntValue(defArray[Level - 1]);
	        }

	        // A missing regionId reads as -1 and is clamped to 0.
	        RegionID = GetInt("regionId");
	        if (RegionID < 0) RegionID = 0;

	        // structure which gives reward after collection
	        if (ItemType == 45 || ItemType == 46)
	        {
	            HarvestItemID = GetInt("rewardItem");
	            if (HarvestItemID < 0) HarvestItemID = 0;
	        }
	        // Only type 44 reads rewardDiamonds, and a missing key leaves -1 here because there is
	        // no clamp.
	        if (ItemType == 44) HarvestedDiamonds = GetInt("rewardDiamonds");

	        IsGroundTile = (ItemType == 3) ? true : false;
	        // Types 13 and 14 prefer dranoNexAppleProductId and use appleProductId only when the
	        // first key is absent.
	        if(ItemType == 13 || ItemType == 14)
			{
				ProductId = GetString("dranoNexAppleProductId");
	            if(ProductId == null) ProductId = GetString("appleProductId");
			}

			if (GenericHelper.GetValue(itemData, "image") != null)
			{
				DisplayImage = GenericHelper.GetValue(itemData, "image") as Dictionary<string, object>;
			}

			if (GenericHelper.GetValue(itemData, "cropHalfGrownImage") != null)
			{
				CropHalfGrownImage = GenericHelper.GetValue(itemData, "cropHalfGrownImage") as Dictionary<string, object>;
			}

			if (GenericHelper.GetValue(itemData, "cropFullGrownImage") != null)
			{
				CropFullGrownImage = GenericHelper.GetValue(itemData, "cropFullGrownImage") as Dictionary<string, object>;
			}

            if (GenericHelper.GetValue(itemData, "pivotMap") != null)
            {
				
				List<object> list=GenericHelper.GetValue(itemData, "pivotMap") as List<object>;
                PivotMap = GenericHelper.GetValue(itemData, "pivotMap") as List<object>;
                

            }
			
				// The cache keeps its own copy rather than this instance, so changes callers make
				// to this object do not reach later items with the same ID.
				mIsoObjectExt obj = new mIsoObjectExt();
				
				CopyItem(this,obj);
				// Dictionary.Add throws on a duplicate key, but this branch only runs when the
				// lookup found no entry for itemId.
				cache.Add(itemId,obj);
			}
			else
			{
				// Only the fields listed in CopyItem reach this instance; the rest, such as
				// CatCommon and the denizen sounds, stay at their field initializers, and Level in
				// particular remains 0.
				CopyItem(isoObject,this);
			}
    }

    /// <summary>
    /// Sets every field to a neutral default; the cache entry and Clone start from this before
    /// CopyItem overwrites the fields it covers.
    /// </summary>
    public mIsoObjectExt()
    {
        ItemID = 0;
        CropItemID = GenericHelper.IntValue("5010");
        Probability_1 = -1;
        Probability_2 = -1;
        Probability_3 = -1;
        Probability_4 = -1;

        Market = 0;
        Category = 0;
        ItemType = 0;
        UnlockLevel = 0;
        Coins = 0;
        Diamonds = 0;

        Attack = 0;
        Defense = 0;
        Reputation = 0;
		AbilityCode = 0;

        MapSize = 0;
        BoostCount = 0;
        BoostCode = 0;

        SpriteOffsetX = 0.0f;
        SpriteOffsetY = 0.0f;
        LootProbability = 0;

        MaturityTime = 0;
        Income = 0;
        Experience = 0;

        AnimationType = 0;

        IconType = 0;
        TimeStamp = 0;
        OwnedCount = 0;
        WiltTime = 0;
        CrateCode = 0;
        MaxCount = 0;
        RegionID = 0;
        HarvestItemID = 0;
        HarvestedDiamonds = 0;
        Level = 1;
        IsoLayer = 0;
        ArmyCapacity = 0;
        BuildingEnergy = 0;
        buildingStamina = 0;
        OpsAppliedType = 0;
        BoostQuantity = 0;
        IsNotificationEnabled = false;
        IsGroundTile = false;
        IsWaterTile = false;
        IsAllowedOnWater = false;
        // -1 is the default here, while the catalogue path stores the raw isVisible value, which
        // is also -1 when the key is missing.
        IsVisible = -1;
        IsStored = false;
        IsProgressBarVisible = false;
        IsOverlapAllowed = false;
        IsPirated = false;
        FarmPlotOffset = new Vector2(); 
        ProductId = null;
		PapayaProductId = null;
        ItemName = null;
        GuiImage = null;
        GuiImageDisabled = null;
        SeededImage = null;
        WiltedImage = null;
        DisplayImage = null;
        CropHalfGrownImage = null;
        CropFullGrownImage = null;
        SpriteSheet = null;
        AnimationFile = null;
        ShortDesc = null;
        LongDesc = null;
        InstanceId = null;
        DevString = null;
        PirateName = null;

        AttackSet = null;
        DefenseSet = null;
        PivotMap = null;
        IsoUserData = null;
        denizenSound1 = string.Empty;
        DenizenSound2 = string.Empty;
        DenizenSound3 = string.Empty;
        DenizenSound4 = string.Empty;
        CanTalk = false;
        CanWalk = false;

        CatCommon = new ArrayList();
        CatUncommon = new ArrayList();
        CatRare = new ArrayList();
        CatEpic = new ArrayList();
        MultiLingualItemName = new Dictionary<string, object>();
        MultiLingualShortDesc = new Dictionary<string, object>();
        MultiLingualLongDesc = new Dictionary<string, object>();
        isDownloadedImage = false;
        IsVip = false;
        IsThemed = false;

        stackingVehicleInstanceId = null;
        RegenInterval = 0;

    }

	/// <summary>
	/// Private method that will copy the properties from 1 object to the other.
	/// </summary>
	/// <param name="source">The object from which to derive the data.</param>
	/// <param name="target">The object to copy the data into.</param>
	private void CopyItem(mIsoObjectExt source, mIsoObjectExt target)
	{
		target.ItemID = source.ItemID;
	    target.Market = source.Market;
	    target.Category = source.Category;
	    target.ItemType = source.ItemType;
        target.UnlockLevel = source.UnlockLevel;
        target.Coins = source.Coins;
	    target.Diamonds = source.Diamonds;
	    target.Attack = source.Attack;
	    target.Defense = source.Defense;
	    target.Reputation = source.Reputation;
		target.AbilityCode = source.AbilityCode;
	    target.MapSize = source.MapSize;
	    target.BoostCount = source.BoostCount;
	    target.BoostCode = source.BoostCode;
	    target.SpriteOffsetX = source.SpriteOffsetX;
	    target.SpriteOffsetY = source.SpriteOffsetY;
	    target.LootProbability = source.LootProbability;
	    target.MaturityTime = source.MaturityTime;
	    target.Income = source.Income;
	    target.Experience = source.Experience;
	    target.AnimationType = source.AnimationType;
	    target.WiltTime = source.WiltTime;
	    target.CrateCode = source.CrateCode;
	    target.MaxCount = source.MaxCount;
        target.Probability_1 = source.Probability_1;
        target.Probability_2 = source.Probability_2;
	    target.Probability_3 = source.Probability_3;
	    target.Probability_4 = source.Probability_4;
	    target.ArmyCapacity = source.ArmyCapacity;
	    target.BuildingEnergy = source.BuildingEnergy;
	    target.BuildingStamina = source.BuildingStamina;
	    target.BoostQuantity = source.BoostQuantity;
	    target.IsoLayer = source.IsoLayer;
        target.Level = source.Level;
		target.AttackSet = source.AttackSet;
		target.DefenseSet = source.DefenseSet;
	    target.RegionID =source.RegionID;
        target.IconType = source.IconType;
		target.TimeStamp = source.TimeStamp;
		target.CropTimeStamp = source.CropTimeStamp;
		target.OwnedCount = source.OwnedCount;
	    target.IsWaterTile = source.IsWaterTile;
	    target.IsAllowedOnWater = source.IsAllowedOnWater;
	    target.IsVisible = source.IsVisible;
	    target.IsStored = source.IsStored;
	    target.IsProgressBarVisible = source.IsProgressBarVisible;
	    target.IsOverlapAllowed = source.IsOverlapAllowed;
	    target.IsPirated = source.IsPirated;
	    target.FarmPlotOffset = source.FarmPlotOffset;
	    target.ItemName = source.ItemName;
	    target.SeededImage = source.SeededImage;
	    target.WiltedImage = source.WiltedImage;
	    target.SpriteSheet = source.SpriteSheet;
	    target.ShortDesc = source.ShortDesc;
	    target.LongDesc = source.LongDesc;
	    target.DevString = source.DevString;
	    target.PirateName = source.PirateName;
	    target.IsDownloadedImage = source.IsDownloadedImage;
	    target.IsVip = source.IsVip;
		target.IsThemed = source.IsThemed;
		target.MultiLingualItemName = source.MultiLingualItemName;
		target.MultiLingualLongDesc = source.MultiLingualLongDesc;
		target.MultiLingualShortDesc = source.MultiLingualShortDesc;
	
		target.Attack = source.Attack;
		target.HarvestItemID = source.HarvestItemID;
		target.HarvestedDiamonds = source.HarvestedDiamonds;
	
		target.IsGroundTile = source.IsGroundTile;
		target.ProductId = source.ProductId;
		
		target.DisplayImage= source.DisplayImage;
		target.CropHalfGrownImage=source.CropHalfGrownImage;
		target.CropFullGrownImage = source.CropFullGrownImage;
        target.PivotMap = source.PivotMap;
        target.IsThemed = source.IsThemed;
        target.RegenInterval = source.RegenInterval;
	}
	
	
	/// <summary>
	/// Clones the specified instance of mIsoObjectExt.
	/// </summary>
	/// <param name='source'>The item to be cloned.</param>
	public mIsoObjectExt Clone(mIsoObjectExt source)
	{
		mIsoObjectExt clonedItem = new mIsoObjectExt();
		clonedItem.CopyItem(source,clonedItem);
		return clonedItem;
	}

    /// <summary>
    /// Returns the string data for given key.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetString(string key)
    {
		object val = GenericHelper.GetValue(itemData, key);
		if(val != null)
		{
			// The direct cast throws InvalidCastException when the stored value is not a string,
			// for example a number.
			return((string) val);
		}
		return null;
    }

    /// <summary>
    /// Returns the int data for given key.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int GetInt(string key)
    {
        object val = GenericHelper.GetValue(itemData, key);
		if(val != null)
		{
			// Convert.ToInt32 accepts numbers and numeric strings, rounds doubles such as 2.5 to
			// the nearest even value (2), and throws on text or out-of-range values.
			return(Convert.ToInt32(val));
		}
        // -1 marks a missing key, which is why several callers clamp negative results afterwards.
        return -1;
    }

    /// <summary>
    /// Returns the bool data for given key.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool GetBool(string key)
    {
		object val = GenericHelper.GetValue(itemData, key);
		if(val != null)
		{
			// Convert.ToBoolean accepts bools, numbers (non-zero is true) and the strings "true"
			// or "false", and throws on other text.
			return(Convert.ToBoolean(val));
		}
		return false;
    }
}
