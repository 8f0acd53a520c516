using System.Collections.Generic;

/// <summary>
/// What an object on the iso map is and how it stands: its item, image, footprint, tile and
/// whether it is flipped. An object is made from one (IsoObjectBase.initWithIsoDef) and
/// IsoLib.getObjectCurrentState describes a placed one by one.
/// </summary>
public class IsoObjectDefinition
{
	public int itemID;
	public int level;
	public int income;
	/// <summary>
	/// Tiles covered along each side of the square footprint.
	/// </summary>
	public int size;
	public int x;
	public int y;
	public bool flipped;
	public bool isDownloadedImage;
	/// <summary>
	/// The catalogue image ("prefab_name", "bundle_name").
	/// </summary>
	public Dictionary<string, object> spriteFileName;
	/// <summary>
	/// The object's model, an mIsoObjectExt.
	/// </summary>
	public object userData;

	/// <summary>
	/// The definition of model standing on tile (x, y). A catalogue "mapSize" below 1 (or none)
	/// covers one tile.
	/// </summary>
	public IsoObjectDefinition(mIsoObjectExt model, int x, int y, bool flipped)
	{
		itemID = model.ItemID;
		level = model.Level;
		income = model.Income;
		size = model.MapSize < 1 ? 1 : model.MapSize;
		this.x = x;
		this.y = y;
		this.flipped = flipped;
		isDownloadedImage = model.IsDownloadedImage;
		spriteFileName = model.DisplayImage;
		userData = model;
	}
}
