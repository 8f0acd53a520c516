using UnityEngine;

/// <summary>
/// A downloaded asset bundle: cServerDownloadQueue makes one for each image it downloads, and
/// cCatalog loads the image from it by AssetId.
/// </summary>
public class mAssetBundleObj
{
	/// <summary>
	/// Gets/Sets the name of the asset inside the bundle (the image's "prefab_name").
	/// </summary>
	public string AssetId { get; set; }

	/// <summary>
	/// Gets/Sets the bundle's name (the image's "bundle_name").
	/// </summary>
	public string AssetName { get; set; }

	public AssetBundle Bundle { get; set; }
}
