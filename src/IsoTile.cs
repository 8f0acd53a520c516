using System.Collections.Generic;

/// <summary>
/// One cell of the iso map: its centre and corners on the iso layer, its row (xIndex) and column
/// (yIndex), and the objects standing on it.
/// </summary>
public class IsoTile
{
	public Geometry.CGPoint position;
	public Geometry.CGPoint leftCornor;
	public Geometry.CGPoint rightCornor;
	public Geometry.CGPoint topCornor;
	public Geometry.CGPoint bottomCornor;
	public int xIndex;
	public int yIndex;

	/// <summary>
	/// Where a battle unit stands inside the tile: 0 the centre, 2 to 5 a side, 52, 43, 54 and 23
	/// two sides.
	/// </summary>
	public int occupiedState;

	/// <summary>
	/// The objects whose footprint covers the tile.
	/// </summary>
	public List<IsoObject> objects = new List<IsoObject>();

	public IsoTile(int xIndex, int yIndex, Geometry.CGPoint position, float halfWidth, float halfHeight)
	{
		this.xIndex = xIndex;
		this.yIndex = yIndex;
		this.position = position;
		leftCornor = Geometry.ccp(position.x - halfWidth, position.y);
		rightCornor = Geometry.ccp(position.x + halfWidth, position.y);
		topCornor = Geometry.ccp(position.x, position.y + halfHeight);
		bottomCornor = Geometry.ccp(position.x, position.y - halfHeight);
	}

	/// <summary>
	/// True when a building, decoration or other standing object covers the tile; a floor tile
	/// (a ground item) does not count, so denizens walk over it.
	/// </summary>
	public bool isPropTaken()
	{
		foreach (IsoObject obj in objects)
		{
			if (!(obj.userData as mIsoObjectExt).IsGroundTile)
			{
				return true;
			}
		}
		return false;
	}
}
