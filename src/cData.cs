/*
 * Keeps the shared game state and player state as one singleton and moves it between replies,
 * local preferences and disk. AddPlayerData creates PlayerData from a dictionary. SetPlayerPmData,
 * UpdateUserData and UpdatePlayerInventory then change PlayerData or GameData in place, so they
 * need AddPlayerData and the GameData setter to have run first. LoadUserDefaults and
 * SaveUserDefaults read and write the settings flags and the news feed under the same preference
 * keys, and SaveLiveCatalog writes the live catalog to a plist file. UpdateUserData applies a
 * partial reply field by field, then refreshes each open panel that shows those values, and always
 * refreshes the HUD.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using PlistCS;

public class cData : Singleton<cData>
{
    /// <summary>
    /// The value an int keeps when a reply does not hold it, the same as GenericHelper.GetInt gives.
    /// </summary>
    public const int DEFAULT_INT = -1;

    /// <summary>
    /// Protected, so code outside cData and its subclasses cannot create an instance with new.
    /// </summary>
    protected cData()
    {
    }
    /// <summary>
    /// Backing field for GameData; UpdateUserData also writes some GameData fields through this
    /// field directly.
    /// </summary>
    private mGameData gameData;
    public mGameData GameData
    {
        get
        {
            return gameData;
        }
        set
        {
            gameData = value;
        }
    }

    /// <summary>
    /// Backing field for PlayerData; UpdateUserData uses this field and the property
    /// interchangeably, and both reach the same object.
    /// </summary>
    private mPlayer playerData;
    public mPlayer PlayerData
    {
        get
        {
            return playerData;
        }
        set
        {
            playerData = value;
        }
    }

    /// <summary>
    /// Replaces PlayerData with a new mPlayer built from the dictionary and drops the previous
    /// object, so state set on it earlier, such as the mail and news fields from SetPlayerPmData,
    /// has to be set again.
    /// </summary>
    public void AddPlayerData(Dictionary<string, object> dict)
    {
        PlayerData = new mPlayer(dict);
    }

    /// <summary>
    /// Copies the mail and news state held by cPlayerPrefs onto the current PlayerData; PlayerData
    /// must already exist, so call this after AddPlayerData.
    /// </summary>
    public void SetPlayerPmData()
    {
        PlayerData.InboxMessages = Singleton<cPlayerPrefs>.Instance.InboxMessages;
        PlayerData.NewMailCount = Singleton<cPlayerPrefs>.Instance.NewMailCount;
        PlayerData.LatestMessageTimestamp = Singleton<cPlayerPrefs>.Instance.LatestMessageTimestamp;
        PlayerData.News = Singleton<cPlayerPrefs>.Instance.News;
        PlayerData.UnreadNewsCount = Singleton<cPlayerPrefs>.Instance.UnreadNewsCount;
        PlayerData.ReadSystemNewsCount = Singleton<cPlayerPrefs>.Instance.ReadSystemNewsCount;

    }

    /// <summary>
    /// In test mode nothing is written; otherwise GameData.LiveCatalogDictionary is serialized as
    /// an XML plist to LiveCatalog.plist inside GameData.DocumentsDirectory.
    /// </summary>
    public void SaveLiveCatalog()
    {
        if (GameData.IsTestMode)
        {
            return;
        }
        String filePath = GenericHelper.DirectoryPath(Singleton<cData>.Instance.GameData.DocumentsDirectory, "LiveCatalog.plist");
        Plist.writeXml(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, filePath);
    }

    public void LoadUserDefaults()
    {
        // Each flag is first read with a default of false, so a missing key and a stored false
        // look the same. For music, that case sets IsMusicEnable to false; a stored true leaves
        // the flag GameData already holds unchanged.
        bool isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("GAME.MUSIC", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsMusicEnable = false;
        }

        // For this flag and the ones after it, a false reading reassigns the GameData flag from
        // the same key, read without a default; a true reading leaves the GameData flag as it was.
        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("GAME.SFX", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsSfxEnable = PreviewLabs.PlayerPrefs.GetBool("GAME.SFX");
        }

        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("GAME.NOTIFICATION", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsPushNotificationEnable = PreviewLabs.PlayerPrefs.GetBool("GAME.NOTIFICATION");
        }

        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("GAME.WEATHER", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsWeatherEnable = PreviewLabs.PlayerPrefs.GetBool("GAME.WEATHER");
        }

        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("GAME.CHATTING", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsChattingEnable = PreviewLabs.PlayerPrefs.GetBool("GAME.CHATTING");
        }

        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("WORLD.CHAT", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsWorldChatEnable = PreviewLabs.PlayerPrefs.GetBool("WORLD.CHAT");
        }

        isMusicEnabled = PreviewLabs.PlayerPrefs.GetBool("EMAIL.SUCCESS.POPUP", false);
        if (!isMusicEnabled)
        {
            Singleton<cData>.Instance.GameData.IsEmailSuccessPopupShown = PreviewLabs.PlayerPrefs.GetBool("EMAIL.SUCCESS.POPUP");
        }

        // The -1 default marks a missing count, meaning no feed was saved; a saved count of 0
        // reads as 0, and the loop below adds nothing.
        int newsFeedsCount = PreviewLabs.PlayerPrefs.GetInt("NEWS.FEED.LOCAL", -1);
        if (newsFeedsCount != -1)
        {
            int count = PreviewLabs.PlayerPrefs.GetInt("NEWS.FEED.LOCAL");
            for (int i = 0; i < count; i++)
            {
                mNewsFeed theNews = new mNewsFeed();
                // Keys are built by string concatenation from left to right, so the index and the
                // 1 are appended as text: index 0 gives "NEWS.FEED.ID-01" and index 12 gives
                // "NEWS.FEED.ID-121". SaveUserDefaults builds its keys the same way, so each entry
                // is read from the keys it was saved under.
                theNews.NewsID = PreviewLabs.PlayerPrefs.GetString("NEWS.FEED.ID-" + i + 1);
                theNews.IsRead = PreviewLabs.PlayerPrefs.GetBool("NEWS.FEED.ISREAD-" + i + 1);
                theNews.IsShown = PreviewLabs.PlayerPrefs.GetBool("NEWS.FEED.ISSHOWN-" + i + 1);
                // The category is read as a string, as SaveUserDefaults stores it with SetString.
                theNews.NewsCategory = GenericHelper.IntValue(PreviewLabs.PlayerPrefs.GetString("NEWS.FEED.NEWSTYPE-" + i + 1));
                // Category 1 entries carry a Facebook id and name, category 2 entries carry only a
                // name under the objectName key, and other categories store neither.
                if (theNews.NewsCategory == 1)
                {
                    theNews.FacebookID = PreviewLabs.PlayerPrefs.GetString("NEWS.FEED.FACEBOOKID-" + i + 1);
                    theNews.OpponenetName = PreviewLabs.PlayerPrefs.GetString("NEWS.FEED.FACEBOOKNAME-" + i + 1);
                }
                else if (theNews.NewsCategory == 2)
                {
                    string opponentNameKey = null;
                    opponentNameKey = "NEWS.FEED.objectName-" + i + 1;

                    if (!string.IsNullOrEmpty(opponentNameKey))
                    {
                        // Reading with a null default tells a missing key apart from a stored
                        // value, so OpponenetName stays as the new mNewsFeed has it when no name
                        // was saved.
                        string tempRes = PreviewLabs.PlayerPrefs.GetString(opponentNameKey, null);
                        if (tempRes != null)
                        {
                            theNews.OpponenetName = PreviewLabs.PlayerPrefs.GetString(opponentNameKey);
                        }
                    }
                }
                // Entries are appended to the NewsFeed list GameData already holds, and nothing
                // here clears it first, so loading twice adds each entry twice.
                Singleton<cData>.Instance.GameData.NewsFeed.Add(theNews);
            }
        }
    }

    /// <summary>
    /// Writes the object's crop timestamp, crop item id and timestamp back into its entry in
    /// GameData.CurrentPlayerInventory, found by InstanceId. The entry dictionary is changed in
    /// place, so code that reads the inventory later sees the new values.
    /// </summary>
    public void UpdatePlayerInventory(mIsoObjectExt isoObject)
    {
        Dictionary<string, object> uio_dict = Singleton<cData>.Instance.GameData.CurrentPlayerInventory[isoObject.InstanceId] as Dictionary<string, object>;
        uio_dict["cropTimeStamp"] = isoObject.CropTimeStamp;
        uio_dict["cropItemID"] = isoObject.CropItemID;
        uio_dict["timeStamp"] = isoObject.TimeStamp;
    }

    /// <summary>
    /// Writes the settings flags and each news feed entry to preferences, then the entry count,
    /// then flushes. LoadUserDefaults reads only as many entries as this count, so keys left over
    /// from a longer feed saved earlier are not loaded.
    /// </summary>
    public void SaveUserDefaults()
    {
        PreviewLabs.PlayerPrefs.SetBool("GAME.MUSIC", Singleton<cData>.Instance.GameData.IsMusicEnable);
        PreviewLabs.PlayerPrefs.SetBool("GAME.SFX", Singleton<cData>.Instance.GameData.IsSfxEnable);
        PreviewLabs.PlayerPrefs.SetBool("GAME.WEATHER", Singleton<cData>.Instance.GameData.IsWeatherEnable);
        PreviewLabs.PlayerPrefs.SetBool("GAME.NOTIFICATION", Singleton<cData>.Instance.GameData.IsPushNotificationEnable);
        PreviewLabs.PlayerPrefs.SetBool("GAME.CHATTING", Singleton<cData>.Instance.GameData.IsChattingEnable);
        PreviewLabs.PlayerPrefs.SetBool("WORLD.CHAT", Singleton<cData>.Instance.GameData.IsWorldChatEnable);
        PreviewLabs.PlayerPrefs.SetBool("EMAIL.SUCCESS.POPUP", Singleton<cData>.Instance.GameData.IsEmailSuccessPopupShown);
        // Counts the entries written; it ends equal to NewsFeed.Count and is stored as
        // NEWS.FEED.LOCAL.
        int i = 0;
        for (int newsIndex = 0; newsIndex < Singleton<cData>.Instance.GameData.NewsFeed.Count; ++newsIndex)
        {
            mNewsFeed theNews = Singleton<cData>.Instance.GameData.NewsFeed[newsIndex] as mNewsFeed;
            PreviewLabs.PlayerPrefs.SetString("NEWS.FEED.ID-" + newsIndex + 1, theNews.NewsID);
            PreviewLabs.PlayerPrefs.SetBool("NEWS.FEED.ISREAD-" + newsIndex + 1, theNews.IsRead);
            PreviewLabs.PlayerPrefs.SetBool("NEWS.FEED.ISSHOWN-" + newsIndex + 1, theNews.IsShown);
            // The category is saved as text, and LoadUserDefaults turns it back into an int with
            // GenericHelper.IntValue.
            PreviewLabs.PlayerPrefs.SetString("NEWS.FEED.NEWSTYPE-" + newsIndex + 1, theNews.NewsCategory.ToString());
            if (theNews.NewsCategory == 1)
            {
                PreviewLabs.PlayerPrefs.SetString("NEWS.FEED.FACEBOOKID-" + newsIndex + 1, theNews.FacebookID);
                PreviewLabs.PlayerPrefs.SetString("NEWS.FEED.FACEBOOKNAME-" + newsIndex + 1, theNews.OpponenetName);
            }
            else if (theNews.NewsCategory == 2)
            {
                if (DebugUtility.Debug.isDebugBuild)
                {
                    DebugUtility.Debug.Log("theNews.opponenetName = " + theNews.OpponenetName);
                }
                PreviewLabs.PlayerPrefs.SetString("NEWS.FEED.objectName-" + newsIndex + 1, theNews.OpponenetName);
            }
            ++i;
        }

        PreviewLabs.PlayerPrefs.SetInt("NEWS.FEED.LOCAL", i);
        // Flush writes the values set above out to storage.
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Applies a reply dictionary to PlayerData and GameData. Each numeric field is optional:
    /// GetInt gives DEFAULT_INT (-1) for an absent key, and a field is assigned only when its value
    /// differs from -1, so a reply holding just "i22" changes Gold and nothing else. A null
    /// dictionary does nothing, not even the UI refresh.
    /// </summary>
    public void UpdateUserData(Dictionary<string, object> dictionary, bool checkForLevelUp = true)
    {
        if (dictionary == null)
        {
            return;
        }

        // Keys map to their targets through the assignments below, not through these local names:
        // "i17" goes to Gems and "i22" goes to Gold, for example.
        int playerCoins = GenericHelper.GetInt("i17", dictionary);
        int playerGold = GenericHelper.GetInt("i22", dictionary);
        int playerLevel = GenericHelper.GetInt("i28", dictionary);
        int mapLevel = GenericHelper.GetInt("i54", dictionary);
        int playerHealth = GenericHelper.GetInt("i20", dictionary);
        int playerReputation = GenericHelper.GetInt("i26", dictionary);
        int playerExperience = GenericHelper.GetInt("i34", dictionary);
        int armyCount = GenericHelper.GetInt("i15", dictionary);
        int hitKills = GenericHelper.GetInt("i24", dictionary);
        int healthCap = GenericHelper.GetInt("i100", dictionary);
        int bankCoins = GenericHelper.GetInt("i172", dictionary);
        int skillPoints = GenericHelper.GetInt("i21", dictionary);
        int fightsWon = GenericHelper.GetInt("i27", dictionary);
        int fightsLost = GenericHelper.GetInt("i12", dictionary);
        int hitDeaths = GenericHelper.GetInt("i25", dictionary);
        int stamina = GenericHelper.GetInt("i16", dictionary);
        int staminaCap = GenericHelper.GetInt("i101", dictionary);
        int energie = GenericHelper.GetInt("i99", dictionary);
        int energyCap = GenericHelper.GetInt("i102", dictionary);
        int soldierPrice = GenericHelper.GetInt("i199", dictionary);
        int armyCapacity = GenericHelper.GetInt("i349", dictionary);
        int buildingEnergyCap = GenericHelper.GetInt("i350", dictionary);
        int buildingStaminaCap = GenericHelper.GetInt("i3246", dictionary);
        int skillAttack = GenericHelper.GetInt("i13", dictionary);
        int skillDefense = GenericHelper.GetInt("i23", dictionary);
        int score_attack = GenericHelper.GetInt("i3333", dictionary);
        int score_defence = GenericHelper.GetInt("i3334", dictionary);

        int sendSuppliesCount = GenericHelper.GetInt("i549", dictionary);
        int sendGiftsCount = GenericHelper.GetInt("i550", dictionary);
        int openSuppliesCount = GenericHelper.GetInt("i556", dictionary);
        int openGiftsCount = GenericHelper.GetInt("i557", dictionary);

        int guildWarPoints = GenericHelper.GetInt("i455", dictionary);
        int guildHonorPoints = GenericHelper.GetInt("i3298", dictionary);

        int honourPoints = GenericHelper.GetInt("i3245", dictionary);
        int asn_count = GenericHelper.GetInt("i416", dictionary);

        int tempReputation = GenericHelper.GetInt("i166", dictionary);
        int baseDefense = GenericHelper.GetInt("i169", dictionary);

        // These four checks use > -1 rather than != -1, so any negative value, not only -1, leaves
        // the field unchanged.
        if (score_attack > -1)
        {
            PlayerData.AttackScore = score_attack;
        }

        if (score_defence > -1)
        {
            PlayerData.DefenseScore = score_defence;
        }

        if (tempReputation > -1)
        {
            PlayerData.ReputationPercentage = tempReputation;
        }
        if (baseDefense > -1)
        {
            PlayerData.BaseDefense = baseDefense;
        }

        // The guild fields are strings and are tested by key presence instead of -1. The value
        // "5010" clears the field (null, or rank 0); any other value is stored, and the rank is
        // parsed with GenericHelper.IntValue.
        if (dictionary.ContainsKey("i451"))
        {
            string guildChange = GenericHelper.GetString("i451", dictionary);
            if(guildChange.Equals("5010"))
            {
                playerData.GuildId = null;
            }
            else
            {
                playerData.GuildId = guildChange;
            }
        }

        if (dictionary.ContainsKey("i484"))
        {
            string tempGuildRank = GenericHelper.GetString("i484", dictionary);
            if(tempGuildRank.Equals("5010"))
            {
                playerData.GuildRank = 0;
            }
            else
            {
                playerData.GuildRank = GenericHelper.IntValue(tempGuildRank);
            }
        }

        if (dictionary.ContainsKey("i452"))
        {
            string guildChange = GenericHelper.GetString("i452", dictionary);
            if(guildChange.Equals("5010"))
            {
                PlayerData.GuildName = null;
            }
            else
            {
                PlayerData.GuildName = guildChange;
            }
        }

        if (dictionary.ContainsKey("i3295"))
        {
            string tempGuildStatus = GenericHelper.GetString("i3295", dictionary);
            if(tempGuildStatus.Equals("5010"))
            {
                PlayerData.GuildStatus = null;
            }
            else
            {
                PlayerData.GuildStatus = tempGuildStatus;
            }
        }

        if (guildWarPoints != -1)
        {
            PlayerData.GuildWarPoints = guildWarPoints;
        }

        if (guildHonorPoints != -1)
        {
            PlayerData.GuildHonorPoints = guildHonorPoints;
        }

        if (sendSuppliesCount != -1)
        {
            PlayerData.SendSupplyCount = sendSuppliesCount;
        }

        if (sendGiftsCount != -1)
        {
            PlayerData.SendGiftCount = sendGiftsCount;
        }

        if (openSuppliesCount != -1)
        {
            PlayerData.OpenSupplyCount = openSuppliesCount;
        }

        if (openGiftsCount != -1)
        {
            PlayerData.OpenGiftCount = openGiftsCount;
        }

        if (honourPoints != -1)
        {
            playerData.HonourPts = honourPoints;
        }

        if(asn_count != -1)
        {
            playerData.Asn_count = asn_count;
        }

        if (healthCap != -1)
        {
            PlayerData.HealthCap = healthCap;
        }

        // Soldier price, army capacity and the two building caps are stored on GameData, not on
        // PlayerData.
        if (soldierPrice != -1)
        {
            Singleton<cData>.Instance.gameData.SoldierPrice = soldierPrice;
        }

        if (armyCapacity != -1)
        {
            gameData.ArmyCapacity = armyCapacity;
        }

        if (buildingEnergyCap != -1)
        {
            gameData.BuildingEnergyCap = buildingEnergyCap;
        }

        if (buildingStaminaCap != -1)
        {
            gameData.BuildingStaminaCap = buildingStaminaCap;
        }

        if (energyCap != -1)
        {
            PlayerData.EnergyCap = energyCap;
        }

        if (staminaCap != -1)
        {
            PlayerData.StaminaCap = staminaCap;
        }

        if (playerGold != -1)
        {
            PlayerData.Gold = playerGold;
        }

        if (playerCoins != -1)
        {
            PlayerData.Gems = playerCoins;
        }

        if (playerLevel != -1)
        {
            PlayerData.Level = playerLevel;
        }

        if (mapLevel != -1)
        {
            PlayerData.MapLevel = mapLevel;
        }

        if (playerHealth != -1)
        {
            PlayerData.Health = playerHealth;
        }

        if (playerReputation != -1)
        {
            PlayerData.Reputation = playerReputation;
        }

        if (armyCount != -1)
        {
            PlayerData.ArmyCount = armyCount;
        }

        if (stamina != -1)
        {
            PlayerData.Stamina = stamina;
        }

        if (energie != -1)
        {
            PlayerData.Energy = energie;
        }

        if (bankCoins != -1)
        {
            PlayerData.BankCoins = bankCoins;
        }

        // The level-up check runs only when experience came in and checkForLevelUp is true. It
        // runs after Level and the fields above are applied but before the skill points, fight
        // counts and skill values below, so it sees the new experience and level while those later
        // fields still hold their values from before the reply.
        if (playerExperience != -1)
        {
            PlayerData.Experience = playerExperience;
            if (checkForLevelUp)
            {
                Singleton<cLevelUp>.Instance.CheckForLevelUp();
            }
        }

        if (skillPoints != -1)
        {
            PlayerData.SkillPoints = skillPoints;
        }

        if (fightsWon != -1)
        {
            PlayerData.FightsWon = fightsWon;
        }

        if (fightsLost != -1)
        {
            PlayerData.FightsLost = fightsLost;
        }

        if (hitKills != -1)
        {
            PlayerData.HitKills = hitKills;
        }

        if (hitDeaths != -1)
        {
            PlayerData.HitDeaths = hitDeaths;
        }

        if (skillAttack != -1)
        {
            PlayerData.SkillAttack = skillAttack;
        }

        if (skillDefense != -1)
        {
            PlayerData.SkillDefense = skillDefense;
        }

        // Once the data is changed, each panel that is open redraws the values it shows and closed
        // panels are skipped; the HUD labels are refreshed in every case at the end.
        if (Singleton<cRaids>.Instance.isOpen)
        {
            Singleton<cRaids>.Instance.UpdateHud();
        }

        if (Singleton<cPremiumMarketView>.Instance.isOpen)
        {
            Singleton<cPremiumMarketView>.Instance.UpdateUserData();
        }

        //Update the worldmap
        if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
        {
            Singleton<cHubHUD>.Instance.UpdateHubHUD();
            Singleton<cHubMapPanel>.Instance.UpdateMap();
        }

        if (Singleton<cAltarMainPanel>.Instance.IsAltarOpen)
        {
            Singleton<cAltarMainPanel>.Instance.UpdateResourceLabels();           
        }

        if (Singleton<cPlayerStats>.Instance.IsOpen)
        {
            Singleton<cPlayerStats>.Instance.RefreshHud();
        }

        if (Singleton<cAllianceEmbassy>.Instance.IsOpen)
        {
            Singleton<cAllianceEmbassy>.Instance.RefreshCurrencyLabels();
        }

        if (Singleton<cInventory>.Instance.isOpen)
        {
            Singleton<cInventory>.Instance.RefreshLabels();
        }

        if (Singleton<cVault>.Instance.isOpen)
        {
            Singleton<cVault>.Instance.RefreshLabels();
        }

        if (Singleton<cMarket>.Instance.isOpen)
        {
            Singleton<cMarket>.Instance.RefreshLabels();
        }
        
        // Same open check as the player stats check above, this time refreshing the attack and
        // defense scores in cPlayerStatsView.
        if (Singleton<cPlayerStats>.Instance.IsOpen)
        {
            Singleton<cPlayerStatsView>.Instance.UpdateAttackDefenseScore();
        }
        
        Singleton<cHUD>.Instance.RefreshHudLabels();
    }

    /// <summary>
    /// Both ignore-list methods pass the username straight through to GameData.
    /// </summary>
    public void UnIgnoreUserIfTimeComplete(string username)
    {
        GameData.UnignoreUserIfTimeComplete(username);
    }

    public void RemovePlayerFromIgnoreList(string username)
    {
        GameData.RemovePlayerFromIgnoredPlayersList(username);
    }
}
