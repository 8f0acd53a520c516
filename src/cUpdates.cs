using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The new content the game downloads while it loads: images that are not shipped come as asset
/// bundles from GameData.DownloadURL. updateImagesDict lists what to fetch, bundle name to prefab
/// name (cInappHelper adds the store images); downloadedBundlesDict keeps each fetched bundle under
/// its bundle name, where cCatalog finds its images.
/// </summary>
public class cUpdates : Singleton<cUpdates>
{
	public Dictionary<string, string> updateImagesDict = new Dictionary<string, string>();

	public Dictionary<string, mAssetBundleObj> downloadedBundlesDict = new Dictionary<string, mAssetBundleObj>();

	protected cUpdates()
	{
	}

	/// <summary>
	/// Queues one download for every bundle not fetched yet. When the last one is in, the download
	/// queue moves the loading on to the iso world (cServerDownloadQueue.DownloadAndCache).
	/// </summary>
	public void DownloadNewContents()
	{
		foreach (KeyValuePair<string, string> image in updateImagesDict)
		{
			if (!downloadedBundlesDict.ContainsKey(image.Key))
			{
				Singleton<cServerDownloadQueue>.Instance.DownloadImage(image.Value, image.Key, BundleDownloaded, null);
			}
		}
	}

	/// <summary>
	/// Returns true when some bundle of updateImagesDict is not fetched yet.
	/// </summary>
	public bool HasNewContents()
	{
		foreach (string bundleName in updateImagesDict.Keys)
		{
			if (!downloadedBundlesDict.ContainsKey(bundleName))
			{
				return true;
			}
		}
		return false;
	}

	private void BundleDownloaded(mAssetBundleObj assetBundleObj)
	{
		downloadedBundlesDict[assetBundleObj.AssetName] = assetBundleObj;
	}
}
