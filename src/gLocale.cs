/*
 * Provides the string keys and language settings used to look up interface text. LANG_COLUMNS maps
 * three numeric language ids to column positions. A set of server-side language names follows.
 * Most of the file is a long run of string constants for labels, messages, format patterns and
 * notifications, and most of their values simply repeat their identifier. The class has no
 * methods, so loading, looking up and formatting text all happen in code that reads these members.
 * The one import supplies Dictionary for LANG_COLUMNS.
 */
using System.Collections.Generic ;

// -------------------------------------------------------
// designated keys for gui interface
// -------------------------------------------------------

public static class gLocale
{
	/// <summary>
	/// A bare name with no directory and no extension. As a const, its value is copied into every
	/// caller when that caller is compiled, so changing it has no effect on a caller until that
	/// caller is rebuilt.
	/// </summary>
	public const string LOCALIZATION_FILE_NAME = "Localization";

	/// <summary>
	/// The three ids are neither consecutive nor in the same order as their columns. A column
	/// therefore cannot be computed from an id, and code has to go through LANG_COLUMNS. For
	/// example, English has id 10 and column 0, while Chinese has the smaller id 6 but the later
	/// column 2.
	/// </summary>
	public const int LANG_ENGLISH = 10;
	/// <summary>
	/// Of the three ids this is the smallest, yet in LANG_COLUMNS it sits between English and
	/// French. This is why the ids carry no ordering that the columns follow.
	/// </summary>
	public const int LANG_CHINESE = 6;
	/// <summary>
	/// This id has a column in LANG_COLUMNS and a server name, SERVER_KEY_FRENCH. Of the
	/// language-name keys further down, only KEY_ENGLISH and KEY_CHINESE are defined, so there is
	/// no matching KEY_ constant for this language.
	/// </summary>
	public const int LANG_FRENCH = 14;

	/// <summary>
	/// The map is built once by the static initializer, the first time the class's static fields
	/// are touched. The collection initializer calls Add for each entry, so giving two entries the
	/// same language id throws ArgumentException during type initialization. After that, every
	/// access to LANG_COLUMNS fails with TypeInitializationException, while the const members,
	/// which are inlined, keep working. Reading an id that is not mapped through the indexer throws
	/// KeyNotFoundException, whereas TryGetValue returns false. The columns go up in steps of two
	/// (0, 2, 4), so no entry names columns 1 or 3. The readonly modifier fixes only the reference,
	/// so entries can still be added or removed at runtime, and every reader then sees the change.
	/// </summary>
	public static readonly Dictionary<int, int> LANG_COLUMNS = new Dictionary<int, int>
	{
		{ gLocale.LANG_ENGLISH, 0},
		{ gLocale.LANG_CHINESE, 2},
		{ gLocale.LANG_FRENCH, 4},
	} ;

	/// <summary>
	/// There are five server language names but only three numeric language ids. Spanish and German
	/// therefore have a server name here but no LANG_ id and no entry in LANG_COLUMNS. The values
	/// are lowercase, with underscores, and do not repeat their identifiers, unlike the KEY_
	/// constants below. Any comparison has to use these exact strings.
	/// </summary>
	public const string SERVER_KEY_ENGLISH = "lang_english" ;
	public const string SERVER_KEY_CHINESE = "lang_chinese" ;
	/// <summary>
	/// The wording of this value differs from the identifier's wording. Code matching a server
	/// response against it must use the string exactly as written here, not one rebuilt from the
	/// identifier.
	/// </summary>
	public const string SERVER_KEY_SPANISH = "lang_espaniol" ;
	public const string SERVER_KEY_FRENCH = "lang_french" ;
	public const string SERVER_KEY_GERMAN = "lang_german" ;

	/// <summary>
	/// An integer, so any use of it shifts by whole units. Nothing in this class applies it. As a
	/// const, its value is built into each caller when compiled, so a change reaches a caller only
	/// when that caller is rebuilt.
	/// </summary>
	public const int LANG_FONT_SIZE_OFFSET = 1 ;
	/// <summary>
	/// A single hyphen, not an empty string. A test for an empty string or for whitespace does not
	/// match this value, and this value does not match either of those.
	/// </summary>
	public const string EMPTY_CELL = "-" ;



	// ***************************************
	// INGAME KEYS
	// ***************************************

	public const string FMT_NAME = "FMT_NAME" ;
	/// <summary>
	/// These FMT_ constants, together with FMT_NAME on the line above, form the group whose
	/// identifiers start with FMT_. Their values repeat the identifier, and nothing here fills in
	/// any placeholder. Several come in pairs that differ only by number, such as FMT_HOURS and
	/// FMT_HOUR, and both members of each pair are separate strings.
	/// </summary>
	public const string FMT_GOLD = "FMT_GOLD" ;
	public const string FMT_GEMS = "FMT_GEMS" ;
	public const string FMT_EXP = "FMT_EXP" ;
	public const string FMT_MONTH = "FMT_MONTH" ;
	/// <summary>
	/// FMT_DAYS, FMT_HOURS, FMT_HOUR, FMT_MINUTES and FMT_SECONDS are separate keys from the
	/// KEY_DAYS family further down. Although the two sets share unit names, their values differ,
	/// because one starts with FMT_ and the other with KEY_.
	/// </summary>
	public const string FMT_DAYS = "FMT_DAYS" ;
	public const string FMT_HOURS = "FMT_HOURS" ;
	public const string FMT_HOUR = "FMT_HOUR" ;
	public const string FMT_MINUTES = "FMT_MINUTES" ;
	public const string FMT_SECONDS = "FMT_SECONDS" ;
	public const string FMT_GIFTS = "FMT_GIFTS" ;
	public const string FMT_SUPPLIES = "FMT_SUPPLIES" ;
	public const string FMT_UNLOCK_LEVEL = "FMT_UNLOCK_LEVEL" ;
	public const string FMT_LEVEL = "FMT_LEVEL" ;
	public const string FMT_ITEM_COUNT = "FMT_ITEM_COUNT" ;
	public const string FMT_SKILL_POINTS = "FMT_SKILL_POINTS" ;
	public const string FMT_PLAYERNAME_LOWER_LIMIT = "FMT_PLAYERNAME_LOWER_LIMIT" ;
	public const string FMT_PLAYERNAME_UPPER_LIMIT = "FMT_PLAYERNAME_UPPER_LIMIT" ;
	/// <summary>
	/// The value repeats the identifier exactly, spelling included. Any data or code that refers to
	/// this key has to use the same characters, whatever spelling the identifier is later given.
	/// </summary>
	public const string FMT_MINIMUM_REPUTAION = "FMT_MINIMUM_REPUTAION" ;
	public const string FMT_QUANTITY = "FMT_QUANTITY" ;
	/// <summary>
	/// FMT_CURRENT_REP is a different string from KEY_CURRENT_REP further down, even though the two
	/// share the part after the prefix, so the two are not interchangeable.
	/// </summary>
	public const string FMT_CURRENT_REP = "FMT_CURRENT_REP";
	public const string FMT_REP_CAP = "FMT_REP_CAP";
	public const string FMT_REP_GRADE = "FMT_REP_GRADE";
	public const string FMT_TIMER = "FMT_TIMER";
	public const string FMT_HERO_NAME = "FMT_HERO_NAME";
	public const string FMT_AMOUNT = "FMT_AMOUNT";
	public const string FMT_PURCHASED_ITEM = "FMT_PURCHASED_ITEM";
	/// <summary>
	/// FMT_NUMBER is the last FMT_ constant in this run. The KEY_ constants after it are a separate
	/// group, even when their names contain FMT, as with KEY_FMT_NAME_HAS_BEEN_PROMOTED.
	/// </summary>
	public const string FMT_NUMBER = "FMT_NUMBER" ;


	/// <summary>
	/// These come as plural and singular pairs for four units: days, hours, minutes and seconds.
	/// This class provides both forms but chooses between neither, so picking one by count is left
	/// to code that reads these constants. For example, a value of 1 would need KEY_DAY and 2 would
	/// need KEY_DAYS.
	/// </summary>
	public const string KEY_DAYS = "KEY_DAYS" ;
	public const string KEY_DAY = "KEY_DAY" ;
	public const string KEY_HOURS = "KEY_HOURS" ;
	public const string KEY_HOUR = "KEY_HOUR" ;
	public const string KEY_MINS = "KEY_MINS" ;
	/// <summary>
	/// The abbreviated KEY_MINS and KEY_MIN are distinct from KEY_MINUTE, declared further down,
	/// and from the FMT_MINUTES key. All three are separate strings.
	/// </summary>
	public const string KEY_MIN = "KEY_MIN" ;
	public const string KEY_SECONDS = "KEY_SECONDS" ;
	public const string KEY_SECOND = "KEY_SECOND" ;

	/// <summary>
	/// A pair of end states for an offer. Both are separate keys from KEY_EXPIRED and
	/// KEY_PACKAGE_EXPIRED further down, so replacing one with another changes which string is
	/// requested.
	/// </summary>
	public const string KEY_OFFER_EXPIRED = "KEY_OFFER_EXPIRED" ;
	public const string KEY_OFFER_PURCHASED = "KEY_OFFER_PURCHASED" ;

	/// <summary>
	/// These purchase-related keys sit alongside KEY_PURCHASE, KEY_PURCHASING and
	/// KEY_PURCHASE_CONFIRM_TEXT further down. Each has its own value, so nothing here shares text
	/// between them.
	/// </summary>
	public const string KEY_AMOUNT_GEMS = "KEY_AMOUNT_GEMS";
	public const string KEY_AMOUNT_GOLD = "KEY_AMOUNT_GOLD";
	public const string KEY_PURCHASE_COMPLETED = "KEY_PURCHASE_COMPLETED";
	public const string KEY_PURCHASE_TEXT = "KEY_PURCHASE_TEXT";
	public const string KEY_PURCHASED_GOLD = "KEY_PURCHASED_GOLD";
	public const string KEY_PURCHASED_GEMS = "KEY_PURCHASED_GEMS";

	/// <summary>
	/// Its naming style differs from the KEY_ constants, and its value is the plain word "Language"
	/// rather than its own identifier. Anything stored or read under this key uses that literal, so
	/// renaming the identifier alone does not move stored data.
	/// </summary>
	public const string k_pref_Lang_Key = "Language" ;

	/// <summary>
	/// From here on, the identifiers use the KEY_ prefix. Nothing in the language stops two of
	/// these constants from holding the same value, so a line copied with its value left unchanged
	/// would make two names resolve to one string without any error.
	/// </summary>
	public const string KEY_SELECT = "KEY_SELECT" ;
	public const string KEY_LOADING = "KEY_LOADING" ;
	public const string KEY_FAILURE = "KEY_FAILURE" ;
	public const string KEY_LANG_SELECT = "KEY_LANG_SELECT" ;
	
	public const string KEY_MARKET = "KEY_MARKET" ;
	/// <summary>
	/// KEY_ALTAR_OF_HEROES_SMALL and KEY_ALTAR_OF_HEROES, declared further down, are separate
	/// strings. Text for each would have to be supplied under its own key.
	/// </summary>
	public const string KEY_ALTAR_OF_HEROES_SMALL = "KEY_ALTAR_OF_HEROES_SMALL" ;
	public const string KEY_ARMY = "KEY_ARMY" ;
	public const string KEY_BASE = "KEY_BASE" ;
	public const string KEY_GEM_GOLD = "KEY_GEM_GOLD" ;

	/// <summary>
	/// A run of category names. Each is an independent constant, so a new category needs its own
	/// line here, and nothing derives the set from a list or a count.
	/// </summary>
	public const string KEY_BOOSTS = "KEY_BOOSTS" ;
	public const string KEY_SPECIALS = "KEY_SPECIALS" ;
	public const string KEY_BUILDINGS = "KEY_BUILDINGS" ;
	public const string KEY_DECORE = "KEY_DECORE" ;
	public const string KEY_FLOORS = "KEY_FLOORS" ;
	public const string KEY_EXPANSIONS = "KEY_EXPANSIONS" ;
	public const string KEY_POTIONS = "KEY_POTIONS" ;

	/// <summary>
	/// Short single-word keys. Several of them overlap with longer forms declared later: KEY_REP
	/// with KEY_REPUTATION, KEY_DEF with KEY_DEFENSE, and KEY_LEVEL with KEY_LEVEL_COLON. The value
	/// of each pair differs, so each pair names two different entries.
	/// </summary>
	public const string KEY_LEVEL = "KEY_LEVEL" ;
	public const string KEY_REQUIRES = "KEY_REQUIRES" ;
	public const string KEY_OWNED = "KEY_OWNED" ;
	public const string KEY_MAX = "KEY_MAX" ;
	public const string KEY_ENERGY = "KEY_ENERGY" ;
	public const string KEY_GOLD = "KEY_GOLD" ;
	public const string KEY_STAMINA = "KEY_STAMINA" ;
	public const string KEY_REP = "KEY_REP" ;
	public const string KEY_DEF = "KEY_DEF" ;

	/// <summary>
	/// KEY_PACK_OF_QTY is general, while the two lines after it each name a particular potion pack.
	/// The three values differ, so choosing the general key instead of a specific one changes the
	/// string that is looked up.
	/// </summary>
	public const string KEY_PACK_OF_QTY = "KEY_PACK_OF_QTY" ;
	public const string KEY_PACK_OF_ENERGY_POTIONS = "KEY_PACK_OF_ENERGY_POTIONS" ;
	public const string KEY_PACK_OF_STAMINA_POTIONS = "KEY_PACK_OF_STAMINA_POTIONS" ;

	/// <summary>
	/// Two resources, energy and stamina, each with a refill key and a usage key, make four
	/// constants. The pattern holds only by naming, since no code here pairs them.
	/// </summary>
	public const string KEY_ENERGY_REFILL_INFO = "KEY_ENERGY_REFILL_INFO" ;
	public const string KEY_STAMINA_REFILL_INFO = "KEY_STAMINA_REFILL_INFO" ;
	public const string KEY_ENERGY_USAGE_INFO = "KEY_ENERGY_USAGE_INFO" ;
	public const string KEY_STAMINA_USAGE_INFO = "KEY_STAMINA_USAGE_INFO" ;


	public const string KEY_MENU = "KEY_MENU" ;
	public const string KEY_COLLECT = "KEY_COLLECT" ;
	public const string KEY_DAILY_INCOME = "KEY_DAILY_INCOME" ;
	public const string KEY_COINS_IN = "KEY_COINS_IN" ;

	/// <summary>
	/// These keys are grouped next to each other, but each is a separate constant with no link
	/// between them in code.
	/// </summary>
	public const string KEY_HAS_WILTED = "KEY_HAS_WILTED" ;
	public const string KEY_REVIVE_CROP_INSTANTLY = "KEY_REVIVE_CROP_INSTANTLY" ;
	public const string KEY_HARVEST = "KEY_HARVEST" ;
	public const string KEY_SOLD_OUT = "KEY_SOLD_OUT" ;
	public const string KEY_GET_MORE_GEMS_NOW = "KEY_GET_MORE_GEMS_NOW" ;
	public const string KEY_GET_MORE_GOLD_NOW = "KEY_GET_MORE_GOLD_NOW" ;

	/// <summary>
	/// The need-more keys for gold and gems parallel the get-more keys on the two lines above. Of
	/// the two crystal keys further down, KEY_NOT_ENOUGH_CRYSTALS is worded differently from these,
	/// while KEY_GET_MORE_CRYSTALS_NOW follows the get-more wording.
	/// </summary>
	public const string KEY_NEED_MORE_GOLD = "KEY_NEED_MORE_GOLD" ;
	public const string KEY_NEED_MORE_GEMS = "KEY_NEED_MORE_GEMS" ;

	/// <summary>
	/// Each answer word has a plain key and a _CAPITALIZED key. The two values differ only by that
	/// suffix, so any change in letter case comes from whatever text is stored under each key, not
	/// from these constants. For example, KEY_OK and KEY_OK_CAPITALIZED are two entries.
	/// </summary>
	public const string KEY_OK = "KEY_OK";
	public const string KEY_OK_CAPITALIZED = "KEY_OK_CAPITALIZED";
	public const string KEY_RETRY = "KEY_RETRY" ;
	public const string KEY_CANCEL = "KEY_CANCEL" ;
	public const string KEY_YES = "KEY_YES" ;
	public const string KEY_NO = "KEY_NO" ;
	public const string KEY_YES_CAPITALIZED = "KEY_YES_CAPITALIZED" ;
	public const string KEY_NO_CAPITALIZED = "KEY_NO_CAPITALIZED" ;

	/// <summary>
	/// KEY_COST is singular and distinct from KEY_COSTS, declared later with the skill keys, even
	/// though the names differ only by a trailing S.
	/// </summary>
	public const string KEY_COST = "KEY_COST";
	public const string KEY_SALE = "KEY_SALE";
	public const string KEY_EXP = "KEY_EXP" ;
	/// <summary>
	/// This is a separate key from KEY_MIN and KEY_MINS. A maintainer searching for minute labels
	/// has to check all of them.
	/// </summary>
	public const string KEY_MINUTE = "KEY_MINUTE" ;
	public const string KEY_TIME = "KEY_TIME" ;

	/// <summary>
	/// Three purchase states with separate keys. KEY_PURCHASE_FROM_VAULT here differs from
	/// KEY_CAN_PURCHASE_FROM_VAULT in the vault group below.
	/// </summary>
	public const string KEY_PURCHASING = "KEY_PURCHASING";
	public const string KEY_PURCHASE_FROM_VAULT = "KEY_PURCHASE_FROM_VAULT";
	public const string KEY_PURCHASE = "KEY_PURCHASE";

	public const string KEY_COLLECT_IN = "KEY_COLLECT_IN" ;
	public const string KEY_QUANTITY = "KEY_QUANTITY" ;
	public const string KEY_FORMPLOTS = "KEY_FORMPLOTS" ;
	public const string KEY_RAIDS = "KEY_RAIDS" ;
	public const string KEY_QUESTS = "KEY_QUESTS" ;
	public const string KEY_SPECIAL_OFFER = "KEY_SPECIAL_OFFER" ;

	/// <summary>
	/// The vault keys run down to KEY_CAN_PURCHASE_FROM_VAULT. KEY_TRANSACTION_COMPLETED and
	/// KEY_YOUR_TRANSACTION_COMPLETED are two strings with similar names, so each one needs its own
	/// text.
	/// </summary>
	public const string KEY_VAULT = "KEY_VAULT" ;
	public const string KEY_VAULTED_GOLD = "KEY_VAULTED_GOLD" ;
	public const string KEY_DEPOSIT = "KEY_DEPOSIT" ;
	public const string KEY_WITHDRAW = "KEY_WITHDRAW" ;
	public const string KEY_DEPOSIT_FEE = "KEY_DEPOSIT_FEE" ;
	public const string KEY_VAULTING_YOUR_GOLD = "KEY_VAULTING_YOUR_GOLD" ;
	public const string KEY_INVALID_TRANSACTION = "KEY_INVALID_TRANSACTION" ;
	public const string KEY_TRANSACTION_COMPLETED = "KEY_TRANSACTION_COMPLETED" ;
	/// <summary>
	/// The value repeats the identifier exactly, spelling included. Any stored text has to be keyed
	/// by these same characters.
	/// </summary>
	public const string KEY_ENTER_VALID_AMMOUNT = "KEY_ENTER_VALID_AMMOUNT" ;
	public const string KEY_YOUR_TRANSACTION_COMPLETED = "KEY_YOUR_TRANSACTION_COMPLETED" ;
	public const string KEY_CAN_PURCHASE_FROM_VAULT = "KEY_CAN_PURCHASE_FROM_VAULT" ;

	/// <summary>
	/// KEY_ALLIANCE_NAME here differs from KEY_ALLIANCE_NAME_SHORT and KEY_ENTER_ALLIANCE_NAME in
	/// the alliance section further down.
	/// </summary>
	public const string KEY_WAR = "KEY_WAR" ;
	public const string KEY_ALLIANCE_NAME = "KEY_ALLIANCE_NAME" ;
	public const string KEY_SCOUT = "KEY_SCOUT" ;
	public const string KEY_ARMY_SIZE = "KEY_ARMY_SIZE" ;

	/// <summary>
	/// KEY_WAR_COMING_SOON is separate from the general KEY_COMING_SOON in the VIP block. The two
	/// cannot stand in for each other.
	/// </summary>
	public const string KEY_WAR_COMING_SOON = "KEY_WAR_COMING_SOON" ;
	public const string KEY_NO_OPPONENTS = "KEY_NO_OPPONENTS" ;

	/// <summary>
	/// Inventory and storage each have a title key, an empty-list key and a bottom-description key.
	/// KEY_INVENTORY_BOTTOM_DESC is declared further down, not here.
	/// </summary>
	public const string KEY_INVENTORY = "KEY_INVENTORY" ;
	public const string KEY_STORAGE = "KEY_STORAGE" ;
	public const string KEY_NO_INVENTORY_ITEMS = "KEY_NO_INVENTORY_ITEMS" ;
	public const string KEY_NO_STORAGE_ITEMS = "KEY_NO_STORAGE_ITEMS" ;
	public const string KEY_STORAGE_BOTTOM_DESC = "KEY_STORAGE_BOTTOM_DESC" ;

	/// <summary>
	/// There are several gem-related keys with different values: this one, KEY_GEM_GOLD,
	/// KEY_AMOUNT_GEMS, KEY_PURCHASED_GEMS and KEY_NUMBER_GEMS. Picking the right one depends on
	/// the exact string wanted.
	/// </summary>
	public const string KEY_GEMS = "KEY_GEMS" ;

	public const string KEY_SELL = "KEY_SELL" ;
	public const string KEY_BUY = "KEY_BUY" ;

	public const string KEY_BUY_BUILDINGS = "KEY_BUY_BUILDINGS" ;
	/// <summary>
	/// KEY_CURRENT_REP here differs from FMT_CURRENT_REP above because of the prefix. Both may be
	/// needed together, but they are not interchangeable.
	/// </summary>
	public const string KEY_LOW_REP = "KEY_LOW_REP" ;
	public const string KEY_LOW_REP_DESC = "KEY_LOW_REP_DESC" ;
	public const string KEY_CURRENT_REP = "KEY_CURRENT_REP" ;
	public const string KEY_LOW_REP_HINT = "KEY_LOW_REP_HINT" ;

	/// <summary>
	/// These are labels placed next to each other in this list. Their order here gives them no
	/// position or index anywhere, because every constant is looked up only by its value.
	/// </summary>
	public const string KEY_SETTINGS = "KEY_SETTINGS" ;
	public const string KEY_DESIGN = "KEY_DESIGN" ;
	public const string KEY_WE_CHAT = "KEY_WE_CHAT" ;
	public const string KEY_LEADERS = "KEY_LEADERS" ;
	public const string KEY_MORE = "KEY_MORE" ;

	/// <summary>
	/// A one-word key. It differs from KEY_FOR_ anything, because constants are matched on the
	/// whole value, not on a prefix.
	/// </summary>
	public const string KEY_FOR = "KEY_FOR";

	public const string KEY_SELL_ITEM_DESC = "KEY_SELL_ITEM_DESC" ;
	public const string KEY_GROUND_TILE = "KEY_GROUND_TILE" ;
	public const string KEY_FLOOR = "KEY_FLOOR" ;

	public const string KEY_DESIGN_MODE = "KEY_DESIGN_MODE" ;
	/// <summary>
	/// KEY_CONGRATS_LEVEL_UP has a second, separate key, KEY_CONGRATS_LEVEL_UP2, declared a few
	/// lines down. The two values differ only by the trailing digit.
	/// </summary>
	public const string KEY_CONGRATS_LEVEL_UP = "KEY_CONGRATS_LEVEL_UP" ;
	public const string KEY_ENERGY_REFILLED = "KEY_ENERGY_REFILLED" ;
	public const string KEY_STAMINA_REFILLED = "KEY_STAMINA_REFILLED" ;
	public const string KEY_GAINED_SKILL_POINTS = "KEY_GAINED_SKILL_POINTS" ;
	public const string KEY_SKILL_POINTS_ADVICE = "KEY_SKILL_POINTS_ADVICE" ;
	public const string KEY_SPEND = "KEY_SPEND" ;
	public const string KEY_NEW_ITEMS_UNLOCKED = "KEY_NEW_ITEMS_UNLOCKED" ;



	/// <summary>
	/// The digit is part of the value, so this key and KEY_CONGRATS_LEVEL_UP resolve to two
	/// independent strings.
	/// </summary>
	public const string KEY_CONGRATS_LEVEL_UP2 = "KEY_CONGRATS_LEVEL_UP2" ;
	/// <summary>
	/// Four subjects (level, reputation, energy and stamina) each get a title key, a
	/// short-description key and a long-description key, making twelve constants in all. Nothing
	/// here ties the three keys of a subject together, so adding a subject means adding all three
	/// lines.
	/// </summary>
	public const string KEY_LEVEL_INFO_TITLE = "KEY_LEVEL_INFO_TITLE" ;
	public const string KEY_LEVEL_INFO_SHORT_DESC = "KEY_LEVEL_INFO_SHORT_DESC" ;
	public const string KEY_LEVEL_INFO_LONG_DESC = "KEY_LEVEL_INFO_LONG_DESC" ;

	public const string KEY_REP_INFO_TITLE = "KEY_REP_INFO_TITLE" ;
	public const string KEY_REP_INFO_SHORT_DESC = "KEY_REP_INFO_SHORT_DESC" ;
	public const string KEY_REP_INFO_LONG_DESC = "KEY_REP_INFO_LONG_DESC" ;

	public const string KEY_ENERGY_INFO_TITLE = "KEY_ENERGY_INFO_TITLE" ;
	public const string KEY_ENERGY_INFO_SHORT_DESC = "KEY_ENERGY_INFO_SHORT_DESC" ;
	public const string KEY_ENERGY_INFO_LONG_DESC = "KEY_ENERGY_INFO_LONG_DESC" ;

	public const string KEY_STAMINA_INFO_TITLE = "KEY_STAMINA_INFO_TITLE" ;
	public const string KEY_STAMINA_INFO_SHORT_DESC = "KEY_STAMINA_INFO_SHORT_DESC" ;
	public const string KEY_STAMINA_INFO_LONG_DESC = "KEY_STAMINA_INFO_LONG_DESC" ;

	/// <summary>
	/// KEY_WIN and KEY_LOSE differ from KEY_WON_THE_FIGHT and KEY_LOST_THE_FIGHT in the inbox
	/// section.
	/// </summary>
	public const string KEY_WIN = "KEY_WIN" ;
	public const string KEY_LOSE = "KEY_LOSE" ;
	public const string KEY_FLEE = "KEY_FLEE";
	public const string KEY_ARMY_INFO = "KEY_ARMY_INFO" ;
	public const string KEY_FLEE_CONFIRMATION = "KEY_FLEE_CONFIRMATION" ;
	public const string KEY_YOU_WILL_LOSE = "KEY_YOU_WILL_LOSE" ;
	public const string KEY_ON_FLEEING = "KEY_ON_FLEEING" ;
	public const string KEY_EQUIPMENT_USED = "KEY_EQUIPMENT_USED" ;
	/// <summary>
	/// The _COLON suffix belongs only to the key string. None of these constants contains
	/// punctuation, so the value holds no colon.
	/// </summary>
	public const string KEY_REPUTATION_COLON = "KEY_REPUTATION_COLON" ;
	public const string KEY_BONUS_DEFENSE = "KEY_BONUS_DEFENSE" ;
	public const string KEY_BONUS_DAMAGE = "KEY_BONUS_DAMAGE" ;
	/// <summary>
	/// The short slot keys KEY_LGUARD, KEY_LHAND, KEY_RHAND and KEY_RGUARD differ from the long
	/// forms further down, such as KEY_LEFT_GUARDIAN and KEY_RIGHT_HAND. The two sets have
	/// different values, so switching sets changes which strings are requested.
	/// </summary>
	public const string KEY_LGUARD = "KEY_LGUARD";
	public const string KEY_LHAND = "KEY_LHAND" ;
	public const string KEY_RHAND = "KEY_RHAND" ;
	public const string KEY_RGUARD = "KEY_RGUARD" ;
	/// <summary>
	/// Four help keys share the KEY_ARMY_HELP_ prefix. They are independent constants, so the
	/// prefix groups them only by name.
	/// </summary>
	public const string KEY_ARMY_HELP_DESC = "KEY_ARMY_HELP_DESC" ;
	public const string KEY_ARMY_HELP_SOLDIER = "KEY_ARMY_HELP_SOLDIER" ;
	public const string KEY_ARMY_HELP_REP = "KEY_ARMY_HELP_REP" ;
	public const string KEY_ARMY_HELP_DEF = "KEY_ARMY_HELP_DEF" ;
	public const string KEY_WEAPON = "KEY_WEAPON" ;
	public const string KEY_VEHICLE = "KEY_VEHICLE" ;
	public const string KEY_NOT_ENOUGH_ARMY = "KEY_NOT_ENOUGH_ARMY" ;
	public const string KEY_NOT_ENOUGH_CHAMP = "KEY_NOT_ENOUGH_CHAMP" ;
	public const string KEY_BASE_DEFENSE_COLON = "KEY_BASE_DEFENSE_COLON" ;
	public const string KEY_CONGRATS_WON = "KEY_CONGRATS_WON" ;
	public const string KEY_BONUS = "KEY_BONUS" ;
	public const string KEY_CHANCE = "KEY_CHANCE" ;



	/// <summary>
	/// Plural category keys, declared near the singular KEY_SOLDIER and KEY_WEAPON. The singular
	/// and plural forms are separate strings.
	/// </summary>
	public const string KEY_WEAPONS = "KEY_WEAPONS" ;
	public const string KEY_ARMOURS = "KEY_ARMOURS" ;
	public const string KEY_VEHICLES = "KEY_VEHICLES" ;
	public const string KEY_SOLDIERS = "KEY_SOLDIERS" ;
	public const string KEY_SOLDIER = "KEY_SOLDIER" ;
	public const string KEY_SOLDIER_DESC = "KEY_SOLDIER_DESC" ;
	public const string KEY_SOLDIER_REQUIRES = "KEY_SOLDIER_REQUIRES" ;
	/// <summary>
	/// KEY_NEED_ARMY_HOUSE, KEY_LOW_ARMY_CAP_DESC and KEY_NOT_ENOUGH_ARMY are three separate keys
	/// with related wording.
	/// </summary>
	public const string KEY_NEED_ARMY_HOUSE = "KEY_NEED_ARMY_HOUSE" ;
	public const string KEY_ATK = "KEY_ATK" ;
	public const string KEY_LOW_ARMY_CAP_DESC = "KEY_LOW_ARMY_CAP_DESC" ;

	public const string KEY_PURCHASE_CONFIRM_TEXT = "KEY_PURCHASE_CONFIRM_TEXT" ;

	public const string KEY_INVENTORY_BOTTOM_DESC = "KEY_INVENTORY_BOTTOM_DESC" ;
	public const string KEY_CHESTS = "KEY_CHESTS" ;

	public const string KEY_FARM_PLOT_DESC = "KEY_FARM_PLOT_DESC" ;

	/// <summary>
	/// The three VIP keys here are followed by further VIP keys below, each separate.
	/// KEY_VIP_MARKET differs from KEY_MARKET.
	/// </summary>
	public const string KEY_VIP = "KEY_VIP" ;
	public const string KEY_VIP_MARKET = "KEY_VIP_MARKET" ;
	public const string KEY_VIP_POWERS = "KEY_VIP_POWERS" ;

	public const string KEY_VIP_NEXT_REWARD_TITLE = "KEY_VIP_NEXT_REWARD_TITLE" ;
	public const string KEY_MAX_VIP_TIER = "KEY_MAX_VIP_TIER" ;

	/// <summary>
	/// The six KEY_VIP_DETAIL_ keys share a prefix but are separate constants. Adding a detail
	/// means adding a line here, since no list collects them.
	/// </summary>
	public const string KEY_VIP_DETAIL_STAMINA = "KEY_VIP_DETAIL_STAMINA" ;
	public const string KEY_VIP_DETAIL_GIFT = "KEY_VIP_DETAIL_GIFT" ;
	public const string KEY_VIP_DETAIL_SUPPLIES = "KEY_VIP_DETAIL_SUPPLIES" ;
	public const string KEY_VIP_DETAIL_DAILY_BONUS = "KEY_VIP_DETAIL_DAILY_BONUS" ;
	public const string KEY_VIP_DETAIL_OPS = "KEY_VIP_DETAIL_OPS" ;
	public const string KEY_VIP_DETAIL_ENERGY = "KEY_VIP_DETAIL_ENERGY" ;
	public const string KEY_COMING_SOON = "KEY_COMING_SOON" ;
	public const string KEY_TIER_PROGRESS = "KEY_TIER_PROGRESS" ;
	public const string KEY_VIP_FOOTER_DESC = "KEY_VIP_FOOTER_DESC" ;

	/// <summary>
	/// KEY_CONGRATULATIONS is a separate string from KEY_CONGRATS_WON and KEY_CONGRATS_LEVEL_UP.
	/// The abbreviated and full forms are not aliases.
	/// </summary>
	public const string KEY_CONGRATULATIONS = "KEY_CONGRATULATIONS" ;
	public const string KEY_REACHED_VIP_TIER = "KEY_REACHED_VIP_TIER" ;
	public const string KEY_GO_TO_GIFTS = "KEY_GO_TO_GIFTS" ;
	public const string KEY_GO_TO_VIP = "KEY_GO_TO_VIP" ;
	public const string KEY_GO_TO_GIFT_DESC = "KEY_GO_TO_GIFT_DESC" ;
	public const string KEY_GO_TO_VIP_DESC = "KEY_GO_TO_VIP_DESC" ;

	/// <summary>
	/// KEY_VIP_TIER, KEY_TIER_NUMBER and KEY_CURRENT_TIER all relate to tiers, but each is its own
	/// key.
	/// </summary>
	public const string KEY_VIP_TIER = "KEY_VIP_TIER" ;
	public const string KEY_AMOUNT = "KEY_AMOUNT" ;
	public const string KEY_VIP_TIER_REWARD = "KEY_VIP_TIER_REWARD" ;
	public const string KEY_VIP_GIFT = "KEY_VIP_GIFT" ;
	public const string KEY_CURRENT_TIER = "KEY_CURRENT_TIER" ;
	public const string KEY_NEXT_TIER = "KEY_NEXT_TIER" ;
	public const string KEY_VIP_TIER_UP_REWARD = "KEY_VIP_TIER_UP_REWARD" ;

	/// <summary>
	/// There are twelve grade keys, from A plus down to D minus. They are declared in that order,
	/// but nothing here ranks them, so comparing grades cannot rely on these strings.
	/// </summary>
	public const string KEY_GRADE_A_PLUS = "KEY_GRADE_A_PLUS" ;
	public const string KEY_GRADE_A = "KEY_GRADE_A" ;
	public const string KEY_GRADE_A_MINUS = "KEY_GRADE_A_MINUS" ;
	public const string KEY_GRADE_B_PLUS = "KEY_GRADE_B_PLUS" ;
	public const string KEY_GRADE_B = "KEY_GRADE_B" ;
	public const string KEY_GRADE_B_MINUS = "KEY_GRADE_B_MINUS" ;
	public const string KEY_GRADE_C_PLUS = "KEY_GRADE_C_PLUS" ;
	public const string KEY_GRADE_C = "KEY_GRADE_C" ;
	public const string KEY_GRADE_C_MINUS = "KEY_GRADE_C_MINUS" ;
	public const string KEY_GRADE_D_PLUS = "KEY_GRADE_D_PLUS" ;
	public const string KEY_GRADE_D = "KEY_GRADE_D" ;
	public const string KEY_GRADE_D_MINUS = "KEY_GRADE_D_MINUS" ;

	/// <summary>
	/// Three numbered subtitle keys. The digits are part of the values, and nothing here generates
	/// them from a count.
	/// </summary>
	public const string KEY_RECOVERY_EMAIL = "KEY_RECOVERY_EMAIL" ;
	public const string KEY_RECOVERY_EMAIL_SUBTITLE_1 = "KEY_RECOVERY_EMAIL_SUBTITLE_1" ;
	public const string KEY_RECOVERY_EMAIL_SUBTITLE_2 = "KEY_RECOVERY_EMAIL_SUBTITLE_2" ;
	public const string KEY_RECOVERY_EMAIL_SUBTITLE_3 = "KEY_RECOVERY_EMAIL_SUBTITLE_3" ;
	public const string KEY_EMAIL = "KEY_EMAIL" ;

	/// <summary>
	/// General result keys. KEY_FAILED and KEY_FAILURE, the latter declared near the top, are two
	/// separate strings.
	/// </summary>
	public const string KEY_SUCCESS = "KEY_SUCCESS" ;
	public const string KEY_FAILED = "KEY_FAILED" ;
	public const string KEY_ERROR = "KEY_ERROR" ;
	public const string KEY_OOPS = "KEY_OOPS" ;
	public const string KEY_EMAIL_ALREADY_REGISTERED = "KEY_EMAIL_ALREADY_REGISTERED" ;
	public const string KEY_INVALID_EMAIL = "KEY_INVALID_EMAIL" ;
	public const string KEY_INTERNAL_SERVER_ERROR = "KEY_INTERNAL_SERVER_ERROR" ;
	public const string KEY_EMAIL_SUCCESSFULLY_REGISTERED = "KEY_EMAIL_SUCCESSFULLY_REGISTERED" ;
	public const string KEY_UNABLE_TO_REGISTER_EMAIL = "KEY_UNABLE_TO_REGISTER_EMAIL" ;
	public const string KEY_ANOTHER_EMAIL_REGISTERED = "KEY_ANOTHER_EMAIL_REGISTERED" ;
	public const string KEY_CONFIRMATION = "KEY_CONFIRMATION" ;
	public const string KEY_CONTINUE = "KEY_CONTINUE" ;
	/// <summary>
	/// KEY_INVALID_PLAYER_NAME differs from KEY_INVALID_NAME, declared in the account block below.
	/// </summary>
	public const string KEY_INVALID_PLAYER_NAME = "KEY_INVALID_PLAYER_NAME" ;
	public const string KEY_ACCOUNT_RECOVERED = "KEY_ACCOUNT_RECOVERED" ;
	public const string KEY_RESTART_GAME = "KEY_RESTART_GAME" ;
	public const string KEY_QUIT_CONFIRMATION = "KEY_QUIT_CONFIRMATION" ;
	public const string KEY_INTERNET_ERROR = "KEY_INTERNET_ERROR" ;
	public const string KEY_UNABLE_TO_CONNECT = "KEY_UNABLE_TO_CONNECT" ;
	/// <summary>
	/// These recovery and email-status keys are independent of the KEY_RECOVERY_EMAIL keys above,
	/// even though they share words.
	/// </summary>
	public const string KEY_RECOVERY_PIN_EMAILED = "KEY_RECOVERY_PIN_EMAILED" ;
	public const string KEY_EMAIL_NOT_SET = "KEY_EMAIL_NOT_SET" ;
	public const string KEY_EMAIL_NOT_SET_MESSAGE = "KEY_EMAIL_NOT_SET_MESSAGE" ;
	public const string KEY_PLAYER_DOES_NOT_EXIST = "KEY_PLAYER_DOES_NOT_EXIST" ;

	public const string KEY_ENERGY_REQUIRED = "KEY_ENERGY_REQUIRED" ;
	public const string KEY_ENERGY_REQUIRED_MESSAGE = "KEY_ENERGY_REQUIRED_MESSAGE" ;
	public const string KEY_HIRE_MORE_SOLDIERS = "KEY_HIRE_MORE_SOLDIERS" ;
	public const string KEY_HIRE_MORE_SOLDIERS_MESSAGE = "KEY_HIRE_MORE_SOLDIERS_MESSAGE" ;

	public const string KEY_EMAIL_NOT_REGISTERED = "KEY_EMAIL_NOT_REGISTERED" ;

	/// <summary>
	/// Settings labels. KEY_LANGUAGE, KEY_SELECT_LANGUAGE and KEY_LANG_SELECT, the last declared
	/// near the top, are three distinct strings.
	/// </summary>
	public const string KEY_RECOVER_ACCOUNT = "KEY_RECOVER_ACCOUNT" ;
	public const string KEY_RENAME = "KEY_RENAME" ;
	public const string KEY_SOUNDFX = "KEY_SOUNDFX" ;
	public const string KEY_NOTIFICATIONS = "KEY_NOTIFICATIONS" ;
	public const string KEY_MUSIC = "KEY_MUSIC" ;
	public const string KEY_CHAT = "KEY_CHAT" ;
	public const string KEY_FEEDBACK = "KEY_FEEDBACK" ;
	public const string KEY_HELP = "KEY_HELP" ;
	public const string KEY_IGNORED_PLAYERS = "KEY_IGNORED_PLAYERS" ;
	public const string KEY_UNIGNORE = "KEY_UNIGNORE" ;
	public const string KEY_LANGUAGE = "KEY_LANGUAGE" ;
	public const string KEY_SELECT_LANGUAGE = "KEY_SELECT_LANGUAGE" ;

	/// <summary>
	/// Only English and Chinese have language-name keys here, while LANG_COLUMNS maps three ids.
	/// The French entry in LANG_COLUMNS therefore has no KEY_ counterpart among these constants.
	/// </summary>
	public const string KEY_ENGLISH = "KEY_ENGLISH" ;
	public const string KEY_CHINESE = "KEY_CHINESE" ;
	public const string KEY_RECOVER_ANOTHER_ACCOUNT = "KEY_RECOVER_ANOTHER_ACCOUNT" ;

	/// <summary>
	/// Player-name and PIN keys. KEY_PLAYERNAME_CHARACTER_LIMIT differs from
	/// FMT_PLAYERNAME_LOWER_LIMIT and FMT_PLAYERNAME_UPPER_LIMIT, which carry the FMT_ prefix.
	/// </summary>
	public const string KEY_PLAYERNAME = "KEY_PLAYERNAME";
	public const string KEY_RECOVERY_PIN = "KEY_RECOVERY_PIN";
	public const string KEY_GET_RECOVERY_PIN = "KEY_GET_RECOVERY_PIN";
	public const string KEY_RECOVER = "KEY_RECOVER";
	public const string KEY_ARE_YOU_SURE_TO_RECOVER = "KEY_ARE_YOU_SURE_TO_RECOVER";
	public const string KEY_GET_RECOVERY_PIN_SUBTITLE_1 = "KEY_GET_RECOVERY_PIN_SUBTITLE_1";
	public const string KEY_GET_RECOVERY_PIN_SUBTITLE_2 = "KEY_GET_RECOVERY_PIN_SUBTITLE_2";
	public const string KEY_EMAIL_MY_PIN = "KEY_EMAIL_MY_PIN";
	public const string KEY_ENTER_EMAIL_HERE = "KEY_ENTER_EMAIL_HERE";
	public const string KEY_ENTER_PLAYERNAME_HERE = "KEY_ENTER_PLAYERNAME_HERE";
	public const string KEY_CHANGE_PLAYERNAME = "KEY_CHANGE_PLAYERNAME";
	public const string KEY_SELECT_YOUR_AVATAR = "KEY_SELECT_YOUR_AVATAR";
	/// <summary>
	/// KEY_NAME_ALREADY_TAKEN here, and KEY_NAME_TAKEN and KEY_THIS_NAME_IS_TAKEN further down, are
	/// three separate keys.
	/// </summary>
	public const string KEY_PLAYERNAME_NOT_ENTERED = "KEY_PLAYERNAME_NOT_ENTERED";
	public const string KEY_PLAYERNAME_CHARACTER_LIMIT = "KEY_PLAYERNAME_CHARACTER_LIMIT";
	public const string KEY_AVATAR_NOT_SELECTED = "KEY_AVATAR_NOT_SELECTED";
	public const string KEY_NAME_ALREADY_TAKEN = "KEY_NAME_ALREADY_TAKEN";
	public const string KEY_INVALID_NAME = "KEY_INVALID_NAME";

	/// <summary>
	/// KEY_SEND and KEY_SEND_CAPITALIZED follow the same plain-and-capitalized pattern as KEY_OK
	/// and KEY_YES.
	/// </summary>
	public const string KEY_WORLD = "KEY_WORLD" ;
	public const string KEY_ALLIES = "KEY_ALLIES" ;
	public const string KEY_SEND = "KEY_SEND" ;
	public const string KEY_SEND_CAPITALIZED = "KEY_SEND_CAPITALIZED" ;
	public const string KEY_SPAM_DETECTED = "KEY_SPAM_DETECTED" ;
	public const string KEY_PLEASE_DONT_SPAM = "KEY_PLEASE_DONT_SPAM" ;
	public const string KEY_CHAT_UNAVAILABLE = "KEY_CHAT_UNAVAILABLE" ;
	public const string KEY_CANNOT_ACTIVATE_ALLIANCE_CHAT = "KEY_CANNOT_ACTIVATE_ALLIANCE_CHAT" ;
	public const string KEY_NEED_HIGHER_LEVEL = "KEY_NEED_HIGHER_LEVEL" ;
	public const string KEY_PRIVATEMESSAGE = "KEY_PRIVATEMESSAGE" ;
	public const string KEY_SEND_GIFT = "KEY_SEND_GIFT" ;
	public const string KEY_REPORT = "KEY_REPORT" ;
	public const string KEY_IGNORE = "KEY_IGNORE" ;
	public const string KEY_UNABLE_TO_SEND_GIFT = "KEY_UNABLE_TO_SEND_GIFT" ;
	/// <summary>
	/// KEY_CHAT_GIFT_LIMIT_REACHED and KEY_GIFT_LIMIT_REACHED are separate strings, so swapping
	/// them changes which entry is read.
	/// </summary>
	public const string KEY_CHAT_GIFT_LIMIT_REACHED = "KEY_CHAT_GIFT_LIMIT_REACHED" ;
	/// <summary>
	/// The hours and minutes variants are separate keys, and nothing here chooses between them. The
	/// identifiers and values share the same spelling.
	/// </summary>
	public const string KEY_IGNORE_COMFIRM_HOURS = "KEY_IGNORE_COMFIRM_HOURS";
	public const string KEY_IGNORE_COMFIRM_MINUTES = "KEY_IGNORE_COMFIRM_MINUTES";
	public const string KEY_TAP_HERE_TO_CHAT = "KEY_TAP_HERE_TO_CHAT";
	public const string KEY_NOT_FEELING_CHATTY = "KEY_NOT_FEELING_CHATTY";
	public const string KEY_ENABLE_CHAT_FROM_SETTINGS = "KEY_ENABLE_CHAT_FROM_SETTINGS";


	public const string KEY_LEFT = "KEY_LEFT";

	public const string KEY_GOAL_CHARACTER_TEXT = "KEY_GOAL_CHARACTER_TEXT" ;

	/// <summary>
	/// Goal-screen keys. KEY_NEW and KEY_NEW_MESSAGE are distinct.
	/// </summary>
	public const string KEY_GOALS = "KEY_GOALS" ;
	public const string KEY_PROGRESS = "KEY_PROGRESS" ;
	public const string KEY_REWARD = "KEY_REWARD" ;
	public const string KEY_ACTIVE = "KEY_ACTIVE" ;
	public const string KEY_COMPLETED = "KEY_COMPLETED" ;
	public const string KEY_NO_GOALS = "KEY_NO_GOALS" ;
	public const string KEY_ALL_GOALS_COMPLETED = "KEY_ALL_GOALS_COMPLETED" ;
	public const string KEY_RAISE_LEVEL = "KEY_RAISE_LEVEL" ;
	public const string KEY_TIPS = "KEY_TIPS" ;
	public const string KEY_DESCRIPTION = "KEY_DESCRIPTION" ;
	public const string KEY_NEW = "KEY_NEW" ;


	/// <summary>
	/// KEY_GIFTS_TITLE and the _UNOPENED keys parallel their supply counterparts. Each gift key and
	/// its supply key are separate strings.
	/// </summary>
	public const string KEY_GIFTS_TITLE = "KEY_GIFTS_TITLE" ;
	public const string KEY_GIFTS_UNOPENED = "KEY_GIFTS_UNOPENED" ;
	public const string KEY_SUPPLY_UNOPENED = "KEY_SUPPLY_UNOPENED" ;
	public const string KEY_GIFT_FROM_NAME = "KEY_GIFT_FROM_NAME" ;
	public const string KEY_GIFT_EXPIRES_IN = "KEY_GIFT_EXPIRES_IN" ;
	public const string KEY_SUPPLY_FROM_NAME = "KEY_SUPPLY_FROM_NAME" ;

	/// <summary>
	/// There are several limit keys. KEY_SUPPLY_LIMIT_REACHED and KEY_SUPPLY_LIMIT_REACHED_HEADER
	/// form a body and header pair, while KEY_SUPPLY_LIMIT_REACHED_INFO is declared further down.
	/// </summary>
	public const string KEY_GIFT_LIMIT_REACHED = "KEY_GIFT_LIMIT_REACHED" ;
	public const string KEY_SUPPLY_LIMIT_REACHED = "KEY_SUPPLY_LIMIT_REACHED" ;
	public const string KEY_SUPPLY_LIMIT_REACHED_HEADER = "KEY_SUPPLY_LIMIT_REACHED_HEADER" ;
	public const string KEY_GIFT_LIMIT_CURRENT_PERSON_REACHED = "KEY_GIFT_LIMIT_CURRENT_PERSON_REACHED" ;
	public const string KEY_GIFT_NO_MORE_TO_CURRENT_TODAY = "KEY_GIFT_NO_MORE_TO_CURRENT_TODAY" ;
	public const string KEY_GIFT_SUCCESSFULLY_SENT = "KEY_GIFT_SUCCESSFULLY_SENT" ;
	public const string KEY_GIFT_OPEN_LIMIT_REACHED = "KEY_GIFT_OPEN_LIMIT_REACHED" ;

	/// <summary>
	/// Seven expires-in variants by unit and count, followed by two expired keys. Choosing among
	/// them by remaining time is left to code that reads these constants. For example, one day left
	/// would match KEY_EXPIRES_IN_DAY, and three days KEY_EXPIRES_IN_DAYS.
	/// </summary>
	public const string KEY_EXPIRES_IN_DAYS = "KEY_EXPIRES_IN_DAYS" ;
	public const string KEY_EXPIRES_IN_DAY = "KEY_EXPIRES_IN_DAY" ;
	public const string KEY_EXPIRES_IN_HOURS_MINUTES = "KEY_EXPIRES_IN_HOURS_MINUTES" ;
	public const string KEY_EXPIRES_IN_HOURS = "KEY_EXPIRES_IN_HOURS" ;
	public const string KEY_EXPIRES_IN_MINUTES = "KEY_EXPIRES_IN_MINUTES" ;
	public const string KEY_EXPIRES_IN_MINUTE = "KEY_EXPIRES_IN_MINUTE" ;
	public const string KEY_EXPIRES_IN_SECONDS = "KEY_EXPIRES_IN_SECONDS" ;
	public const string KEY_PACKAGE_EXPIRED = "KEY_PACKAGE_EXPIRED" ;
	public const string KEY_EXPIRED = "KEY_EXPIRED" ;

	/// <summary>
	/// KEY_MEMBER_NOT_IN_ALLIANCE and KEY_NOT_IN_ALLIANCE differ from
	/// KEY_YOU_NOT_MEMBER_ANY_ALLIANCE in the alliance block.
	/// </summary>
	public const string KEY_MEMBER_NOT_IN_ALLIANCE = "KEY_MEMBER_NOT_IN_ALLIANCE" ;
	public const string KEY_NOT_IN_ALLIANCE = "KEY_NOT_IN_ALLIANCE" ;

	/// <summary>
	/// KEY_GIFT_FROM and KEY_GIFT_FROM_NAME, declared above, are two keys that differ only by the
	/// _NAME suffix.
	/// </summary>
	public const string KEY_GIFT_FROM = "KEY_GIFT_FROM" ;
	public const string KEY_SUPPLY_FROM = "KEY_SUPPLY_FROM" ;
	public const string KEY_SEND_BACK_GIFT = "KEY_SEND_BACK_GIFT" ;
	public const string KEY_SEND_BACK_SUPPLY = "KEY_SEND_BACK_SUPPLY" ;
	public const string KEY_NUMBER_GOLD = "KEY_NUMBER_GOLD" ;
	public const string KEY_NUMBER_GEMS = "KEY_NUMBER_GEMS" ;

	public const string KEY_GIFTS_SUPPLIES_REMAINING = "KEY_GIFTS_SUPPLIES_REMAINING" ;
	public const string KEY_SUPPLY_LIMIT_REACHED_INFO = "KEY_SUPPLY_LIMIT_REACHED_INFO" ;
	public const string KEY_DUPLICATE_SUPPLY = "KEY_DUPLICATE_SUPPLY" ;
	public const string KEY_SUPPLY_SUCCESSFULLY_SENT = "KEY_SUPPLY_SUCCESSFULLY_SENT" ;
	public const string KEY_TIER_NUMBER = "KEY_TIER_NUMBER" ;


	/// <summary>
	/// Inbox keys, including the time-ago family that follows. KEY_NEWS and KEY_NO_NEWS form a
	/// pair, as do KEY_INBOX and KEY_NO_MESSAGES.
	/// </summary>
	public const string KEY_INBOX = "KEY_INBOX" ;
	public const string KEY_NEWS = "KEY_NEWS" ;
	public const string KEY_WHATS_NEW = "KEY_WHATS_NEW" ;
	public const string KEY_NO_MESSAGES = "KEY_NO_MESSAGES" ;
	public const string KEY_NO_NEWS = "KEY_NO_NEWS" ;
	public const string KEY_NEW_MESSAGE = "KEY_NEW_MESSAGE" ;
	public const string KEY_FROM = "KEY_FROM" ;
	public const string KEY_SUBJECT = "KEY_SUBJECT" ;
	public const string KEY_TO = "KEY_TO" ;
	public const string KEY_VIEW = "KEY_VIEW" ;
	/// <summary>
	/// Time-ago keys in singular and plural forms for days, hours, minutes and months, plus
	/// KEY_SECONDS_AGO. KEY_JUST_NOW, declared a little lower, is a separate key. Each choice is
	/// made outside this class.
	/// </summary>
	public const string KEY_DAYS_AGO = "KEY_DAYS_AGO" ;
	public const string KEY_DAY_AGO = "KEY_DAY_AGO" ;
	public const string KEY_HOUR_AGO = "KEY_HOUR_AGO" ;
	public const string KEY_HOURS_AGO = "KEY_HOURS_AGO" ;
	public const string KEY_MINUTES_AGO = "KEY_MINUTES_AGO" ;
	public const string KEY_MINUTE_AGO = "KEY_MINUTE_AGO" ;
	public const string KEY_SECONDS_AGO = "KEY_SECONDS_AGO" ;
	public const string KEY_MONTH_AGO = "KEY_MONTH_AGO";
	public const string KEY_MONTHS_AGO = "KEY_MONTHS_AGO";
	public const string KEY_REPLY = "KEY_REPLY" ;
	public const string KEY_ENTER_MESSAGE = "KEY_ENTER_MESSAGE" ;
	public const string KEY_SORRY = "KEY_SORRY" ;
	public const string KEY_PLAYERNAME_NOT_FOUND = "KEY_PLAYERNAME_NOT_FOUND" ;
	public const string KEY_MESSAGE_SENT = "KEY_MESSAGE_SENT" ;
	public const string KEY_DELETE_CONFIRM = "KEY_DELETE_CONFIRM" ;
	public const string KEY_USER_IGNORED = "KEY_USER_IGNORED" ;
	/// <summary>
	/// Fight-report keys. KEY_REVENGE stands on its own and is not linked to any of the others in
	/// code.
	/// </summary>
	public const string KEY_ATTACKED_YOU = "KEY_ATTACKED_YOU" ;
	public const string KEY_LOST_THE_FIGHT = "KEY_LOST_THE_FIGHT" ;
	public const string KEY_WON_THE_FIGHT = "KEY_WON_THE_FIGHT" ;
	public const string KEY_REVENGE = "KEY_REVENGE" ;
	public const string KEY_CONFIRM_REPORT = "KEY_CONFIRM_REPORT" ;

	/// <summary>
	/// Alliance error keys. KEY_ALREADY_MEMBER differs from KEY_ALREADY_THIS_ALLIANCE_MEMBER and
	/// KEY_ALREADY_AN_ALLIANCE_MEMBER further down, so there are three separate strings.
	/// </summary>
	public const string KEY_ALLIANCE_FULL = "KEY_ALLIANCE_FULL" ;
	public const string KEY_ALREADY_MEMBER = "KEY_ALREADY_MEMBER" ;
	public const string KEY_REQUEST_CANCELLED = "KEY_REQUEST_CANCELLED" ;
	public const string KEY_PERMISSION_FAILED = "KEY_PERMISSION_FAILED" ;
	public const string KEY_ALLIANCE_DOES_NOT_EXIST = "KEY_ALLIANCE_DOES_NOT_EXIST" ;

	public const string KEY_YOU = "KEY_YOU" ;
	public const string KEY_ENEMY = "KEY_ENEMY" ;
	public const string KEY_MESSAGE_NOT_SENT = "KEY_MESSAGE_NOT_SENT" ;

	public const string KEY_MESSAGING_IGNORED_PLAYER = "KEY_MESSAGING_IGNORED_PLAYER" ;
	public const string KEY_UNIGNORE_AND_SEND = "KEY_UNIGNORE_AND_SEND" ;
	public const string KEY_JUST_NOW = "KEY_JUST_NOW" ;


	/// <summary>
	/// Lock-code keys. All of them repeat their identifiers except KEY_LOCK_CODE_CHANGED.
	/// </summary>
	public const string KEY_CHANGE_LOCK_CODE = "KEY_CHANGE_LOCK_CODE" ;
	public const string KEY_OLD_LOCK_CODE = "KEY_OLD_LOCK_CODE" ;
	public const string KEY_NEW_LOCK_CODE = "KEY_NEW_LOCK_CODE" ;
	public const string KEY_CONFIRM_CODE = "KEY_CONFIRM_CODE" ;
	public const string KEY_WRONG_LOCK_CODE = "KEY_WRONG_LOCK_CODE" ;
	public const string KEY_LOCK_CODE_NOT_MATCHING = "KEY_LOCK_CODE_NOT_MATCHING" ;
	public const string KEY_INVALID_LOCK_CODE = "KEY_INVALID_LOCK_CODE" ;
	/// <summary>
	/// Unlike the keys around it, this value does not repeat the identifier and has no KEY_ prefix.
	/// Anything that matches keys by prefix or pattern would not find it, and its text must be
	/// stored under this exact literal.
	/// </summary>
	public const string KEY_LOCK_CODE_CHANGED = "LockcodeChanged" ;
	public const string KEY_PARENTAL_LOCK = "KEY_PARENTAL_LOCK";
	public const string KEY_ENTER_LOCK_CODE_SUBTITLE = "KEY_ENTER_LOCK_CODE_SUBTITLE";
	public const string KEY_LOCK_CODE = "KEY_LOCK_CODE";
	public const string KEY_SET_LOCK_CODE_TITLE = "KEY_SET_LOCK_CODE_TITLE";
	public const string KEY_SET_LOCK_CODE_SUBTITLE = "KEY_SET_LOCK_CODE_SUBTITLE";
	public const string KEY_LOCK_CODE_SET = "KEY_LOCK_CODE_SET";


	/// <summary>
	/// Two email-related keys, unrelated to the recovery-email block above.
	/// </summary>
	public const string KEY_EMAIL_SUBJECT = "KEY_EMAIL_SUBJECT" ;
	public const string KEY_DONT_REMOVE_TEXT_BELOW = "KEY_DONT_REMOVE_TEXT_BELOW" ;

	/// <summary>
	/// These two skill-point keys are separate from KEY_REALLOCATE_SKILL_POINTS and
	/// KEY_SKILL_POINTS below, even though the names overlap.
	/// </summary>
	public const string KEY_SAVE_SKILL_POINTS_ON_EXIT = "KEY_SAVE_SKILL_POINTS_ON_EXIT";
	public const string KEY_ARE_YOU_SURE_REALLOCATION = "KEY_ARE_YOU_SURE_REALLOCATION";

	/// <summary>
	/// The _COLON suffix appears only in the key strings, and the constants themselves carry no
	/// punctuation.
	/// </summary>
	public const string KEY_FIGHTS_WON_COLON = "KEY_FIGHTS_WON_COLON";
	public const string KEY_BOUNTIES_CLAIMED_COLON = "KEY_BOUNTIES_CLAIMED_COLON";
	public const string KEY_FIGHTS_LOST_COLON = "KEY_FIGHTS_LOST_COLON";
	public const string KEY_WAR_POINTS_COLON = "KEY_WAR_POINTS_COLON";

	/// <summary>
	/// Stat labels. KEY_ATTACK_BONUS and KEY_DEFENSE_BONUS differ from KEY_BONUS_DAMAGE and
	/// KEY_BONUS_DEFENSE above, and KEY_ARMY_SIZE_COLON differs from KEY_ARMY_SIZE.
	/// </summary>
	public const string KEY_STATS = "KEY_STATS";
	public const string KEY_SKILLS = "KEY_SKILLS";
	public const string KEY_ATTACK = "KEY_ATTACK";
	public const string KEY_DEFENSE = "KEY_DEFENSE";
	public const string KEY_BASE_DEFENSE = "KEY_BASE_DEFENSE";
	public const string KEY_HEALTH = "KEY_HEALTH";
	public const string KEY_ATTACK_BONUS = "KEY_ATTACK_BONUS";
	public const string KEY_DEFENSE_BONUS = "KEY_DEFENSE_BONUS";
	public const string KEY_TOTAL_ENERGY = "KEY_TOTAL_ENERGY";
	public const string KEY_TOTAL_STAMINA = "KEY_TOTAL_STAMINA";
	public const string KEY_TOTAL_HEALTH = "KEY_TOTAL_HEALTH";
	public const string KEY_REALLOCATE_SKILL_POINTS = "KEY_REALLOCATE_SKILL_POINTS";
	public const string KEY_ALLOCATE = "KEY_ALLOCATE";
	public const string KEY_SKILL_POINTS_AVAILABLE = "KEY_SKILL_POINTS_AVAILABLE";
	public const string KEY_COSTS = "KEY_COSTS";
	public const string KEY_SKILL_POINTS = "KEY_SKILL_POINTS";
	public const string KEY_MY_STATS = "KEY_MY_STATS";
	public const string KEY_HEROES = "KEY_HEROES";
	public const string KEY_DONE = "KEY_DONE";
	public const string KEY_VIEW_HEROES = "KEY_VIEW_HEROES";
	public const string KEY_CHAMPIONS = "KEY_CHAMPIONS";
	public const string KEY_HONOR_POINTS = "KEY_HONOR_POINTS";
	public const string KEY_REPUTATION = "KEY_REPUTATION";
	/// <summary>
	/// The value repeats the identifier exactly, spelling included.
	/// </summary>
	public const string KEY_REALLOCATION_SUCCESFULL = "KEY_REALLOCATION_SUCCESFULL";
	public const string KEY_NOT_ENOUGH_CRYSTALS = "KEY_NOT_ENOUGH_CRYSTALS";
	public const string KEY_GET_MORE_CRYSTALS_NOW = "KEY_GET_MORE_CRYSTALS_NOW";
	public const string KEY_ARMY_BONUS_PERCENT = "KEY_ARMY_BONUS_PERCENT";
	public const string KEY_DEATH_BY_BOUNTY_COLON = "KEY_DEATH_BY_BOUNTY_COLON";
	public const string KEY_SKILL_POINTS_SUCC_ALLOC = "KEY_SKILL_POINTS_SUCC_ALLOC";
	public const string KEY_DEFENSE_SCORE_COLON = "KEY_DEFENSE_SCORE_COLON";
	public const string KEY_ARMY_SIZE_COLON = "KEY_ARMY_SIZE_COLON";


	public const string KEY_REJECT = "KEY_REJECT";
	public const string KEY_ACCEPT = "KEY_ACCEPT";


	/// <summary>
	/// KEY_LEVEL_COLON is a separate entry from KEY_LEVEL, even though the two differ only by the
	/// _COLON suffix.
	/// </summary>
	public const string KEY_LEVEL_COLON = "KEY_LEVEL_COLON";
	public const string KEY_MASTER = "KEY_MASTER";




	/// <summary>
	/// Six loading-message keys. They are independent constants, and nothing here sets an order or
	/// a rotation among them.
	/// </summary>
	public const string KEY_LOADING_KINGDOM = "KEY_LOADING_KINGDOM";
	public const string KEY_AWAKENING_DENIZENS = "KEY_AWAKENING_DENIZENS";
	public const string KEY_RECRUITING_ARMY = "KEY_RECRUITING_ARMY";
	public const string KEY_SUMMONING_HEROES = "KEY_SUMMONING_HEROES";
	public const string KEY_THIS_WORLD_HAS_CHANGED = "KEY_THIS_WORLD_HAS_CHANGED";
	public const string KEY_OPENING_MARKETS = "KEY_OPENING_MARKETS";

	/// <summary>
	/// KEY_OPTIONAL_UPDATE_AVAILABLE and KEY_MENDATORY_UPDATE_AVAILABLE are two keys with different
	/// values. The second repeats its identifier character for character.
	/// </summary>
	public const string KEY_OPTIONAL_UPDATE_AVAILABLE = "KEY_OPTIONAL_UPDATE_AVAILABLE";
	public const string KEY_MENDATORY_UPDATE_AVAILABLE = "KEY_MENDATORY_UPDATE_AVAILABLE";
	public const string KEY_UPDATE = "KEY_UPDATE";

	public const string KEY_DOWNLOADING_NEW_CONTENTS = "KEY_DOWNLOADING_NEW_CONTENTS" ;

	public const string KEY_UNDER_MAINTENANCE = "KEY_UNDER_MAINTENANCE";


	/// <summary>
	/// The five long-form position keys differ from the short slot keys KEY_LGUARD, KEY_LHAND,
	/// KEY_RHAND and KEY_RGUARD above. KEY_LEADER has no short-form counterpart there.
	/// </summary>
	public const string KEY_LEFT_GUARDIAN = "KEY_LEFT_GUARDIAN";
	public const string KEY_LEFT_HAND = "KEY_LEFT_HAND";
	public const string KEY_LEADER = "KEY_LEADER";
	public const string KEY_RIGHT_HAND = "KEY_RIGHT_HAND";
	public const string KEY_RIGHT_GUARDIAN = "KEY_RIGHT_GUARDIAN";


	/// <summary>
	/// Five rarity keys. Their declaration order gives them no rank, since constants carry no
	/// ordering.
	/// </summary>
	public const string KEY_COMMON = "KEY_COMMON";
	public const string KEY_UNCOMMON = "KEY_UNCOMMON";
	public const string KEY_RARE = "KEY_RARE";
	public const string KEY_EPIC = "KEY_EPIC";
	public const string KEY_LEGENDARY = "KEY_LEGENDARY";

	public const string KEY_ALL = "KEY_ALL";

	/// <summary>
	/// Four keys for this set. Like the rarity keys, they are plain strings with no enum behind
	/// them here.
	/// </summary>
	public const string KEY_FIRE = "KEY_FIRE";
	public const string KEY_ICE = "KEY_ICE";
	public const string KEY_ARCANE = "KEY_ARCANE";
	public const string KEY_STRENGTH = "KEY_STRENGTH";


	/// <summary>
	/// Alliance listing keys. KEY_LEADER_NAME differs from KEY_LEADER and KEY_ALLIANCE_LEADER.
	/// </summary>
	public const string KEY_LEADER_NAME = "KEY_LEADER_NAME";
	public const string KEY_INFO = "KEY_INFO";
	public const string KEY_DEADLY_ALLIANCES = "KEY_DEADLY_ALLIANCES";
	public const string KEY_MEMBERS = "KEY_MEMBERS";
	public const string KEY_WARS_WON = "KEY_WARS_WON";
	public const string KEY_ALLIANCE_MEMBER = "KEY_ALLIANCE_MEMBER";
	public const string KEY_ALLIANCE_LEADER = "KEY_ALLIANCE_LEADER";
	public const string KEY_HALL_OF_LEGENDS = "KEY_HALL_OF_LEGENDS";
	public const string KEY_LEGENDS = "KEY_LEGENDS";
	public const string KEY_NO_ALLIANCES_FOUND = "KEY_NO_ALLIANCES_FOUND";
	public const string KEY_RANK = "KEY_RANK";
	/// <summary>
	/// Eight title keys. As strings, they carry no hierarchy, so comparing titles cannot rely on
	/// these values.
	/// </summary>
	public const string KEY_WARLORD = "KEY_WARLORD";
	public const string KEY_WARCHIEF = "KEY_WARCHIEF";
	public const string KEY_GUARDIAN = "KEY_GUARDIAN";
	public const string KEY_CENTURIAN = "KEY_CENTURIAN";
	public const string KEY_WARRIOR = "KEY_WARRIOR";
	public const string KEY_KNIGHT = "KEY_KNIGHT";
	public const string KEY_COMMANDER = "KEY_COMMANDER";
	public const string KEY_GENERAL = "KEY_GENERAL";

	/// <summary>
	/// KEY_NO_GUILD_FOUND and KEY_NO_ALLIANCES_FOUND are separate entries.
	/// </summary>
	public const string KEY_NO_GUILD_FOUND = "KEY_NO_GUILD_FOUND";
	public const string KEY_OPEN = "KEY_OPEN";
	public const string KEY_CLOSE = "KEY_CLOSE";
	public const string KEY_JOIN = "KEY_JOIN";
	public const string KEY_JOIN_BY_REQUEST = "KEY_JOIN_BY_REQUEST";
	public const string KEY_SEND_REQUEST = "KEY_SEND_REQUEST";
	public const string KEY_CONGRATS_JOIN_REQUEST_ACCEPTED = "KEY_CONGRATS_JOIN_REQUEST_ACCEPTED";
	public const string KEY_REQUEST_ACCEPTED = "KEY_REQUEST_ACCEPTED";
	public const string KEY_SORRY_JOIN_REQUEST_REJECTED = "KEY_SORRY_JOIN_REQUEST_REJECTED";
	public const string KEY_REQUEST_SENT = "KEY_REQUEST_SENT";
	public const string KEY_ALREADY_THIS_ALLIANCE_MEMBER = "KEY_ALREADY_THIS_ALLIANCE_MEMBER";
	public const string KEY_DUPLICATED_JOIN_REQUEST = "KEY_DUPLICATED_JOIN_REQUEST";
	/// <summary>
	/// A long form and a short form of the same message, kept as two separate keys.
	/// </summary>
	public const string KEY_SERVER_BUSY_LONG = "KEY_SERVER_BUSY_LONG";
	public const string KEY_SERVER_BUSY = "KEY_SERVER_BUSY";

	public const string KEY_ALLIANCE_DESCRIPTION = "KEY_ALLIANCE_DESCRIPTION";
	public const string KEY_ALREADY_AN_ALLIANCE_MEMBER = "KEY_ALREADY_AN_ALLIANCE_MEMBER";
	public const string KEY_JOIN_ALLIANCE_SUBJECT = "KEY_JOIN_ALLIANCE_SUBJECT";
	public const string KEY_REQUEST_REJECTED = "KEY_REQUEST_REJECTED";
	public const string KEY_ALREADY_VP = "KEY_ALREADY_VP";
	public const string KEY_VP_FULL = "KEY_VP_FULL";
	public const string KEY_KICK_DONE = "KEY_KICK_DONE";
	public const string KEY_NOT_AUTHORISED = "KEY_NOT_AUTHORISED";
	public const string KEY_ACTION_DISALLOWED_DURING_WAR = "KEY_ACTION_DISALLOWED_DURING_WAR";
	public const string KEY_YOUR_MESSAGE_SENT = "KEY_YOUR_MESSAGE_SENT";
	public const string KEY_LEAVE_SUCCESSFUL = "KEY_LEAVE_SUCCESSFUL";
	public const string KEY_LEAVE_ALLIANCE = "KEY_LEAVE_ALLIANCE";
	public const string KEY_SURE_WANT_TO_LEAVE = "KEY_SURE_WANT_TO_LEAVE";
	public const string KEY_DISBAND_SUCCESSFUL = "KEY_DISBAND_SUCCESSFUL";
	public const string KEY_SEARCH_NOT_FOUND = "KEY_SEARCH_NOT_FOUND";
	public const string KEY_ENTER_NEW_ALLIANCE_NAME = "KEY_ENTER_NEW_ALLIANCE_NAME";
	public const string KEY_ENTER_NEW_ALLIANCE_DESC = "KEY_ENTER_NEW_ALLIANCE_DESC";
	public const string KEY_ALLIANCE_DESC_CHANGED_SUCCESSFULLY = "KEY_ALLIANCE_DESC_CHANGED_SUCCESSFULLY";
	public const string KEY_ALLIANCE_NAME_CHANGED = "KEY_ALLIANCE_NAME_CHANGED";
	public const string KEY_SURE_CHANGE_ALLIANCE_NAME = "KEY_SURE_CHANGE_ALLIANCE_NAME";
	public const string KEY_ALLIANCE_DESCRIPTION_SHORT = "KEY_ALLIANCE_DESCRIPTION_SHORT";
	public const string KEY_ALLIANCE_NAME_SHORT = "KEY_ALLIANCE_NAME_SHORT";
	public const string KEY_SAVE = "KEY_SAVE";

	/// <summary>
	/// KEY_PROFANE_NAME, KEY_PROFANE_DESCRIPTION and KEY_PROFANITY_ALERT are three independent
	/// keys.
	/// </summary>
	public const string KEY_NAME_TAKEN = "KEY_NAME_TAKEN";
	public const string KEY_THIS_NAME_IS_TAKEN = "KEY_THIS_NAME_IS_TAKEN";
	public const string KEY_PROFANE_NAME = "KEY_PROFANE_NAME";
	public const string KEY_PROFANE_DESCRIPTION = "KEY_PROFANE_DESCRIPTION";
	public const string KEY_ALLIANCE_CREATED = "KEY_ALLIANCE_CREATED";
	public const string KEY_ALLIANCE_CREATED_SUCCESFULLY = "KEY_ALLIANCE_CREATED_SUCCESFULLY";
	public const string KEY_PROFANITY_ALERT = "KEY_PROFANITY_ALERT";
	/// <summary>
	/// The supply keys in this run overlap in wording with the gift-and-supply keys above, such as
	/// KEY_SUPPLY_SUCCESSFULLY_SENT here versus KEY_SENT_SUPPLY_SUCCESSFULLY. Each is its own
	/// string.
	/// </summary>
	public const string KEY_CANNOT_SEND_MORE_SUPPLIES = "KEY_CANNOT_SEND_MORE_SUPPLIES";
	public const string KEY_SENT_SUPPLY_SUCCESSFULLY = "KEY_SENT_SUPPLY_SUCCESSFULLY";
	public const string KEY_NO_MORE_SUPPLIES_LEFT = "KEY_NO_MORE_SUPPLIES_LEFT";
	public const string KEY_SUPPLY_LIMITS = "KEY_SUPPLY_LIMITS";
	public const string KEY_SUPPLY = "KEY_SUPPLY";
	public const string KEY_NUM_OF_SUPPLIES = "KEY_NUM_OF_SUPPLIES";
	public const string KEY_SUPPLY_QUALITY = "KEY_SUPPLY_QUALITY";
	public const string KEY_CANNOT_SEND_SUPPLIES_TO_NAME = "KEY_CANNOT_SEND_SUPPLIES_TO_NAME";
	public const string KEY_SENT_SUPPLY_SUCCESSFULLY_TO_NAME = "KEY_SENT_SUPPLY_SUCCESSFULLY_TO_NAME";
	public const string KEY_MEMBER_COUNT = "KEY_MEMBER_COUNT";

	public const string KEY_ALLIANCES = "KEY_ALLIANCES";
	public const string KEY_SEARCH_ALLIANCE = "KEY_SEARCH_ALLIANCE";

	public const string KEY_SEARCH = "KEY_SEARCH";
	public const string KEY_CREATE = "KEY_CREATE";
	public const string KEY_YOUR_TITLE = "KEY_YOUR_TITLE";
	public const string KEY_NEXT_TITLE = "KEY_NEXT_TITLE";

	public const string KEY_SUPPLY_LIMIT_NUMBER_ALLOWED = "KEY_SUPPLY_LIMIT_NUMBER_ALLOWED";
	public const string KEY_TITLE = "KEY_TITLE";

	/// <summary>
	/// Member-management actions, each an independent key.
	/// </summary>
	public const string KEY_MANAGE = "KEY_MANAGE";
	public const string KEY_MESSAGE_ALL = "KEY_MESSAGE_ALL";
	public const string KEY_NUMBER_OF_SUPPLIES = "KEY_NUMBER_OF_SUPPLIES";
	public const string KEY_PROMOTE = "KEY_PROMOTE";
	public const string KEY_DEMOTE = "KEY_DEMOTE";
	public const string KEY_KICK = "KEY_KICK";
	public const string KEY_LEAVE = "KEY_LEAVE";
	public const string KEY_DISBAND_ALLIANCE = "KEY_DISBAND_ALLIANCE";
	public const string KEY_MY_ALLIANCE = "KEY_MY_ALLIANCE";
	public const string KEY_THE_EMBASSY = "KEY_THE_EMBASSY";
	public const string KEY_SUPPLY_LIMIT = "KEY_SUPPLY_LIMIT";
	public const string KEY_STATUS = "KEY_STATUS";

	public const string KEY_JOIN_ALLIANCE = "KEY_JOIN_ALLIANCE";
	public const string KEY_CREATE_ALLIANCE = "KEY_CREATE_ALLIANCE";
	/// <summary>
	/// Three numbered phrase keys, written out as ONE, TWO and THREE rather than digits. Adding
	/// another phrase needs a new line.
	/// </summary>
	public const string KEY_CREATE_OR_JOIN_MENU_PHRASE_ONE = "KEY_CREATE_OR_JOIN_MENU_PHRASE_ONE";
	public const string KEY_CREATE_OR_JOIN_MENU_PHRASE_TWO = "KEY_CREATE_OR_JOIN_MENU_PHRASE_TWO";
	public const string KEY_CREATE_OR_JOIN_MENU_PHRASE_THREE = "KEY_CREATE_OR_JOIN_MENU_PHRASE_THREE";

	public const string KEY_LEVEL_TOO_LOW_TO_JOIN_ALLIANCE = "KEY_LEVEL_TOO_LOW_TO_JOIN_ALLIANCE";
	public const string KEY_LEVEL_TOO_LOW_TO_CREATE_ALLIANCE = "KEY_LEVEL_TOO_LOW_TO_CREATE_ALLIANCE";
	public const string KEY_APPOINT_AND_LEAVE = "KEY_APPOINT_AND_LEAVE";

	public const string KEY_ASSIGN_NEW_ALLIANCE_LEADER = "KEY_ASSIGN_NEW_ALLIANCE_LEADER";
	public const string KEY_NAME = "KEY_NAME";
	public const string KEY_ATTACK_SCORE = "KEY_ATTACK_SCORE";
	public const string KEY_MEMBER = "KEY_MEMBER";
	public const string KEY_DEFENSE_SCORE = "KEY_DEFENSE_SCORE";
	public const string KEY_REQUIREMENTS = "KEY_REQUIREMENTS";
	public const string KEY_ALLIANCE_CREATION = "KEY_ALLIANCE_CREATION";

	public const string KEY_APPOINTMENT = "KEY_APPOINTMENT";
	public const string KEY_ALLIANCE_TITLES_GUIDE = "KEY_ALLIANCE_TITLES_GUIDE";
	public const string KEY_HIGH = "KEY_HIGH";
	public const string KEY_GOOD = "KEY_GOOD";
	public const string KEY_NORMAL = "KEY_NORMAL";

	public const string KEY_ALLIANCE_HELP_TEXT = "KEY_ALLIANCE_HELP_TEXT";

	public const string KEY_REQUEST_TO_JOIN_ALLIANCE_REJECTED = "KEY_REQUEST_TO_JOIN_ALLIANCE_REJECTED";
	public const string KEY_KICKED = "KEY_KICKED";
	public const string KEY_DEMOTED = "KEY_DEMOTED";
	public const string KEY_PROMOTED = "KEY_PROMOTED";

	/// <summary>
	/// These names contain FMT_, but the values start with KEY_. A check for the FMT_ prefix
	/// therefore does not match them, and they are not part of the FMT_ group near the top.
	/// </summary>
	public const string KEY_FMT_NAME_HAS_BEEN_PROMOTED = "KEY_FMT_NAME_HAS_BEEN_PROMOTED";
	public const string KEY_FMT_NAME_HAS_BEEN_DEMOTED = "KEY_FMT_NAME_HAS_BEEN_DEMOTED";

	/// <summary>
	/// KEY_PROMOTED_AS_FMT_TITLE_OF_ALLIANCE also carries FMT inside a KEY_ value, so the same
	/// prefix rule applies as for the keys above.
	/// </summary>
	public const string KEY_PROMOTED_AS_FMT_TITLE_OF_ALLIANCE = "KEY_PROMOTED_AS_FMT_TITLE_OF_ALLIANCE";
	public const string KEY_PROMOTED_TO_WARCHIEF = "KEY_PROMOTED_TO_WARCHIEF";
	public const string KEY_DEMOTED_FROM_WARCHIEF = "KEY_DEMOTED_FROM_WARCHIEF";

	public const string KEY_PROMOTION_IN_ALLIANCE = "KEY_PROMOTION_IN_ALLIANCE";
	public const string KEY_DEMOTION_IN_ALLIANCE = "KEY_DEMOTION_IN_ALLIANCE";

	public const string KEY_DEMOTED_TO_REGULAR_MEMBER = "KEY_DEMOTED_TO_REGULAR_MEMBER";

	/// <summary>
	/// KEY_YOU_HAVE_BEEN_KICKED, KEY_KICKED and KEY_KICK_DONE are three different strings.
	/// </summary>
	public const string KEY_YOU_HAVE_BEEN_KICKED = "KEY_YOU_HAVE_BEEN_KICKED";
	public const string KEY_FMT_NAME_HAS_BEEN_KICKED = "KEY_FMT_NAME_HAS_BEEN_KICKED";

	public const string KEY_FMT_NAME_HAS_LEFT_ALLIANCE = "KEY_FMT_NAME_HAS_LEFT_ALLIANCE";

	public const string KEY_ALLIANCE_HAS_BEEN_DISBANDED = "KEY_ALLIANCE_HAS_BEEN_DISBANDED";
	public const string KEY_ALLIANCE_DISBANDED = "KEY_ALLIANCE_DISBANDED";

	/// <summary>
	/// Three leader-appointment keys, with KEY_APPOINTED_WARLORD_DESC declared further down.
	/// </summary>
	public const string KEY_APPOINTED_AS_NEW_ALLIANCE_LEADER = "KEY_APPOINTED_AS_NEW_ALLIANCE_LEADER";
	public const string KEY_ALLIANCE_LEADER_APPOINTMENT = "KEY_ALLIANCE_LEADER_APPOINTMENT";
	public const string KEY_FMT_NAME_IS_NEW_OWNER_ALLIANCE = "KEY_FMT_NAME_IS_NEW_OWNER_ALLIANCE";

	public const string KEY_CONGRATS_ACCEPTED_TO_ALLIANCE = "KEY_CONGRATS_ACCEPTED_TO_ALLIANCE";
	public const string KEY_WELCOME_TO_ALLIANCE = "KEY_WELCOME_TO_ALLIANCE";
	public const string KEY_FMT_NAME_HAS_JOINED_ALLIANCE = "KEY_FMT_NAME_HAS_JOINED_ALLIANCE";

	public const string KEY_YOU_NOT_MEMBER_ANY_ALLIANCE = "KEY_YOU_NOT_MEMBER_ANY_ALLIANCE";

	public const string KEY_ENTER_ALLIANCE_NAME = "KEY_ENTER_ALLIANCE_NAME";
	public const string KEY_ENTER_ALLIANCE_DESCRIPTION = "KEY_ENTER_ALLIANCE_DESCRIPTION";

	public const string KEY_ACTION = "KEY_ACTION";
	public const string KEY_PAGE = "KEY_PAGE";
	public const string KEY_MESSAGE = "KEY_MESSAGE";

	public const string KEY_GO_TO_ALLIANCE = "KEY_GO_TO_ALLIANCE";
	public const string KEY_REQUEST_TO_JOIN_ALLIANCE = "KEY_REQUEST_TO_JOIN_ALLIANCE";

	/// <summary>
	/// The _DESC keys here are separate from the title keys they sit next to, such as
	/// KEY_ALLIANCE_DISBANDED.
	/// </summary>
	public const string KEY_ALLIANCE_DISBANDED_DESC = "KEY_ALLIANCE_DISBANDED_DESC";
	public const string KEY_ACCEPTED_IN_ALLIANCE = "KEY_ACCEPTED_IN_ALLIANCE";
	public const string KEY_ACCEPTED_IN_ALLIANCE_DESC = "KEY_ACCEPTED_IN_ALLIANCE_DESC";
	public const string KEY_APPOINTED_WARLORD_DESC = "KEY_APPOINTED_WARLORD_DESC";




	/// <summary>
	/// Altar keys. KEY_EVOLUTION and KEY_EVOLVE, and KEY_ENHANCE and KEY_ENHANCEMENT_RESULT, are
	/// separate entries.
	/// </summary>
	public const string KEY_ALTAR_OF_HEROES = "KEY_ALTAR_OF_HEROES";
	public const string KEY_ASSIGN = "KEY_ASSIGN";
	public const string KEY_ENHANCE = "KEY_ENHANCE";
	public const string KEY_EVOLVE = "KEY_EVOLVE";
	public const string KEY_SUMMON = "KEY_SUMMON";
	public const string KEY_SELECT_IDENTICAL_HERO = "KEY_SELECT_IDENTICAL_HERO";
	public const string KEY_EVOLUTION_GUIDING_TEXT = "KEY_EVOLUTION_GUIDING_TEXT";
	public const string KEY_EVOLUTION_RESULT = "KEY_EVOLUTION_RESULT";
	public const string KEY_EVOLUTION_RESULT_GUIDING_TEXT = "KEY_EVOLUTION_RESULT_GUIDING_TEXT";
	public const string KEY_MASTERY = "KEY_MASTERY";
	public const string KEY_EVOLUTION_STAR = "KEY_EVOLUTION_STAR";
	public const string KEY_SELECT_HERO_TO_ENHANCE = "KEY_SELECT_HERO_TO_ENHANCE";
	public const string KEY_SELECT_ENHANCEMENT_FEEDERS = "KEY_SELECT_ENHANCEMENT_FEEDERS";
	public const string KEY_RESET = "KEY_RESET";
	public const string KEY_ENHANCEMENT_COST = "KEY_ENHANCEMENT_COST";
	public const string KEY_FEEDER_CARDS = "KEY_FEEDER_CARDS";
	public const string KEY_CARDS = "KEY_CARDS";
	public const string KEY_ENHANCEMENT_RESULT = "KEY_ENHANCEMENT_RESULT";
	public const string KEY_EVOLUTION = "KEY_EVOLUTION";
	public const string KEY_SKILL = "KEY_SKILL";
	public const string KEY_HERO_STORY = "KEY_HERO_STORY";
	public const string KEY_UNLOCK_AT_LEVEL = "KEY_UNLOCK_AT_LEVEL";
	public const string KEY_STATS_RETAINED = "KEY_STATS_RETAINED";
	public const string KEY_PREFERRED = "KEY_PREFERRED";
	public const string KEY_PURE = "KEY_PURE";
	public const string KEY_SUMMON_AGAIN = "KEY_SUMMON_AGAIN";
	public const string KEY_NO_HEROES_AVAILABLE = "KEY_NO_HEROES_AVAILABLE";
	public const string KEY_NO_IDENTICAL_HEROES_AVAILABLE = "KEY_NO_IDENTICAL_HEROES_AVAILABLE";




	/// <summary>
	/// KEY_ROTATE and KEY_STORE differ from KEY_ISO_ROTATE and KEY_ISO_STORE further down.
	/// </summary>
	public const string KEY_ROTATE = "KEY_ROTATE" ;
	public const string KEY_STORE = "KEY_STORE" ;

	public const string KEY_ALDSHORE = "KEY_ALDSHORE";
	public const string KEY_FAIRWOODS = "KEY_FAIRWOODS";
	public const string KEY_NEWCREST = "KEY_NEWCREST";
	public const string KEY_STONELAND = "KEY_STONELAND";
	public const string KEY_WINTERMOTH = "KEY_WINTERMOTH";
	public const string KEY_DOMINION = "KEY_DOMINION";
	/// <summary>
	/// KEY_UNLOCK_DOMINION, KEY_UNLOCK and KEY_UNLOCK_AT_LEVEL are three separate strings.
	/// </summary>
	public const string KEY_UNLOCK_DOMINION = "KEY_UNLOCK_DOMINION";
	public const string KEY_UNLOCK = "KEY_UNLOCK";
	/// <summary>
	/// KEY_REFILL_ENERGY_BY and KEY_REFILL_STAMINA_BY are separate from the _REFILL_INFO keys and
	/// from the refill notification keys.
	/// </summary>
	public const string KEY_REFILL_ENERGY_BY = "KEY_REFILL_ENERGY_BY" ;
	public const string KEY_REFILL_STAMINA_BY = "KEY_REFILL_STAMINA_BY" ;
	public const string KEY_REFILL = "KEY_REFILL" ;
	public const string KEY_BUY_AND_REFILL = "KEY_BUY_AND_REFILL" ;

	public const string KEY_WELCOME_BACK = "KEY_WELCOME_BACK" ;
	public const string KEY_CREATE_NEW_ACNT = "KEY_CREATE_NEW_ACNT" ;

	/// <summary>
	/// Two sets of connection and server error keys. These are the longer ones, and the set from
	/// KEY_SERVER_PROBLEM on is the shorter one. Each key in one set is a different string from its
	/// counterpart in the other.
	/// </summary>
	public const string KEY_DETECTED_AN_ERROR = "KEY_DETECTED_AN_ERROR" ;
	public const string KEY_CANNOT_CONNECT_SRVR = "KEY_CANNOT_CONNECT_SRVR" ;
	public const string KEY_CANNOT_LOAD_PROFILE = "KEY_CANNOT_LOAD_PROFILE" ;
	public const string KEY_AFTER_MAINTENANCE_BREAK = "KEY_AFTER_MAINTENANCE_BREAK" ;
	public const string KEY_CHECK_INTERNET = "KEY_CHECK_INTERNET" ;
	public const string KEY_RECVRD_ON_ANOTHER_DEVICE = "KEY_RECVRD_ON_ANOTHER_DEVICE" ;
	public const string KEY_CODE = "KEY_CODE" ;
	public const string KEY_QUIT = "KEY_QUIT" ;

	public const string KEY_SERVER_PROBLEM = "KEY_SERVER_PROBLEM" ;
	public const string KEY_MULTIPLE_LOGINS = "KEY_MULTIPLE_LOGINS" ;
	public const string KEY_PROFILE_PROBLEM = "KEY_PROFILE_PROBLEM" ;
	public const string KEY_MAINTENANCE_BREAK = "KEY_MAINTENANCE_BREAK" ;
	public const string KEY_INTERNET_UNAVAILABLE = "KEY_INTERNET_UNAVAILABLE" ;

	/// <summary>
	/// The _BAR keys come in three groups of three, plus KEY_STACKING_BAR on its own. Each is an
	/// independent constant.
	/// </summary>
	public const string KEY_PURCHASING_BAR = "KEY_PURCHASING_BAR";
	public const string KEY_STORING_BAR = "KEY_STORING_BAR";
	public const string KEY_SELLING_BAR = "KEY_SELLING_BAR";

	public const string KEY_PLANTING_BAR = "KEY_PLANTING_BAR" ;
	public const string KEY_HARVESTING_BAR = "KEY_HARVESTING_BAR" ;
	public const string KEY_REVIVING_BAR = "KEY_REVIVING_BAR" ;

	public const string KEY_CLEANING_BAR = "KEY_CLEANING_BAR" ;
	public const string KEY_COLLECTING_BAR = "KEY_COLLECTING_BAR" ;
	public const string KEY_RESTORING_BAR = "KEY_RESTORING_BAR";

	public const string KEY_STACKING_BAR = "KEY_STACKING_BAR";


	/// <summary>
	/// The KEY_ISO_ keys parallel some plain keys, such as KEY_ISO_CANCEL and KEY_CANCEL, but their
	/// values differ.
	/// </summary>
	public const string KEY_ISO_ROTATE = "KEY_ISO_ROTATE" ;
	public const string KEY_ISO_STORE = "KEY_ISO_STORE" ;
	public const string KEY_ISO_PLACE = "KEY_ISO_PLACE" ;
	public const string KEY_ISO_CANCEL = "KEY_ISO_CANCEL" ;
	public const string KEY_ISO_INFO = "KEY_ISO_INFO" ;
	public const string KEY_ISO_SELL = "KEY_ISO_SELL" ;
	public const string KEY_ISO_PLANT = "KEY_ISO_PLANT" ;

	public const string KEY_MAX_ARMY = "KEY_MAX_ARMY";
	public const string KEY_SELL_PRICE = "KEY_SELL_PRICE";

	/// <summary>
	/// The KEY_INFO_ keys share a prefix with KEY_INFO, but prefix matching is not how these
	/// constants relate. Each is its own full string.
	/// </summary>
	public const string KEY_INFO_VEHICLE = "KEY_INFO_VEHICLE" ;
	public const string KEY_INFO_ARMY_HOUSING = "KEY_INFO_ARMY_HOUSING" ;
	public const string KEY_INFO_ENERGY = "KEY_INFO_ENERGY" ;
	public const string KEY_INFO_STAMINA = "KEY_INFO_STAMINA" ;
	public const string KEY_INFO_GENERAL_DEFENSE = "KEY_INFO_GENERAL_DEFENSE" ;
	public const string KEY_INFO_DECOR = "KEY_INFO_DECOR" ;
	public const string KEY_INFO_FLOOR = "KEY_INFO_FLOOR" ;
	public const string KEY_INFO_CROPS = "KEY_INFO_CROPS" ;
	public const string KEY_TO_COLLECT = "KEY_TO_COLLECT" ;
	public const string KEY_INFO_INCOME = "KEY_INFO_INCOME" ;
	public const string KEY_HARVEST_THIS_CROP = "KEY_HARVEST_THIS_CROP" ;
	public const string KEY_HARVEST_ALL_CROPS = "KEY_HARVEST_ALL_CROPS" ;
	public const string KEY_UNLOCK_HUB_NOTIFICATION = "KEY_UNLOCK_HUB_NOTIFICATION" ;
	public const string KEY_REQUIRES_LEVEL = "KEY_REQUIRES_LEVEL" ;

	/// <summary>
	/// Quest reward keys. KEY_ITEMS_REQUIRED and KEY_REQUIRED_ITEMS are two strings with the words
	/// in opposite order.
	/// </summary>
	public const string KEY_DO_QUEST = "KEY_DO_QUEST" ;
	public const string KEY_ITEMS_REQUIRED = "KEY_ITEMS_REQUIRED" ;
	public const string KEY_ITEMS_PLACED_IN_INVENTORY = "KEY_ITEMS_PLACED_IN_INVENTORY" ;
	public const string KEY_GOLD_EARNED = "KEY_GOLD_EARNED" ;
	public const string KEY_EXP_GAINED = "KEY_EXP_GAINED" ;
	public const string KEY_REQUIRED_ITEMS = "KEY_REQUIRED_ITEMS" ;
	public const string KEY_REWARDS = "KEY_REWARDS" ;

	public const string KEY_GO_TO_ALTAR = "KEY_GO_TO_ALTAR" ;
	public const string KEY_BUY_SOLDIERS = "KEY_BUY_SOLDIERS" ;
	public const string KEY_CROP_MARKET = "KEY_CROP_MARKET" ;
	public const string KEY_CLEAN = "KEY_CLEAN" ;
	public const string KEY_BUY_POTIONS = "KEY_BUY_POTIONS" ;
	
	public const string KEY_REVIVE_GUIDE = "KEY_REVIVE_GUIDE";
	public const string KEY_REVIVE = "KEY_REVIVE";
	public const string KEY_OUT_OF_POTIONS = "KEY_OUT_OF_POTIONS";
	public const string KEY_OUT_OF_POTIONS_DETAIL = "KEY_OUT_OF_POTIONS_DETAIL";


	public const string KEY_INCOME = "KEY_INCOME";
	public const string KEY_PLANT_INSTRUCTIONS = "KEY_PLANT_INSTRUCTIONS";
	public const string KEY_SEEDS_IN_STOCK = "KEY_SEEDS_IN_STOCK";
	/// <summary>
	/// Six numbered story keys, written as independent constants. A seventh needs its own line
	/// here, and nothing derives them from a count.
	/// </summary>
	public const string KEY_INTRO_STORY_1 = "KEY_INTRO_STORY_1";
	public const string KEY_INTRO_STORY_2 = "KEY_INTRO_STORY_2";
	public const string KEY_INTRO_STORY_3 = "KEY_INTRO_STORY_3";
	public const string KEY_INTRO_STORY_4 = "KEY_INTRO_STORY_4";
	public const string KEY_INTRO_STORY_5 = "KEY_INTRO_STORY_5";
	public const string KEY_INTRO_STORY_6 = "KEY_INTRO_STORY_6";
	public const string KEY_ASSISTANT_INTRO = "KEY_ASSISTANT_INTRO";
	/// <summary>
	/// Fourteen tutorial keys. Their order here sets no step order, which is left to code that
	/// reads them.
	/// </summary>
	public const string KEY_TUTORIAL_WAR_IS_COMMING = "KEY_TUTORIAL_WAR_IS_COMMING";
	public const string KEY_TUTORIAL_PLANT_CROP = "KEY_TUTORIAL_PLANT_CROP";
	public const string KEY_TUTORIAL_CROP_PLANTED = "KEY_TUTORIAL_CROP_PLANTED";
	public const string KEY_TUTORIAL_COLLECT_COINS = "KEY_TUTORIAL_COLLECT_COINS";
	public const string KEY_TUTORIAL_SELECT_SOLDIER = "KEY_TUTORIAL_SELECT_SOLDIER";
	public const string KEY_TUTORIAL_SELECT_WEAPON = "KEY_TUTORIAL_SELECT_WEAPON";
	public const string KEY_TUTORIAL_SELECT_QUEST = "KEY_TUTORIAL_SELECT_QUEST";
	public const string KEY_TUTORIAL_GO_TO_ALTAR = "KEY_TUTORIAL_GO_TO_ALTAR";
	public const string KEY_TUTORIAL_ASSIGN_HERO = "KEY_TUTORIAL_ASSIGN_HERO";
	public const string KEY_TUTORIAL_CLOSE_ALTAR = "KEY_TUTORIAL_CLOSE_ALTAR";
	public const string KEY_TUTORIAL_ATTACK = "KEY_TUTORIAL_ATTACK";
	public const string KEY_TUTORIAL_SCOUT = "KEY_TUTORIAL_SCOUT";
	public const string KEY_TUTORIAL_BATTLE = "KEY_TUTORIAL_BATTLE";
	public const string KEY_TUTORIAL_BATTLE_COMPLETE = "KEY_TUTORIAL_BATTLE_COMPLETE";


	public const string KEY_FARM = "KEY_FARM" ;
	public const string KEY_HIRE = "KEY_HIRE" ;
	public const string KEY_EQUIP = "KEY_EQUIP" ;

	public const string KEY_ALREADY_HAVE_ACCOUNT = "KEY_ALREADY_HAVE_ACCOUNT" ;
	public const string KEY_WHATS_YOUR_NAME = "KEY_WHATS_YOUR_NAME" ;

	/// <summary>
	/// Daily bonus keys. KEY_TODAY differs from KEY_BONUS_TODAY.
	/// </summary>
	public const string KEY_DAILY_BONUS = "KEY_DAILY_BONUS" ;
	public const string KEY_COMEBACK_EVERYDAY = "KEY_COMEBACK_EVERYDAY" ;
	public const string KEY_BONUS_TODAY = "KEY_BONUS_TODAY" ;
	public const string KEY_TODAY = "KEY_TODAY" ;

	public const string KEY_MEMORY_FULL = "KEY_MEMORY_FULL" ;
	public const string KEY_UNITY_CRASH = "KEY_UNITY_CRASH" ;

	/// <summary>
	/// The notification keys come in body and _TITLE pairs. Both members of a pair must be present
	/// wherever the pair is used, since neither is derived from the other.
	/// </summary>
	public const string KEY_REALSTATE_NOTIFICATION = "KEY_REALSTATE_NOTIFICATION" ;
	public const string KEY_REALSTATE_NOTIFICATION_TITLE = "KEY_REALSTATE_NOTIFICATION_TITLE" ;

	public const string KEY_ENERGYREFIL_NOTIFICATION = "KEY_ENERGYREFIL_NOTIFICATION" ;
	public const string KEY_ENERGYREFIL_NOTIFICATION_TITLE = "KEY_ENERGYREFIL_NOTIFICATION_TITLE" ;

	public const string KEY_STAMINAREFIL_NOTIFICATION = "KEY_STAMINAREFIL_NOTIFICATION" ;
	public const string KEY_STAMINAREFIL_NOTIFICATION_TITLE = "KEY_STAMINAREFIL_NOTIFICATION_TITLE" ;

	/// <summary>
	/// Three inactivity notifications, written as FIRST, SECOND and THIRD, each with its own title
	/// key, making six constants.
	/// </summary>
	public const string KEY_FIRST_INACTIVITY_NOTIFICATION = "KEY_FIRST_INACTIVITY_NOTIFICATION" ;
	public const string KEY_SECOND_INACTIVITY_NOTIFICATION = "KEY_SECOND_INACTIVITY_NOTIFICATION" ;
	public const string KEY_THIRD_INACTIVITY_NOTIFICATION = "KEY_THIRD_INACTIVITY_NOTIFICATION" ;
	public const string KEY_FIRST_INACTIVITY_NOTIFICATION_TITLE = "KEY_FIRST_INACTIVITY_NOTIFICATION_TITLE" ;
	public const string KEY_SECOND_INACTIVITY_NOTIFICATION_TITLE = "KEY_SECOND_INACTIVITY_NOTIFICATION_TITLE" ;
	public const string KEY_THIRD_INACTIVITY_NOTIFICATION_TITLE = "KEY_THIRD_INACTIVITY_NOTIFICATION_TITLE" ;

	/// <summary>
	/// The crop notification keys use the same body and _TITLE pairing, but the title key is
	/// declared before its body here.
	/// </summary>
	public const string KEY_WILTED_CROP_NOTIFICATION_TITLE = "KEY_WILTED_CROP_NOTIFICATION_TITLE" ;
	public const string KEY_WILTED_CROP_NOTIFICATION = "KEY_WILTED_CROP_NOTIFICATION" ;
	public const string KEY_HARVEST_CROP_NOTIFICATION_TITLE = "KEY_HARVEST_CROP_NOTIFICATION_TITLE" ;
	public const string KEY_HARVEST_CROP_NOTIFICATION = "KEY_HARVEST_CROP_NOTIFICATION" ;

	public const string KEY_LOST_COINS = "KEY_LOST_COINS" ;

	/// <summary>
	/// A group of strength-requirement keys. KEY_NEED_MORE_ATTACK_DEFENSE is a separate key, not
	/// built from the attack and defense keys.
	/// </summary>
	public const string KEY_NOT_STRONG_ENOUGH = "KEY_NOT_STRONG_ENOUGH" ;
    public const string KEY_REQUIRED = "KEY_REQUIRED" ;
    public const string KEY_NEED_MORE_ATTACK = "KEY_NEED_MORE_ATTACK" ;
    public const string KEY_NEED_MORE_DEFENSE = "KEY_NEED_MORE_DEFENSE" ;
    public const string KEY_NEED_MORE_ATTACK_DEFENSE = "KEY_NEED_MORE_ATTACK_DEFENSE" ;
    /// <summary>
    /// KEY_GO_TO_MARKET is the last constant in the class. It differs from KEY_MARKET and
    /// KEY_VIP_MARKET.
    /// </summary>
    public const string KEY_GO_TO_MARKET = "KEY_GO_TO_MARKET" ;
}
