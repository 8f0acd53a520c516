using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One object on the iso map: which item it is, the tile it stands on (the footprint's top
/// corner), its z-order, whether it is flipped, its sprite, and its model (userData, an
/// mIsoObjectExt whose IsoUserData points back here).
/// </summary>
public class IsoObjectBase
{
	public CCSprite sprite;

	/// <summary>
	/// x and y are the tile of the footprint's top corner (row, column of IsoMap.containerRows);
	/// z is the z-order the sprite draws at, which the UI overlays also use as their depth.
	/// </summary>
	public Vector3 locationOnMap { get; set; }

	public IsoView theIsoView;

	public int itemID;
	public int level;
	public int income;

	/// <summary>
	/// Tiles around the object that units keep out of (battle units only).
	/// </summary>
	public int noGoArea;

	/// <summary>
	/// Tiles covered along each side of the square footprint.
	/// </summary>
	public int size;

	public bool flipped;
	public bool isDownloadedImage;

	/// <summary>
	/// The catalogue image the sprite shows ("prefab_name", "bundle_name").
	/// </summary>
	public Dictionary<string, object> spriteFileName;

	/// <summary>
	/// The model, an mIsoObjectExt.
	/// </summary>
	public object userData;

	public void initWithIsoDef(IsoObjectDefinition isoDef, IsoView isoView)
	{
		theIsoView = isoView;
		itemID = isoDef.itemID;
		level = isoDef.level;
		income = isoDef.income;
		size = isoDef.size;
		flipped = isoDef.flipped;
		isDownloadedImage = isoDef.isDownloadedImage;
		spriteFileName = isoDef.spriteFileName;
		userData = isoDef.userData;
		locationOnMap = new Vector3(isoDef.x, isoDef.y, 0);
	}

	public void initWithIsoObject(IsoObject isoObject)
	{
		theIsoView = isoObject.theIsoView;
		itemID = isoObject.itemID;
		level = isoObject.level;
		size = isoObject.size;
		flipped = isoObject.flipped;
		isDownloadedImage = isoObject.isDownloadedImage;
		spriteFileName = isoObject.spriteFileName;
		userData = isoObject.userData;
		locationOnMap = isoObject.locationOnMap;
	}

	/// <summary>
	/// Moves the object to tile (x, y): its sprite goes to the middle of the footprint, lifted by
	/// the catalogue's sprite offsets, and takes the z-order of the footprint's bottom tile.
	/// </summary>
	public void placeAt(int x, int y)
	{
		IsoMap map = theIsoView.theIsoMap;
		Geometry.CGPoint middle = map.positionOfTile(x + (size - 1) / 2f, y + (size - 1) / 2f);
		Geometry.CGPoint bottom = map.positionOfTile(x + size - 1, y + size - 1);
		float z = map.getZOrderForLoc(bottom.x, bottom.y);
		locationOnMap = new Vector3(x, y, z);
		mIsoObjectExt model = userData as mIsoObjectExt;
		// The catalogue's offsets lift the image; a missing offset reads as -2 (-1 doubled by
		// mIsoObjectExt) and lifts nothing.
		sprite.setPosition(middle.x + Mathf.Max(model.SpriteOffsetX, 0), middle.y + Mathf.Max(model.SpriteOffsetY, 0));
		sprite.setZOrder(z);
		sprite.FlipX = flipped;
	}
}
