using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map's tiles as Tile components see them, on the world's tiles object: the map's size, the
/// place of a tile, and which tiles each Tile covers.
/// </summary>
public class isoTiles : MonoBehaviour
{
	public static int totalColumns
	{
		get { return Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap.columns; }
	}

	public static int totalRows
	{
		get { return Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap.rows; }
	}

	/// <summary>
	/// The Tile covering each map tile.
	/// </summary>
	private Dictionary<IsoTile, Tile> references = new Dictionary<IsoTile, Tile>();

	public Vector3 getPositionOfTile(int x, int y)
	{
		Geometry.CGPoint position = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap.positionOfTile(x, y);
		return new Vector3(position.x, position.y, 0);
	}

	public void addReferenceFor(Tile tile)
	{
		foreach (IsoTile covered in coveredTiles(tile))
		{
			references[covered] = tile;
		}
	}

	public void removeReferenceFor(Tile tile)
	{
		foreach (IsoTile covered in coveredTiles(tile))
		{
			if (references.ContainsKey(covered) && references[covered] == tile)
			{
				references.Remove(covered);
			}
		}
	}

	private List<IsoTile> coveredTiles(Tile tile)
	{
		List<IsoTile> covered = new List<IsoTile>();
		IsoMap map = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
		for (int x = (int)tile.positionOnMap.x; x < tile.positionOnMap.x + tile.size.x; x++)
		{
			for (int y = (int)tile.positionOnMap.y; y < tile.positionOnMap.y + tile.size.y; y++)
			{
				if (map.getTileAt(x, y) != null)
				{
					covered.Add(map.getTileAt(x, y));
				}
			}
		}
		return covered;
	}
}
