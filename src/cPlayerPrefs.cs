/*
 * Stores player settings, counters, purchase state and cached data in Unity PlayerPrefs, with one
 * key per value taken from kPlayerPrefs. Each property reads storage on every get and writes on
 * every set, so the private fields only mirror the last value read and nothing is cached between
 * calls. Booleans are kept as 1 or 0 ints, longs as decimal strings, dictionaries as fastJSON text
 * and string arrays as comma-joined text. Load copies the stored settings into a fresh game data
 * object and applies the sound settings to the audio mixer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using fastJSON;

public class cPlayerPrefs : Singleton<cPlayerPrefs> 
{
    /// <summary>
    /// Property getters overwrite these backing fields from storage, but most setters write storage
    /// without touching them, so reading a field instead of its property can give an out-of-date
    /// value.
    /// </summary>
    private int catalogVersion;
    private string chatPasscode;
    private string uniqueID;
    private string deviceID;
    private bool isSfxEnable;
    private bool isPushNotificationEnable;
    private bool isMusicEnable;
    private bool isWorldChatEnable;
    private bool isChatPasscodeSet;
    private bool isFirstTimeEnablingWorldChat;
    private bool isSetupComplete;
    private int language;
    private bool isExistingPlayer;
    private string[] characterPositioningInHubsList;
    private string latestMessageTimestamp;
    private string latestNewsTimestamp;
    private int newMailCount;
    private int unreadNewsCount;
    private int readSystemNewsCount;
    private bool requestToDNS;
    private bool isCatalogUpdated;
    private int tutorialStep;
    private bool isTutorialCompleted;
    private int currentContinent;
    private int currentZone;
    private int currentHub;
    private bool isHubMapOpenedPreviously;
    private string optionalUpdateShownEpocTime;

    /// <summary>
    /// The dictionary fields start empty and are replaced by a freshly parsed dictionary on each
    /// get of their property, so edits to a returned dictionary are not stored until it is passed
    /// back through the setter.
    /// </summary>
    private Dictionary<string, object> inboxMessages = new Dictionary<string, object>();
    private Dictionary<string, object> news = new Dictionary<string, object>();
    private Dictionary<string, object> ignoredPlayers = new Dictionary<string, object>();
    private Dictionary<string, object> batchEditObjects = new Dictionary<string, object>();

    public Dictionary<string, object> ActiveGoalsDictionary
    {
        get
        {
            return GetDictionary(kPlayerPrefs.ACTIVE_GOALS_DICTIONARY);
        }
        set
        {
            // Unlike the other setters, this one calls SavePrefs, flushing all pending PlayerPrefs
            // writes to disk right after the dictionary is serialized.
            SetDictionary(value, kPlayerPrefs.ACTIVE_GOALS_DICTIONARY);
            SavePrefs();
        }
    }

    public string OptionalUpdateShownEpochTime
    {
        get
        {
            // When nothing is stored, this returns the text of the Unix epoch start rather than an
            // empty string.
            return GetString(kPlayerPrefs.OPTIONAL_UPDATE_SHOWNEPOCH_TIME, "01/01/1970 00:00:00");
        }

        set
        {
            SetString(value, kPlayerPrefs.OPTIONAL_UPDATE_SHOWNEPOCH_TIME);
        }
    }

    public int PurchasingOfferID
    {
        get
        {
            int isContinue = GetInt(kPlayerPrefs.PURCHASING_PRODUCT_ID, 0);
            return isContinue;
        }

        set
        {
            SetInt(value, kPlayerPrefs.PURCHASING_PRODUCT_ID);
        }
    }
    
    public string PurchasingProductInfo
    {
        get
        {
            string isContinue = GetString(kPlayerPrefs.PURCHASING_PRODUCT_INFO, string.Empty);
            return isContinue;
        }

        set
        {
            SetString(value, kPlayerPrefs.PURCHASING_PRODUCT_INFO);
        }
    }

    public mPlayerPrefPendingItem PendingPurchase 
    {
        get 
        {
            mPlayerPrefPendingItem pendingItem = new mPlayerPrefPendingItem();
            // The three parts are read separately and only the product ID decides whether a
            // pending purchase exists, so a stored receipt or transaction ID without a product ID
            // still yields null.
            pendingItem.productID = GetString(kPlayerPrefs.PENDING_PURCHASE_ID, string.Empty);
            pendingItem.receipt = GetString(kPlayerPrefs.PENDING_PURCHASE_RECEIPT, string.Empty);
            pendingItem.transactionID = GetString(kPlayerPrefs.PENDING_PURCHASE_TRANSACTIONID, string.Empty);
            if( pendingItem.productID.Equals(string.Empty))
            {
                return null;
            }
            return pendingItem;
        }
        set
        {
            // value must not be null, since each of its three fields is read; storing an item with
            // an empty productID makes the getter return null afterwards.
            mPlayerPrefPendingItem pendingItem = value;
            this.SetString(pendingItem.productID, kPlayerPrefs.PENDING_PURCHASE_ID);
            this.SetString(pendingItem.receipt, kPlayerPrefs.PENDING_PURCHASE_RECEIPT);
            this.SetString(pendingItem.transactionID, kPlayerPrefs.PENDING_PURCHASE_TRANSACTIONID);
        }
    }

    public bool CanRetryPendingPurchase()
    {
        // Only one retry is allowed: with no stored count the default 0 gives true, after
        // IcrementPurchaseRetryCountByOne the count is 1 and this returns false until
        // ResetPurchaseRetryCount stores 0 again.
        int retryCount = GetInt(kPlayerPrefs.PENDING_PURCHASE_RETRY_COUNT, 0);
        return retryCount >= 1 ? false : true;
    }

    public void IcrementPurchaseRetryCountByOne()
    {
        int retryCount = GetInt(kPlayerPrefs.PENDING_PURCHASE_RETRY_COUNT, 0);
        // A missing key counts as 0, so the first call stores 1.
        SetInt(retryCount + 1, kPlayerPrefs.PENDING_PURCHASE_RETRY_COUNT);
    }

    public void ResetPurchaseRetryCount()
    {
        SetInt(0, kPlayerPrefs.PENDING_PURCHASE_RETRY_COUNT);
    }

    public void Load()
    {
        // Replaces the whole game data object on each call; every property read below goes to
        // PlayerPrefs and falls back to its default when the key is missing.
        Singleton<cData>.Instance.GameData = new mGameData();
        Singleton<cData>.Instance.GameData.DeviceId = DeviceID;
        Singleton<cData>.Instance.GameData.UniqueId = UniqueID;
        Singleton<cData>.Instance.GameData.CatalogVersion = CatalogVersion;
        Singleton<cData>.Instance.GameData.IsSfxEnable = IsSfxEnable;
        // The mixer is muted whenever sound effects are off, so effects follow the stored flag
        // from the start.
        DarkTonic.MasterAudio.MasterAudio.MixerMuted = !Singleton<cData>.Instance.GameData.IsSfxEnable;
        Singleton<cData>.Instance.GameData.IsPushNotificationEnable = IsPushNotificationEnable;
        Singleton<cData>.Instance.GameData.IsMusicEnable = IsMusicEnable;
        // The playlist is first dropped to zero instantly and the master volume set to full, so
        // the next fade starts from silence: with music on it rises to 1 over 3 seconds, with
        // music off it stays at 0 with no fade time.
        DarkTonic.MasterAudio.MasterAudio.FadePlaylistToVolume("PlaylistController", 0f,0f);
        DarkTonic.MasterAudio.MasterAudio.PlaylistMasterVolume = 1f;
        DarkTonic.MasterAudio.MasterAudio.FadePlaylistToVolume("PlaylistController", Singleton<cData>.Instance.GameData.IsMusicEnable ? 1f : 0f, Singleton<cData>.Instance.GameData.IsMusicEnable ? 3f : 0f);
        Singleton<cData>.Instance.GameData.IsWorldChatEnable = IsWorldChatEnable;
        Singleton<cData>.Instance.GameData.IsChatPasscodeSet = IsChatPasscodeSet;
        Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat = IsFirstTimeEnablingWorldChat;
        Singleton<cData>.Instance.GameData.ChatPasscode = ChatPasscode;
        // Both dictionaries are parsed from their JSON keys and arrive as new empty dictionaries
        // when nothing is stored.
        Singleton<cData>.Instance.GameData.IgnoredPlayers = IgnoredPlayers;
        Singleton<cData>.Instance.GameData.IsoEditedObjects = BatchEditObjects;
    }

    public int NewMailCount
    {
        get {
            // These three counters also keep their field in step on set, but the getter still
            // reloads from storage, and a missing key reads as 0.
            newMailCount = GetInt(kPlayerPrefs.NEW_MAIL_COUNT, 0);
            return newMailCount;
        }
        set {
            newMailCount = value;
            SetInt(value, kPlayerPrefs.NEW_MAIL_COUNT);
        }
    }

    public int UnreadNewsCount
    {
        get {
            unreadNewsCount = GetInt(kPlayerPrefs.UNREAD_NEWS_COUNT, 0);
            return unreadNewsCount;
        }
        set {
            unreadNewsCount = value;
            SetInt(value, kPlayerPrefs.UNREAD_NEWS_COUNT);
        }
    }

    public int ReadSystemNewsCount
    {
        get {
            readSystemNewsCount = GetInt(kPlayerPrefs.READ_SYSTEM_NEWS_COUNT, 0);
            return readSystemNewsCount;
        }
        set {
            readSystemNewsCount = value;
            SetInt(value, kPlayerPrefs.READ_SYSTEM_NEWS_COUNT);
        }
    }

    public string[] CharacterPositioningInHubsList
    {
        get
        {
            // Returns null, not an empty array, when nothing or an empty string is stored; the
            // setter needs a non-null array whose items contain no commas, or the split on read
            // yields extra items.
            return GetArray(kPlayerPrefs.CHARACTER_POSITION_HUB_ARRAY);
        }
        set
        {
            SetArray(value, kPlayerPrefs.CHARACTER_POSITION_HUB_ARRAY);
        }
    }

    public Dictionary<string, object> IgnoredPlayers
    {
        get {
            ignoredPlayers = GetDictionary(kPlayerPrefs.GAME_IGNORED_PLAYERS);
            return ignoredPlayers;
        }
        set {
            SetDictionary(value, kPlayerPrefs.GAME_IGNORED_PLAYERS);
        }
    }

    public Dictionary<string, object> BatchEditObjects
    {
        get
        {
            batchEditObjects = GetDictionary(kPlayerPrefs.BATCH_EDIT_OBJECTS);
            return batchEditObjects;
        }
        set
        {
            SetDictionary(value, kPlayerPrefs.BATCH_EDIT_OBJECTS);
        }
    }

    public int CatalogVersion
    {
        get {
            // 332 is returned while no catalog version has been stored, so a fresh or cleared
            // store reports that version.
            catalogVersion = GetInt(kPlayerPrefs.CATALOG_VERSION, 332);
            return catalogVersion;
        }
        set {
            SetInt(value, kPlayerPrefs.CATALOG_VERSION);
        }
    }

    public string ChatPasscode
    {
        get {
            chatPasscode = GetString(kPlayerPrefs.GAME_CHAT_PASSCODE, string.Empty);
            return chatPasscode;
        }
        set {
            SetString(value, kPlayerPrefs.GAME_CHAT_PASSCODE);
        }
    }

    public string UniqueID
    {
        get {
            uniqueID = GetString(kPlayerPrefs.UNIQUE_ID, string.Empty);
            return uniqueID;
        }
        set {
            SetString(value, kPlayerPrefs.UNIQUE_ID);
        }
    }

    public string DeviceID
    {
        get {
            deviceID = GetString(kPlayerPrefs.DEVICE_ID, string.Empty);
            return deviceID;
        }
        set {
            SetString(value, kPlayerPrefs.DEVICE_ID);
        }
    }

    public int Language
    {
        get {
            // Falls back to cLocale.defaultLang when no language has been stored.
            language = GetInt(kPlayerPrefs.LANGUAGE, cLocale.defaultLang);
            return language;
        }

        set {
            SetInt(value, kPlayerPrefs.LANGUAGE);
        }
    }

    public bool IsSfxEnable
    {
        get {
            // This flag and the next three default to on, so a missing key means enabled; the
            // passcode-set, existing-player and most later flags default to off.
            isSfxEnable = GetBool(kPlayerPrefs.GAME_SOUND_FX, true);
            return isSfxEnable;
        }
        set {
            SetBool(value, kPlayerPrefs.GAME_SOUND_FX);
        }
    }

    public bool IsPushNotificationEnable
    {
        get {
            isPushNotificationEnable = GetBool(kPlayerPrefs.GAME_NOTIFICATIONS, true);
            return isPushNotificationEnable;
        }
        set {
            SetBool(value, kPlayerPrefs.GAME_NOTIFICATIONS);
        }
    }

    public bool IsMusicEnable
    {
        get {
            isMusicEnable = GetBool(kPlayerPrefs.GAME_MUSIC, true);
            return isMusicEnable;
        }
        set {
            SetBool(value, kPlayerPrefs.GAME_MUSIC);
        }
    }

    public bool IsWorldChatEnable
    {
        get {
            isWorldChatEnable = GetBool(kPlayerPrefs.GAME_WORLD_CHAT, true);
            return isWorldChatEnable;
        }
        set {
            SetBool(value, kPlayerPrefs.GAME_WORLD_CHAT);
        }
    }

    public bool IsChatPasscodeSet
    {
        get {
            isChatPasscodeSet = GetBool(kPlayerPrefs.GAME_CHAT_PASSCODE_SET, false);
            return isChatPasscodeSet;
        }
        set {
            SetBool(value, kPlayerPrefs.GAME_CHAT_PASSCODE_SET);
        }
    }

    public bool IsExistingPlayer
    {
        get {
            isExistingPlayer = GetBool(kPlayerPrefs.IS_EXISTING_PLAYER, false);
            return isExistingPlayer;
        }
        set {
            SetBool(value, kPlayerPrefs.IS_EXISTING_PLAYER);
        }
    }

    public string LatestMessageTimestamp
    {
        get {
            latestMessageTimestamp = GetString(kPlayerPrefs.LATEST_PM_TIMESTAMP, string.Empty);
            return latestMessageTimestamp;
        }
        set {
            SetString(value, kPlayerPrefs.LATEST_PM_TIMESTAMP);
        }
    }

    public string LatestNewsTimestamp
    {
        get {
            // The default here is the text "0", unlike the empty-string default of
            // LatestMessageTimestamp.
            latestNewsTimestamp = GetString(kPlayerPrefs.LATEST_NEWS_TIMESTAMP, "0");
            return latestNewsTimestamp;
        }
        set {
            SetString(value, kPlayerPrefs.LATEST_NEWS_TIMESTAMP);
        }
    }

    public bool IsSetupComplete
    {
        get {
            isSetupComplete = GetBool(kPlayerPrefs.SETUP_COMPLETE, false);
            return isSetupComplete;
        }

        set {
            SetBool(value, kPlayerPrefs.SETUP_COMPLETE);
        }
    }

    public bool RequestToDNS
    {
        get {
            requestToDNS = GetBool(kPlayerPrefs.REQUEST_TO_DNS, false);
            return requestToDNS;
        }

        set {
            SetBool(value, kPlayerPrefs.REQUEST_TO_DNS);
        }
    }

    public bool IsCatalogUpdated
    {
        get {
            isCatalogUpdated = GetBool(kPlayerPrefs.IS_CATALOG_UPDATED, false);
            return isCatalogUpdated;
        }

        set {
            SetBool(value, kPlayerPrefs.IS_CATALOG_UPDATED);
        }
    }

    public int TutorialStep
    {
        get {
            // Tutorial steps start at 1, not 0, when nothing is stored.
            tutorialStep = GetInt(kPlayerPrefs.TUTORIAL_STEP, 1);
            return tutorialStep;
        }

        set {
            SetInt(value, kPlayerPrefs.TUTORIAL_STEP);
        }
    }

    public bool IsTutorialCompleted
    {
        get {
            isTutorialCompleted = GetBool(kPlayerPrefs.IS_TUTORIAL_COMPLETED, false);
            return isTutorialCompleted;
        }

        set {
            SetBool(value, kPlayerPrefs.IS_TUTORIAL_COMPLETED);
        }
    }

    public bool IsFirstTimeEnablingWorldChat
    {
        get {
            // Defaults to true, so a player with no stored value counts as enabling world chat for
            // the first time.
            isFirstTimeEnablingWorldChat = GetBool(kPlayerPrefs.GAME_FIRST_TIME_ENABLE_CHAT, true);
            return isFirstTimeEnablingWorldChat;
        }

        set {
            SetBool(value, kPlayerPrefs.GAME_FIRST_TIME_ENABLE_CHAT);
        }
    }

    public Dictionary<string, object> InboxMessages
    {
        get {
            inboxMessages = GetDictionary(kPlayerPrefs.INBOX_MESSAGES);
            return inboxMessages;
        }
        set {
            SetDictionary(value, kPlayerPrefs.INBOX_MESSAGES);
        }
    }

    public Dictionary<string, object> News
    {
        get {
            news = GetDictionary(kPlayerPrefs.NEWS);
            return news;
        }
        set {
            SetDictionary(value, kPlayerPrefs.NEWS);
        }
    }

    public int CurrentContinent
    {
        get {
            // Continent, zone and hub each default to 0 when unset.
            currentContinent = GetInt(kPlayerPrefs.CURRENT_CONTINENT, 0);
            return currentContinent;
        }
        set {
            SetInt(value, kPlayerPrefs.CURRENT_CONTINENT);
        }
    }

    public int CurrentZone
    {
        get {
            currentZone = GetInt(kPlayerPrefs.CURRENT_ZONE, 0);
            return currentZone;
        }
        set {
            SetInt(value, kPlayerPrefs.CURRENT_ZONE);
        }
    }

    public int CurrentHub
    {
        get {
            currentHub = GetInt(kPlayerPrefs.CURRENT_HUB, 0);
            return currentHub;
        }
        set {
            SetInt(value, kPlayerPrefs.CURRENT_HUB);
        }
    }

    public bool IsHubMapOpenedPreviously
    {
        get {
            isHubMapOpenedPreviously = GetBool(kPlayerPrefs.IS_HUB_MAP_OPENED_PREVIOUSLY, false);
            return isHubMapOpenedPreviously;
        }
        set {
            SetBool(value, kPlayerPrefs.IS_HUB_MAP_OPENED_PREVIOUSLY);
        }
    }

    public void SetString(string value, string key)
    {
        PlayerPrefs.SetString(key, value);
    }

    public void SetLong(long value, string key)
    {
        // PlayerPrefs has no 64-bit integer slot, so longs are stored as decimal strings and
        // GetLong parses them back.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public void SetInt(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetBool(bool value, string key)
    {
        // true is stored as 1 and false as 0; GetBool treats any nonzero value as true.
        PlayerPrefs.SetInt(key, value == true ? 1 : 0);
    }

    public void SetDictionary(Dictionary<string, object> dict, string key)
    {
        string jsonDictionary = JSON.ToJSON(dict);
        // The serialized text replaces any earlier value under the key; GetDictionary parses it
        // back.
        PlayerPrefs.SetString(key, jsonDictionary);
    }

    public void SetArray(string [] stringArray, string key)
    {
        // Joins the items with commas and no trailing comma, so ["a","b","c"] becomes "a,b,c"; an
        // empty array stores an empty string, which GetArray reads back as null.
        string fullString = string.Empty;
        int i = 0;
        foreach(string str in stringArray)
        {
            fullString += (str + ((i == (stringArray.Length - 1)) ? string.Empty : ","));
            i++;
        }
        PlayerPrefs.SetString(key, fullString);
    }

    public void ModifyCharacterPositioningArray(int index, string val)
    {
        // Works on the raw stored text rather than GetArray, so with nothing stored the split
        // yields one empty item and only index 0 fits; index must be below the stored item count.
        string fullString = PlayerPrefs.GetString(kPlayerPrefs.CHARACTER_POSITION_HUB_ARRAY, string.Empty);

        string [] stringArray = fullString.Split(new char[]{ ',' });

        // Example: stored "a,b,c", index 1 and val "x" give ["a","x","c"], which is rejoined below
        // as "a,x,c".
        stringArray [index] = val;

        int i = 0; 
        fullString = string.Empty;
        foreach (string str in stringArray)
        {       
            fullString += (str + ((i == (stringArray.Length - 1)) ? string.Empty : ","));
            i++;
        }
        PlayerPrefs.SetString(kPlayerPrefs.CHARACTER_POSITION_HUB_ARRAY, fullString);
    }

    public void SavePrefs()
    {
        // Writes every pending PlayerPrefs change to disk; of the setters here, only
        // ActiveGoalsDictionary calls it itself.
        PlayerPrefs.Save();
    }

    public string GetString(string key, string defaultValue = "")
    {
        string returnValue = PlayerPrefs.GetString(key, defaultValue);
        return returnValue;
    }

    public long GetLong(string key)
    {
        try
        {
            // A missing key reads as "0" and parses to 0, and text that is not a whole number or
            // does not fit in a long also yields 0, so a stored 0 cannot be told apart from a
            // failed read.
            return Convert.ToInt64(PlayerPrefs.GetString(key, 0.ToString())); 
        }
        catch(OverflowException)
        {
            return 0;
        }
        catch(FormatException)
        {
            return 0;
        }
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        int returnValue = PlayerPrefs.GetInt(key, defaultValue);
        return returnValue;
    }

    public bool GetBool(string key, bool defaultValue)
    {
        // The default is passed to PlayerPrefs as 1 or 0, so a missing key returns defaultValue,
        // while a stored value is true when nonzero.
        if (defaultValue)
        {
            bool returnValue =  PlayerPrefs.GetInt(key, 1) != 0;
            return returnValue;
        }
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public Dictionary<string, object> GetDictionary(string key)
    {
        // With nothing stored, a new empty dictionary is returned; stored JSON whose top level is
        // not an object makes the as-cast give null.
        string strPlayerData = PlayerPrefs.GetString(key, string.Empty);

        Dictionary<string, object> playerData = new Dictionary<string, object>();

        if (strPlayerData.Length > 0 && strPlayerData != null)
        {
            playerData = JSON.Parse(strPlayerData) as Dictionary<string, object>;
        }
        return playerData;
    }

    private string[] GetArray(string key)
    {
        string fullString = PlayerPrefs.GetString(key, string.Empty);

        // A missing or empty value gives null rather than an empty array.
        string[] stringArray = !string.IsNullOrEmpty(fullString) ? fullString.Split(new char[]{ ',' }) : null;

        return stringArray;
    }

    public void DeletePrefKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void ClearPrefs()
    {
        // Removes every PlayerPrefs key, purchase state and retry count included, so all getters
        // fall back to their defaults afterwards.
        PlayerPrefs.DeleteAll();
    }
}
