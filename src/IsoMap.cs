using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The iso map's grid: rows by columns diamond tiles and the objects covering them.
///
/// Tile (row, column) = containerRows[row][column] = getTileAt(row, column). One row step moves a
/// tile down-right (+tileXOffset, -tileYOffset), one column step down-left (-tileXOffset,
/// -tileYOffset). So [0][0] is the top tile, [0][columns-1] the leftmost, whose centre is the
/// origin, [rows-1][0] the rightmost and [rows-1][columns-1] the bottom one; the left and right
/// corners lie on y = 0 and the top tile's x is the view's xMid.
/// </summary>
public class IsoMap : IsoMapDefinition
{
	public int rows;
	public int columns;
	public int tileXOffset = MAP_TILE_X_OFFSET;
	public int tileYOffset = MAP_TILE_Y_OFFSET;
	public int hMargin = MAP_H_MARGIN;
	public int vMargin = MAP_V_MARGIN;
	public string background = MAP_BACKGROUND_FILE_NAME;
	public string background_reg1 = MAP_BACKGROUND_FILE_NAME_REGION1;
	public string background_reg2 = MAP_BACKGROUND_FILE_NAME_REGION2;
	public string background_reg3 = MAP_BACKGROUND_FILE_NAME_REGION3;
	public string background_reg4 = MAP_BACKGROUND_FILE_NAME_REGION4;
	public List<CCSprite> backgroundTiles = new List<CCSprite>();
	public float mapWidth { get; set; }
	public float mapHeight { get; set; }
	public kIso.ISO_MAP_BOUNDARY_POINTS boundaryPoints;
	public List<List<IsoTile>> containerRows;

	/// <summary>
	/// Battle units on the map (battle code only).
	/// </summary>
	public List<IsoObject> attackerUnitsArray = new List<IsoObject>();

	/// <summary>
	/// Width and height of the diamond the tiles fill.
	/// </summary>
	public int gridWidth
	{
		get { return (rows + columns) * tileXOffset; }
	}

	public int gridHeight
	{
		get { return (rows + columns) * tileYOffset; }
	}

	/// <summary>
	/// Lays out mapSize by mapSize tiles; the objects standing on the old grid must be placed again.
	/// </summary>
	public void createTiles()
	{
		rows = mapSize;
		columns = mapSize;
		containerRows = new List<List<IsoTile>>();
		for (int row = 0; row < rows; row++)
		{
			List<IsoTile> tiles = new List<IsoTile>();
			for (int column = 0; column < columns; column++)
			{
				tiles.Add(new IsoTile(row, column, positionOfTile(row, column), tileXOffset, tileYOffset));
			}
			containerRows.Add(tiles);
		}
		boundaryPoints.top = containerRows[0][0].position;
		boundaryPoints.left = containerRows[0][columns - 1].position;
		boundaryPoints.right = containerRows[rows - 1][0].position;
		boundaryPoints.bottom = containerRows[rows - 1][columns - 1].position;
	}

	/// <summary>
	/// Centre of tile (row, column) on the iso layer; fractions give points between tiles.
	/// </summary>
	public Geometry.CGPoint positionOfTile(float row, float column)
	{
		return Geometry.ccp((row - column + columns - 1) * tileXOffset, (columns - 1 - row - column) * tileYOffset);
	}

	public IsoTile getTileAt(int x, int y)
	{
		if (x < 0 || y < 0 || x >= rows || y >= columns)
		{
			return null;
		}
		return containerRows[x][y];
	}

	/// <summary>
	/// The tile whose diamond holds point p; null outside the map.
	/// </summary>
	public IsoTile getTileAtPoint(Geometry.CGPoint p)
	{
		// Inverse of positionOfTile: u = row - column, v = row + column.
		float u = p.x / tileXOffset - (columns - 1);
		float v = (columns - 1) - p.y / tileYOffset;
		return getTileAt(Mathf.RoundToInt((u + v) / 2), Mathf.RoundToInt((v - u) / 2));
	}

	/// <summary>
	/// True when p lies inside the map's diamond.
	/// </summary>
	public bool containsPoint(Geometry.CGPoint p)
	{
		Geometry.CGPoint centre = Geometry.ccp((boundaryPoints.left.x + boundaryPoints.right.x) / 2, (boundaryPoints.top.y + boundaryPoints.bottom.y) / 2);
		float halfWidth = (boundaryPoints.right.x - boundaryPoints.left.x) / 2 + tileXOffset;
		float halfHeight = (boundaryPoints.top.y - boundaryPoints.bottom.y) / 2 + tileYOffset;
		return Mathf.Abs(p.x - centre.x) / halfWidth + Mathf.Abs(p.y - centre.y) / halfHeight <= 1;
	}

	/// <summary>
	/// Lower on the screen draws in front: the z-order grows as y falls. It is 0 at
	/// y = -YVALUE_FOR_MAX_Z (900, above the largest map's top tile) and 1800 at YVALUE_FOR_MAX_Z,
	/// so the iso UI can use it as an NGUI depth. x does not change the order.
	/// </summary>
	public float getZOrderForLoc(float x, float y)
	{
		return -YVALUE_FOR_MAX_Z - y;
	}

	/// <summary>
	/// The tile (x, y) of the path-finding grid; the normal grid is the map's own tiles.
	/// </summary>
	public IsoTile getAStarTileAt(float x, float y, int grid)
	{
		return getTileAt((int)x, (int)y);
	}

	public IsoTile getAStarTileAtScreenPosition(Geometry.CGPoint p)
	{
		return getTileAtPoint(p);
	}

	/// <summary>
	/// True when obj, size tiles a side from tile (x, y), fits inside the map without standing on
	/// another object of its kind: floors do not share tiles with floors, nor other objects with
	/// other objects, unless one of the two allows overlapping. obj's own tiles do not count.
	/// </summary>
	public bool canPlace(IsoObject obj, int x, int y, int size)
	{
		mIsoObjectExt model = obj.userData as mIsoObjectExt;
		for (int row = x; row < x + size; row++)
		{
			for (int column = y; column < y + size; column++)
			{
				IsoTile tile = getTileAt(row, column);
				if (tile == null)
				{
					return false;
				}
				foreach (IsoObject other in tile.objects)
				{
					mIsoObjectExt otherModel = other.userData as mIsoObjectExt;
					if (other != obj && otherModel.IsGroundTile == model.IsGroundTile && !otherModel.IsOverlapAllowed && !model.IsOverlapAllowed)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Records obj on the tiles of its footprint (occupy) or takes it off them.
	/// </summary>
	public void occupy(IsoObject obj, bool occupy)
	{
		for (int row = (int)obj.locationOnMap.x; row < obj.locationOnMap.x + obj.size; row++)
		{
			for (int column = (int)obj.locationOnMap.y; column < obj.locationOnMap.y + obj.size; column++)
			{
				IsoTile tile = getTileAt(row, column);
				if (tile == null)
				{
					continue;
				}
				tile.objects.Remove(obj);
				if (occupy)
				{
					tile.objects.Add(obj);
				}
			}
		}
	}
}
