/*
 * Handles the start-of-session handshake with the game server. RegisterDevice sends a GET built
 * from deviceType and the device's unique identifier. Its success callback stores the returned ids
 * in game data and player prefs, then chains into EstablishConnection. That call's response either
 * opens the mandatory update dialog, or hands the data to cLoading and refreshes the local live
 * catalog before moving loading on to the DownloadSplash phase. Both failure callbacks only log.
 * MustUpgrade opens the stored upgrade URL and then quits.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DebugUtility;
using PlistCS;
using Debug = DebugUtility.Debug;

public class cLoadingServer : Singleton<cLoadingServer>
{
    private string upgradeUrl;
    string deviceType = "5001";

    public cLoadingServer()
	{
	
	

	}
    public void RegisterDevice()
    {
        // The message is a slash-separated path, e.g. "rd/f/5001/0/<device identifier>".
        string s_message = "rd/f/" + deviceType
                          + "/0"
                          + "/" + SystemInfo.deviceUniqueIdentifier;

        Singleton<cServer>.Instance.SendGetRequest(s_message, RegisterDeviceSuccessCallback, RegisterDeviceFailureCallback, kServer.REQUEST_TYPE.RD, false);
    }

    public void RegisterDeviceSuccessCallback(Dictionary<string, object> dictionary)
    {
        // Both ids are read with the dictionary indexer, so a response missing either key throws
        // before any prefs are written.
        Singleton<cData>.Instance.GameData.UniqueId = dictionary["i29"].ToString();
        Singleton<cData>.Instance.GameData.DeviceId = dictionary["i3308"].ToString();
        Singleton<cPlayerPrefs>.Instance.DeviceID = Singleton<cData>.Instance.GameData.DeviceId;
        Singleton<cPlayerPrefs>.Instance.UniqueID = Singleton<cData>.Instance.GameData.UniqueId;
        // Marking the player as existing and saving persists both ids in prefs before the
        // follow-up request is sent.
        Singleton<cPlayerPrefs>.Instance.IsExistingPlayer = true;
        Singleton<cPlayerPrefs>.Instance.SavePrefs();
        // Registration and connection run in sequence: a connect request goes out only after
        // registration succeeds.
        EstablishConnection();
    }

    public void RegisterDeviceFailureCallback()
    {
        Debug.Log("RD Failure");
    }

    #region enstablishconnection
    public void EstablishConnection()
    {
		// 0 + string.Empty yields the string "0", which is sent as the device-token segment below.
		Singleton<cData>.Instance.GameData.DeviceToken = 0 + string.Empty;
		// The segments are positional, so their order must not change. The result reads like
		// "ec/f/<UniqueId>/5001/<CatalogVersion>/10/5002/<DeviceId>/0/0/0/<language>/GooglePlay".
		string m_message = "ec/f/" + Singleton<cData>.Instance.GameData.UniqueId
                    + "/" + deviceType
                    + "/" + Singleton<cData>.Instance.GameData.CatalogVersion
                    + "/" + 10
                    + "/5002" + "/" + Singleton<cData>.Instance.GameData.DeviceId
                    + "/0"
                    + "/0"
                    + "/" + Singleton<cData>.Instance.GameData.DeviceToken
                    + "/" + Singleton<cLocale>.Instance.userLanguage
                    +"/GooglePlay";

        Singleton<cServer>.Instance.SendGetRequest(m_message, EstablishConnectionSuccessCallback, EstablishConnectionFailureCallback, kServer.REQUEST_TYPE.EC, false);
    }

    public void EstablishConnectionSuccessCallback(Dictionary<string, object> ecResponseDict)
    {
        string updateType = GenericHelper.GetString("i36", ecResponseDict);
        // The upgrade URL is stored before branching, so OpenStore and MustUpgrade can use it
        // whichever branch runs.
        Singleton<cData>.Instance.GameData.UpgradeUrl = GenericHelper.GetString("i53", ecResponseDict);

        // When the update type is "5002", the dialog opens in mandatory mode and none of the
        // session or loading steps below run. GetString may return null, hence the null check.
        if (updateType != null && updateType.Equals("5002"))
        {
            Singleton<cUpdateView>.Instance.ShowUpdateDialog(true);
        }
        else
        {
            Singleton<cData>.Instance.GameData.SessionId = ecResponseDict["i3312"].ToString();

            // The whole response is kept on cLoading so later loading phases can read it.
            Singleton<cLoading>.Instance.ecResponseDict = ecResponseDict;

            Singleton<cLoading>.Instance.LoadGameSettings(ecResponseDict);
            Singleton<cLoading>.Instance.LoadPlayerData(GenericHelper.GetDictionary("i4", ecResponseDict));
            Dictionary<string, object> playerInventaryDict = GenericHelper.GetDictionary("i62", ecResponseDict);
            Singleton<cLoading>.Instance.LoadPlayerInventory(playerInventaryDict);

            #region [PROD-5143] Delete Old Live Catalog IF
            // Clears the cache and the stored live catalog when the saved version is below 332, or
            // is exactly 332 with IsCatalogUpdated set. For example, 331 clears; 332 with the flag
            // false keeps the catalog; 333 keeps it.
            if(Singleton<cPlayerPrefs>.Instance.CatalogVersion < 332 || (Singleton<cPlayerPrefs>.Instance.CatalogVersion == 332 && Singleton<cPlayerPrefs>.Instance.IsCatalogUpdated == true))
            {
                // Clear cached downloads
                Caching.CleanCache();
                Singleton<cLoadingCatalog>.Instance.DeletePreviousLivePlist();
                Singleton<cPlayerPrefs>.Instance.IsCatalogUpdated = false;
            }
            #endregion

            // The order matters. TransferLiveCatalogToPersistentPath copies only when no
            // LiveCatalog.plist exists, so a deletion above makes it copy the bundled catalog
            // afresh. InitLiveCatalogDictionary then reads whichever file is in place.
            Singleton<cLoadingCatalog>.Instance.TransferLiveCatalogToPersistentPath();
            Singleton<cLoadingCatalog>.Instance.InitLiveCatalogDictionary();
            
            // Saving the version only after the check means the next launch compares against this
            // session's catalog version.
            Singleton<cPlayerPrefs>.Instance.CatalogVersion = Singleton<cData>.Instance.GameData.CatalogVersion;
            Singleton<cLoading>.Instance.ExecuteLoadingPhase(kLoading.LOADING_PHASE.DownloadSplash);
        }
        
    }

    public void EstablishConnectionFailureCallback()
    {
        Debug.Log("EstablishConnection Failure");
    }
    #endregion

    // set local livecatalog image names for dev testings
    public void ManualEntryInLiveCatalog()
    {
        mGameData gData = new mGameData();
        gData = Singleton<cData>.Instance.GameData;
        string targetFile = Path.Combine(Singleton<cData>.Instance.GameData.DocumentsDirectory, "LiveCatalog.plist");
        // The catalog file is parsed twice: once into game data, and once into a separate
        // dictionary that the loop walks over.
        gData.LiveCatalogDictionary = (Dictionary<string, object>)Plist.readPlist(targetFile);
        var plist = (Dictionary<string, object>)(Plist.readPlist(targetFile));

        foreach (string key in plist.Keys)
        {
            string id = key;
            Dictionary<string, object> aDictionary = GenericHelper.GetDictionary(id, plist);
            // Only entries whose itemType is "15" are rewritten. Each of their three image entries
            // is replaced by a bundle/prefab pair.
            if (GenericHelper.GetValue<string, object>(aDictionary, "itemType").ToString() == "15") // Crop
            {
                aDictionary.Remove("image");
                aDictionary.Remove("cropFullGrownImage");
                aDictionary.Remove("cropHalfGrownImage");

                Dictionary<string, object> _imageDictionary = new Dictionary<string, object>();
                // For key "101" this gives bundle "test101" with prefabs "worldImage_101",
                // "worldImage3_101" (full grown) and "worldImage2_101" (half grown).
                _imageDictionary.Add("bundle_name", "test" + key);
                _imageDictionary.Add("prefab_name", "worldImage_" + key);
                aDictionary.Add("image", _imageDictionary);

                Dictionary<string, object> _cropFullGrownImageDictionary = new Dictionary<string, object>();
                _cropFullGrownImageDictionary.Add("bundle_name", "test" + key);
                _cropFullGrownImageDictionary.Add("prefab_name", "worldImage3_" + key);
                aDictionary.Add("cropFullGrownImage", _cropFullGrownImageDictionary);

                Dictionary<string, object> _cropHalfGrownImageDictionary = new Dictionary<string, object>();
                _cropHalfGrownImageDictionary.Add("bundle_name", "test" + key);
                _cropHalfGrownImageDictionary.Add("prefab_name", "worldImage2_" + key);
                aDictionary.Add("cropHalfGrownImage", _cropHalfGrownImageDictionary);

                // The entry is removed first because Dictionary.Add throws on an existing key.
                gData.LiveCatalogDictionary.Remove(id);
                gData.LiveCatalogDictionary.Add(id, aDictionary);
            } 
        }
        // Persists the rewritten catalog through cData.
        cData.Instance.SaveLiveCatalog();
    }
    
    #region events
    public void MustUpgrade()
    {
        // open store for mendatory upgrade
        Application.OpenURL(Singleton<cData>.Instance.GameData.UpgradeUrl);
        // Quitting right after opening the store leaves the player no way past a mandatory
        // upgrade.
        Application.Quit();
    }

    #endregion


}
