using System;
using System.IO;
using System.Collections.Generic;
using PlistCS;
using UnityEngine;
using DebugUtility;
using Debug = DebugUtility.Debug;
/// <summary>
/// Handles the local live catalog plist in the documents directory: first copy from streaming
/// assets, reading it into GameData, and deleting it when a new version is due.
/// </summary>
public class cLoadingCatalog : Singleton< cLoadingCatalog >
{
    public cLoadingCatalog()
	{

	     
    }
    
    #region loading
    public void TransferLiveCatalogToPersistentPath()
    {
        // Copy Live Catalog to the production directory
        string targetFile = Singleton<cData>.Instance.GameData.DocumentsDirectory + "/LiveCatalog.plist";
        // An existing copy is never overwritten here, so a newer catalog only lands after
        // DeletePreviousLivePlist removes the old file.
        if (!File.Exists(targetFile))
        {
            //When application installed from playstore
            string sourceFile = Path.Combine(Application.streamingAssetsPath, "LiveCatalog.plist");

            // A path with "://" means streaming assets sit inside a compressed package and cannot
            // be read with File APIs, so the file is fetched through WWW instead.
            if( sourceFile.Contains("://"))
            {

                string fileName = "LiveCatalog.plist";
                string cachePath = Application.temporaryCachePath + "/";    // iOS = application/cache
                string bundlepath = "jar:file://" + Application.dataPath + "!/assets/" + fileName; // Android

                WWW www = new WWW(bundlepath);
                
                // Busy-waits on the main thread until the read finishes; the frame is blocked for
                // the whole load.
                while (!www.isDone)
                    { }

                if (!string.IsNullOrEmpty(www.error))
                {
                    // On a fetch error nothing is written, so no broken catalog is stored.
                    Debug.Log(www.error);
                    return;
                }

                // Save to cache folder
                File.WriteAllBytes(cachePath + fileName, www.bytes);

                // Copy substantial data for permanent storage elsewhere 
                File.Copy(cachePath + fileName, Path.Combine(Singleton<cData>.Instance.GameData.DocumentsDirectory, fileName), true);

                // Remove from cache
                File.Delete(cachePath + fileName);

            }else
			{	
            	File.Copy(sourceFile, Path.Combine(Singleton<cData>.Instance.GameData.DocumentsDirectory , "LiveCatalog.plist"), true);
			}
        }
    }

    public void InitLiveCatalogDictionary()
    {
        string sourceFile = Path.Combine(Singleton<cData>.Instance.GameData.DocumentsDirectory, "LiveCatalog.plist");

        // If the file is missing, LiveCatalogDictionary keeps whatever value it had before.
        if (File.Exists(sourceFile) == true)
        {
            // Init Live Catalog Dictionary object
            Singleton<cData>.Instance.GameData.LiveCatalogDictionary = (Dictionary<string, object>)Plist.readPlist(sourceFile);

        }
        else
        {
            Debug.Log("catalog not found");
        }
    }

    public void CreatePlistWithName(string plistName)
	{
		string target = Path.Combine(Singleton<cData>.Instance.GameData.DocumentsDirectory, plistName);
		// Only creates an empty plist when none exists, so repeated calls never wipe existing
		// content.
		if(File.Exists(target) == false)
		{
			Dictionary<string,object> tempPlist = new Dictionary<string, object>();
			Plist.writeXml(tempPlist, target);
		}
	}
	
	/// <summary>
    /// Delete previous Live Catalog 
    /// Should be called when a new Catalog version is downloaded
    /// </summary>
	public void DeletePreviousLivePlist()
	{
        //Delete previous Live plist
		string target = GenericHelper.DirectoryPath(Singleton<cData>.Instance.GameData.DocumentsDirectory, "LiveCatalog.plist");
		if(File.Exists(target) == true)
		{
			File.Delete(target);
		}
	}
	
	
	#endregion
}
