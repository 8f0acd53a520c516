/// <summary>
/// Holds the key strings under which cPlayerPrefs stores each value in PlayerPrefs, each equal to
/// its constant's name. Changing a key's text makes the game read a new entry, so values saved
/// under the old text are no longer read and the getters return their defaults.
/// </summary>
public class kPlayerPrefs
{
    public const string DEFAULT_STRING_VALUE = "";
    /// <summary>
    /// 1 matches how SetBool stores true, and the 0 below matches the default parameter of GetInt.
    /// </summary>
    public const int DEFAULT_BOOL_VALUE = 1;
    public const int DEFAULT_INT_VALUE = 0;

    public const string DEVICE_ID = "DEVICE_ID";

    public const string UNIQUE_ID  = "UNIQUE_ID";

    public const string CATALOG_VERSION = "CATALOG_VERSION";

    public const string MY_APP_VERSION = "MY_APP_VERSION";

    public const string SETUP_COMPLETE = "SETUP_COMPLETE";

    public const string GAME_SOUND_FX = "GAME_SOUND_FX";

    public const string GAME_NOTIFICATIONS = "GAME_NOTIFICATIONS";

    public const string GAME_MUSIC = "GAME_MUSIC";

    public const string GAME_WORLD_CHAT = "GAME_WORLD_CHAT";
    public const string GAME_CHAT_PASSCODE_SET = "GAME_CHAT_PASSCODE_SET";
    public const string GAME_FIRST_TIME_ENABLE_CHAT = "GAME_FIRST_TIME_ENABLE_CHAT";
    public const string GAME_CHAT_PASSCODE = "GAME_CHAT_PASSCODE";

    public const string LANGUAGE = "LANGUAGE";

    public const string GAME_IGNORED_PLAYERS = "GAME_IGNORED_PLAYERS";

    public const string IS_EXISTING_PLAYER = "IS_EXISTING_PLAYER";

    public const string INBOX_MESSAGES = "INBOX_MESSAGES";

    public const string NEWS = "NEWS";
    public const string LATEST_PM_TIMESTAMP = "LATEST_PM_TIMESTAMP";
    public const string LATEST_NEWS_TIMESTAMP = "LATEST_NEWS_TIMESTAMP";
    public const string NEW_MAIL_COUNT = "NEW_MAIL_COUNT";
    public const string UNREAD_NEWS_COUNT = "UNREAD_NEWS_COUNT";
    public const string READ_SYSTEM_NEWS_COUNT = "READ_SYSTEM_NEWS_COUNT";
    public const string BATCH_EDIT_OBJECTS = "BATCH_EDIT_OBJECTS";

    public const string REQUEST_TO_DNS = "REQUEST_TO_DNS";

    public const string IS_CATALOG_UPDATED = "IS_CATALOG_UPDATED";

    public const string TUTORIAL_STEP = "TUTORIAL_STEP";

    public const string IS_TUTORIAL_COMPLETED = "IS_TUTORIAL_COMPLETED";

    /// <summary>
    /// The ID, receipt and transaction keys are read together by PendingPurchase, where an empty ID
    /// means no pending purchase.
    /// </summary>
    public const string PENDING_PURCHASE_ID = "PENDING_PURCHASE_ID";

    public const string PENDING_PURCHASE_RECEIPT = "PENDING_PURCHASE_RECEIPT";

    public const string PENDING_PURCHASE_TRANSACTIONID = "PENDING_PURCHASE_TRANSACTIONID";

    /// <summary>
    /// CanRetryPendingPurchase allows a retry only while this count is 0.
    /// </summary>
    public const string PENDING_PURCHASE_RETRY_COUNT = "PENDING_PURCHASE_RETRY_COUNT";

    public const string PURCHASING_PRODUCT_INFO = "PURCHASING_PRODUCT_INFO";

    public const string PURCHASING_PRODUCT_ID = "PURCHASING_PRODUCT_ID";

    public const string CURRENT_CONTINENT = "CURRENT_CONTINENT";

    public const string CURRENT_ZONE = "CURRENT_ZONE";

    public const string CURRENT_HUB = "CURRENT_HUB";

    public const string IS_HUB_MAP_OPENED_PREVIOUSLY = "IS_HUB_MAP_OPENED_PREVIOUSLY";

    /// <summary>
    /// Its value is comma-joined text rather than JSON, changed item by item by
    /// ModifyCharacterPositioningArray.
    /// </summary>
    public const string CHARACTER_POSITION_HUB_ARRAY = "CHARACTER_POSITION_HUB_ARRAY";

    public const string OPTIONAL_UPDATE_SHOWNEPOCH_TIME = "OPTIONAL_UPDATE_SHOWNEPOCH_TIME";
    /// <summary>
    /// Holds fastJSON text that is flushed to disk on every set through ActiveGoalsDictionary.
    /// </summary>
    public const string ACTIVE_GOALS_DICTIONARY = "ACTIVE_GOALS_DICTIONARY";
}
