/*
 * Turns item, crop, hero, crate, splash and in-app image records into sprites and UI textures.
 * Each record is a dictionary holding a "prefab_name" for art shipped under
 * Resources/ShippingAssetsPrefabs and a "bundle_name" for art in downloaded asset bundles. The
 * item's downloaded flag picks the source, and most getters fall back to the imageNotFound art.
 * Sprites come from the "Main" sprite collection first, then "General". Bundle textures for world
 * sprites are cached per bundle name until Clear runs.
 */
using System.Collections.Generic;
using Zoo;
using UnityEngine;

/// <summary>
/// Shared through Singleton&lt;cCatalog&gt;, so every caller reads the same bundle texture cache.
/// </summary>
public class cCatalog : Singleton<cCatalog>
{
	private static bool CropedImages = false;
	const int BRACKET_RANGE = 50;
	const string ATLAS_FOLDER_PATH = "CollectionData/Building Data/";
	const string ATLAS_NAME="atlas0";
	const string COLLECTION_NAME="Building";

	/// <summary>
	/// Item types the inventory lists apart. The game's files give no code for spells; they are
	/// taken as the boosts, the consumables the inventory counts.
	/// </summary>
	public enum CatalogType
	{
		BARRICADE_WEAPON = eCoreItemType.WEAPON,
		BARRICADE_ARMOR = eCoreItemType.ARMOUR,
		SPELLS = eCoreItemType.BOOST
	}

	public enum ITEM_TYPE
	{
		FarmPlot = eCoreItemType.FARM_PLOT
	}
	
	static int count = 0;
	string imageNotFound = "imageNotFoundImage";

	/// <summary>
	/// Filled lazily by GetWorldImage(IsoObject) and nulled by Clear. A bundle name that resolves
	/// to no texture is stored as null, so later calls reuse the null and do not load it again.
	/// </summary>
	Dictionary<string, Texture2D> bundlesTextureCache = null;
	/// <summary>
	/// Art that is not downloaded is looked up by prefab name in "Main", then "General", then
	/// through the crop lookup. Downloaded art is loaded once per bundle name and then served from
	/// the cache.
	/// </summary>
	public CCSprite GetWorldImage(IsoObject isoObject) {
		CCSprite spriteToReturn = null;
		
		if(!isoObject.isDownloadedImage) {
			spriteToReturn = GetSrpiteFromCollectin(isoObject);
			//second call in case we see this item in the General Atlas
			if(spriteToReturn == null)
				spriteToReturn = GetCropIsoImage(isoObject);
		} else {
			string bundleName = GenericHelper.GetValue(isoObject.spriteFileName, "bundle_name").ToString();
			Texture2D texture = null;
			if(bundlesTextureCache == null)
				bundlesTextureCache = new Dictionary<string, Texture2D>();
			
			if(bundlesTextureCache.ContainsKey(bundleName)) {
				texture = bundlesTextureCache[bundleName];
			} else {
				texture = GetTextureFromAssetBundle(bundleName);
				bundlesTextureCache.Add(bundleName, texture);
			}
			
			spriteToReturn = CCSprite.spriteWithTexture(texture);
		}
		
		return spriteToReturn;
	}
	/// <summary>
	/// No sprite collection is used here. Non-downloaded art is a single texture under
	/// ShippingAssetsPrefabs, with imageNotFound as the fallback. Downloaded art has no fallback,
	/// so an unregistered bundle passes a null texture to the sprite.
	/// </summary>
	public CCSprite GetWorldImage(mIsoObjectExt isoObject) {
		CCSprite spriteToReturn = null;
		
		if(!isoObject.IsDownloadedImage) {
			spriteToReturn = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/"+GenericHelper.GetValue(isoObject.DisplayImage, "prefab_name").ToString());
			if(spriteToReturn == null)
				spriteToReturn = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/"+imageNotFound);
		} else {
			spriteToReturn = CCSprite.spriteWithTexture(GetTextureFromAssetBundle(
					GenericHelper.GetValue(isoObject.DisplayImage, "bundle_name").ToString()));
		}
		
		return spriteToReturn;
	}
	
	/// <summary>
	/// The widget takes the texture's native size through MakePixelPerfect, with no UV cropping or
	/// rotation applied.
	/// </summary>
	public UITexture GetUIImageForIsoItem(mIsoObjectExt isoObject, UITexture uiTex, float boxX, float boxY)
	{
		Texture textureToSet = null;
		if(!isoObject.IsDownloadedImage) {
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+GenericHelper.GetValue(isoObject.DisplayImage, "prefab_name").ToString()) as Texture;
			if(textureToSet == null)
				textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;
		} else {
			textureToSet = GetTextureFromAssetBundle(GenericHelper.GetValue(isoObject.DisplayImage, "bundle_name").ToString());
		}
		uiTex.mainTexture = textureToSet;
		uiTex.MakePixelPerfect();
		return uiTex;
	}

	/// <summary>
	/// Only these five type codes take the atlas-cropping path in GetUIImage. Every other type is
	/// drawn as a whole texture by GetNonIsoImage.
	/// </summary>
	public bool isIsoItem(mIsoObjectExt item) {
		if (item.ItemType == 5 || item.ItemType == 20 
			|| item.ItemType == 2 || item.ItemType == 1 
			|| item.ItemType == 3)
			return true;
		return false;
	}
	
	/// <summary>
	/// Non-downloaded art builds a temporary sprite to read its atlas definition, crops the widget
	/// to that region and then destroys the sprite.
	/// </summary>
	public UITexture GetUIImageForIsoItemsWithRotation(mIsoObjectExt isoObject, UITexture uiTex) {
		//handling for a crash case in which UITexture is null
		if(uiTex == null) {
			return null;
		}
		
		if(!isoObject.IsDownloadedImage) {
			CCSprite spriteToGet = GetSrpiteFromCollectin(isoObject);
			
			// The whole atlas is assigned, and uvRect then narrows it to this sprite's region.
			uiTex.mainTexture = spriteToGet.Collection.textures[0];
			Rect uvRect = uiTex.uvRect;
			Mesh localMesh = spriteToGet.mesh;
			tk2dSpriteDefinition definition = spriteToGet.GetCurrentSpriteDef();
			
			// The first UV of the definition gives the region's origin in normalised atlas
			// coordinates.
			uvRect.x = definition.uvs[0].x;
			uvRect.y = definition.uvs[0].y;
			
			// Worked example: mesh bounds of 128x64 on a 1024x512 atlas give a UV size of 0.125 x
			// 0.125. Flipped art swaps the axes and gives 64/1024 = 0.0625 by 128/512 = 0.25, with
			// the widget turned 90 degrees.
			if(definition.flipped == tk2dSpriteDefinition.FlipMode.None) {
				uiTex.transform.localRotation = Quaternion.identity;
				uvRect.width = localMesh.bounds.size.x / uiTex.mainTexture.width;
				uvRect.height = localMesh.bounds.size.y / uiTex.mainTexture.height;
			} else {
				uiTex.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
				uvRect.width = localMesh.bounds.size.y / uiTex.mainTexture.width;
				uvRect.height = localMesh.bounds.size.x / uiTex.mainTexture.height;
			}
			
			uiTex.uvRect = uvRect;
			// MakePixelPerfect runs first, and the explicit width and height below then replace
			// the size it chose with the mesh size. Flipped art swaps the axes to match the
			// rotation.
			uiTex.MakePixelPerfect();
			
			if(definition.flipped != tk2dSpriteDefinition.FlipMode.None) {
				uiTex.width = (int)localMesh.bounds.size.y;
				uiTex.height = (int)localMesh.bounds.size.x;
			} else {
				uiTex.width = (int)localMesh.bounds.size.x;
				uiTex.height = (int)localMesh.bounds.size.y;
			}
			
			// The temporary sprite is only needed for its definition and mesh, so it is removed to
			// avoid leaving a stray object in the scene.
			GameObject.Destroy(spriteToGet.gameObject);
		} else {
			uiTex.mainTexture = GetTextureFromAssetBundle(GenericHelper.GetValue(isoObject.DisplayImage, "bundle_name").ToString());
			// Bundle art is a standalone texture, so any crop or rotation left over from a
			// previous item on this widget is reset.
			uiTex.uvRect = new Rect(0, 0, 1, 1);
			uiTex.transform.localRotation = Quaternion.identity;
			uiTex.MakePixelPerfect();
		}
		return uiTex;
	}

	public Texture GetUIImageForIsoItem(mIsoObjectExt isoObject) {
		UITexture uiTexture = new UITexture();
		GameObject go = new GameObject();
		if (uiTexture == null) {
			go.SetActive(false);
			go.AddComponent<UITexture>();
			uiTexture = go.GetComponent<UITexture>();
		}
		
		if(!isoObject.IsDownloadedImage) {
			CCSprite spriteToGet = GetSrpiteFromCollectin(isoObject);

			uiTexture.mainTexture = spriteToGet.Collection.textures[0];
			Rect uvRect = uiTexture.uvRect;
			Mesh localMesh = spriteToGet.mesh;
			tk2dSpriteDefinition definition = spriteToGet.GetCurrentSpriteDef();
			
			uvRect.x = definition.uvs[0].x;
			uvRect.y = definition.uvs[0].y;
			
			uiTexture.transform.localRotation = Quaternion.identity;
			uvRect.width = localMesh.bounds.size.x / uiTexture.mainTexture.width;
			uvRect.height = localMesh.bounds.size.y / uiTexture.mainTexture.height;

			uiTexture.uvRect = uvRect;
			uiTexture.MakePixelPerfect();
			
			
			uiTexture.width = (int)localMesh.bounds.size.x;
			uiTexture.height = (int)localMesh.bounds.size.y;
			
			GameObject.Destroy(spriteToGet.gameObject);
		} else {
			uiTexture.mainTexture = GetTextureFromAssetBundle(GenericHelper.GetValue(isoObject.DisplayImage, "bundle_name").ToString());
			uiTexture.MakePixelPerfect();
		}
		Texture result = uiTexture.mainTexture;
		GameObject.Destroy(go);
		return result;
	}

	/// <summary>
	/// Downloaded crop art is tried first. Otherwise the sprite comes from the "Crop"+ItemName
	/// collection, with "General" as the fallback. The userData must be an mIsoObjectExt, because
	/// its CropItemID selects the crop.
	/// </summary>
	public CCSprite GetCropIsoImage(IsoObject isoObject)
	{
		//check first if it is a downloaded bundle or not
		CCSprite spriteToReturn = null;
		if (isoObject.isDownloadedImage){
			Texture2D texture = GetTextureFromAssetBundle(GenericHelper.GetValue(isoObject.spriteFileName, "bundle_name").ToString());
			
			if(texture != null )
				spriteToReturn = CCSprite.spriteWithTexture(texture);
			else
				spriteToReturn = null;
		}
		
		if(spriteToReturn == null) {
			string cropId = (isoObject.userData as mIsoObjectExt).CropItemID.ToString();
			string prefabName = GenericHelper.GetValue(isoObject.spriteFileName, "prefab_name").ToString();

			// Crop id "5010" skips the per-crop collection and reads straight from "General".
			if(cropId.Equals("5010")){
				return CCSprite.spriteWithCollectionData("General", prefabName, false);
			} else {
				// The crop id must exist in CropItems, since its ItemName forms the collection
				// key.
				mIsoObjectExt obj = Singleton<cData>.Instance.GameData.CropItems[cropId] as mIsoObjectExt;

				spriteToReturn = CCSprite.spriteWithCollectionData("Crop" + obj.ItemName, prefabName, false);
				if(spriteToReturn == null) {
					return CCSprite.spriteWithCollectionData("General", prefabName, false);
				}
			}

			if(spriteToReturn == null) {
				spriteToReturn = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/"+imageNotFound);
			}
		}
		return spriteToReturn;
	}
	
	/// <summary>
	/// Lookup order is bundle (only when downloaded), then shipped prefab, then imageNotFound. A
	/// failed bundle load therefore still falls back to the shipped art.
	/// </summary>
	public Texture GetHeroImage(Dictionary<string, object> heroImage, bool isDownloadedImage) {
		Texture textureToSet = null;
		if(isDownloadedImage) {
			textureToSet = GetTextureFromAssetBundle(GenericHelper.GetValue(heroImage, "bundle_name").ToString());
		}
		if(textureToSet == null){
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+GenericHelper.GetValue(heroImage,"prefab_name")) as Texture;
		}
		if(textureToSet == null){
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;
		}
		return textureToSet;
	}

	/// <summary>
	/// The same widget may be reused across items, so the non-iso path resets the UV rect and
	/// rotation that an earlier iso item may have set.
	/// </summary>
	public Texture GetUIImage(mIsoObjectExt isoObject, UITexture uiTex)
	{
		if (isIsoItem(isoObject))
			uiTex = GetUIImageForIsoItemsWithRotation(isoObject, uiTex);
		else
		{
			uiTex.uvRect = new Rect(0, 0, 1, 1);
			uiTex.transform.localRotation = Quaternion.identity;
			uiTex.mainTexture = GetNonIsoImage(isoObject);
			uiTex.MakePixelPerfect();
		}
		return uiTex.mainTexture;
	}

	public Texture GetNonIsoImage(mIsoObjectExt isoObject)
	{
		Texture textureToSet = null;
		string resourceName;
		if(!isoObject.IsDownloadedImage) {
			resourceName = GenericHelper.GetValue(isoObject.DisplayImage, "prefab_name").ToString();
			// For type 15 the last character of the name is replaced with "3", so "hut_1" becomes
			// "hut_3". The name must not be empty.
			if (isoObject.ItemType == 15) resourceName = resourceName.Substring(0, resourceName.Length - 1) + "3";
			textureToSet = Resources.Load("ShippingAssetsPrefabs/" + resourceName) as Texture;
			if(textureToSet == null)
				textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;
		} else  {
			resourceName = GenericHelper.GetValue(isoObject.DisplayImage, "bundle_name").ToString();
			if (isoObject.ItemType == 15) resourceName = resourceName.Substring(0, resourceName.Length - 1) + "3";
			textureToSet = GetTextureFromAssetBundle(resourceName);
		}
		return textureToSet;
	}

	/// <summary>
	/// Uses the crop's full-grown image record, with the same bundle, then prefab, then
	/// imageNotFound order as GetHeroImage.
	/// </summary>
	public Texture GetCropUIImage(mIsoObjectExt isoObject) {
		Texture textureToSet = null;
		if(isoObject.IsDownloadedImage) {
			textureToSet = GetTextureFromAssetBundle(GenericHelper.GetValue(isoObject.CropFullGrownImage, "bundle_name").ToString());
		}
		if(textureToSet == null)
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+GenericHelper.GetValue(isoObject.CropFullGrownImage, "prefab_name").ToString()) as Texture;
		
		if(textureToSet == null) 
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;

		return textureToSet;
	}
	
	/// <summary>
	/// There is no imageNotFound fallback here, so a missing promo prefab returns null.
	/// </summary>
	public Texture GetSplashImage() {
		return Resources.Load("ShippingAssetsPrefabs/"+GenericHelper.GetValue(Singleton<cData>.Instance.GameData.ActivePromoSplash, "prefab_name")) as Texture;
	}
	public Texture GetFixedSplash() {
		return  Resources.Load("Splash/GameFixedSplash") as Texture;
	}

	public void Test(GameObject go)
	{
		GameObject instantiatedGameObject = GameObject.Instantiate (go) as GameObject;		
	}

	public CCSprite GetWorldImage(Dictionary<string, object> item) {
		CCSprite spriteToReturn = null;

		spriteToReturn = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/"+GenericHelper.GetValue(item, "prefab_name"));

		if(spriteToReturn == null)
			spriteToReturn = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/"+imageNotFound);
		
		return spriteToReturn;
	}

	/// <summary>
	/// The flag picks the banner or the regular image record. Both names are read before the source
	/// is chosen, so both keys must be present.
	/// </summary>
	public Texture GetCrateImage(mCrate crateObj, bool isBannerImage) {
		Texture textureToSet = null;
		string image;
		string bundle;
		if(isBannerImage) {
			image = GenericHelper.GetValue(crateObj.BannerImage, "prefab_name").ToString();
			bundle = GenericHelper.GetValue(crateObj.BannerImage, "bundle_name").ToString();
		} else {
			image = GenericHelper.GetValue(crateObj.Image, "prefab_name").ToString();
			bundle = GenericHelper.GetValue(crateObj.Image, "bundle_name").ToString();
		}
		if(crateObj.IsDownloadedImage) {
			textureToSet = GetTextureFromAssetBundle(bundle);
		}
		
		if(textureToSet == null)
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+image) as Texture;
		
		if(textureToSet == null)
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;
		
		return textureToSet;
	}
	
	/// <summary>
	/// Unlike the other getters, shipped art is tried before the bundle, so a shipped prefab wins
	/// even when a bundle with the same record exists.
	/// </summary>
	public Texture GetInappImage(Dictionary<string,object> image) {
		Texture textureToSet = Resources.Load("ShippingAssetsPrefabs/"+GenericHelper.GetValue(image, "prefab_name")) as Texture;
		if(textureToSet == null) {
			textureToSet = GetTextureFromAssetBundle(GenericHelper.GetValue(image, "bundle_name").ToString());
		}

		if(textureToSet == null)
			textureToSet = Resources.Load("ShippingAssetsPrefabs/"+imageNotFound) as Texture;
		
		return textureToSet;
	}

	/// <summary>
	/// Returns null when cUpdates has no downloaded bundle registered under this name. Otherwise it
	/// loads the registered asset id from that bundle as a Texture2D.
	/// </summary>
	public Texture2D GetTextureFromAssetBundle(string assetName) {
		mAssetBundleObj assetObj = GenericHelper.GetValue(Singleton<cUpdates>.Instance.downloadedBundlesDict, assetName);
		if(assetObj == null) {
			return null;
		}
		
		return assetObj.Bundle.Load(assetObj.AssetId) as Texture2D;
	}
	
	/// <summary>
	/// Checks shipped Resources only, so art that exists only in a downloaded bundle reports false.
	/// </summary>
	public bool IsInappImageAvailable(string imageName)
	{
		Object resource = Resources.Load("ShippingAssetsPrefabs/"+imageName) as Texture;
		return (resource != null);
	}

	/// <summary>
	/// Nulling the cache lets the next GetWorldImage call rebuild it. CCSprite's own state is
	/// cleared as well.
	/// </summary>
	public void Clear() {
		if(bundlesTextureCache != null) {
			bundlesTextureCache.Clear();
			bundlesTextureCache = null;
		}
		CCSprite.Clear();
	}
	
	bool IsItemFromGeneralCollection(int itemType) {
		if(itemType == 19 || itemType == 3 || itemType == 1)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns null when neither "Main" nor "General" has the prefab. Callers either try the crop
	/// lookup next or dereference the result directly.
	/// </summary>
	CCSprite GetSrpiteFromCollectin(IsoObject isoObject) {
		string prefabName = GenericHelper.GetValue(isoObject.spriteFileName, "prefab_name").ToString();
		string collectionKey = "Main";
		CCSprite spriteToGet = CCSprite.spriteWithCollectionData(collectionKey, prefabName, false);
		if(spriteToGet == null) {
			collectionKey = "General";
			spriteToGet = CCSprite.spriteWithCollectionData(collectionKey, prefabName, false);
		}
		
		return spriteToGet;
	}

	CCSprite GetSrpiteFromCollectin(mIsoObjectExt isoObject) {
		string prefabName = GenericHelper.GetValue(isoObject.DisplayImage, "prefab_name").ToString();
		string collectionKey = "Main";
		CCSprite spriteToGet = CCSprite.spriteWithCollectionData(collectionKey, prefabName, false);
		if (spriteToGet == null)
		{
			collectionKey = "General";
			spriteToGet = CCSprite.spriteWithCollectionData(collectionKey, prefabName, false);
		}
		return spriteToGet;
	}
}
