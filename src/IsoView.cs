using UnityEngine;

/// <summary>
/// The iso map's drawing: its layers under the world's iso layer (theme props and shading,
/// borders, the objects with the denizens, and popups on top), the edges of the diamond that the
/// backgrounds are built from, and one tap target per tile under the world's tiles object.
/// </summary>
public class IsoView
{
	public IsoMap theIsoMap { get; private set; }

	public CCSprite isoShadeLayer;
	public CCSprite isoBorderLayer;
	/// <summary>
	/// The map's objects and the denizens, ordered by their z-order.
	/// </summary>
	public CCSprite isoPropsLayer;
	public CCSprite isoPopupLayer;

	public float xMid { get; set; }
	public float xLeftInner { get; set; }
	public float xLeftOuter { get; set; }
	public float xRightInner { get; set; }
	public float xRightOuter { get; set; }
	public float yTop { get; set; }
	public float yTopInner { get; set; }
	public float yBot { get; set; }
	public float yBotInner { get; set; }

	public Transform leftBoundaryPoint { get; set; }
	public Transform rightBoundaryPoint { get; set; }
	public Transform topBoundaryPoint { get; set; }
	public Transform bottomBoundaryPoint { get; set; }

	/// <summary>
	/// Z-orders of the layers; objects order among themselves inside theirs.
	/// </summary>
	private const int Z_SHADE = 0;
	private const int Z_BORDER = 1;
	private const int Z_PROPS = 2;
	private const int Z_POPUP = 10000;

	public IsoView(IsoMap isoMap)
	{
		theIsoMap = isoMap;
		CCSprite root = gState.world.isoLayer.GetComponent<CCSprite>() ?? gState.world.isoLayer.AddComponent<CCSprite>();
		isoShadeLayer = CCSprite.asANode("isoShadeLayer");
		root.addChild(isoShadeLayer, Z_SHADE);
		isoBorderLayer = CCSprite.asANode("isoBorderLayer");
		root.addChild(isoBorderLayer, Z_BORDER);
		isoPropsLayer = CCSprite.asANode("isoPropsLayer");
		root.addChild(isoPropsLayer, Z_PROPS);
		isoPopupLayer = CCSprite.asANode("isoPopupLayer");
		root.addChild(isoPopupLayer, Z_POPUP);
		// The diamond's middle goes to the origin, where CenterBackground puts the background's.
		gState.world.isoLayer.transform.localPosition = new Vector3(-(theIsoMap.columns - 1) * theIsoMap.tileXOffset, 0, 0);
		gState.world.tiles.transform.localPosition = gState.world.isoLayer.transform.localPosition;
		createTileTargets();
	}

	/// <summary>
	/// One object per tile, named "tile_row_column", that takes taps for the gesture controller.
	/// </summary>
	private void createTileTargets()
	{
		foreach (System.Collections.Generic.List<IsoTile> row in theIsoMap.containerRows)
		{
			foreach (IsoTile tile in row)
			{
				GameObject target = new GameObject("tile_" + tile.xIndex + "_" + tile.yIndex);
				target.transform.parent = gState.world.tiles.transform;
				target.transform.localPosition = new Vector3(tile.position.x, tile.position.y, 0);
				target.layer = kIso.ISO_LAYER_ID;
				target.AddComponent<BoxCollider>().size = new Vector3(theIsoMap.tileXOffset * 2, theIsoMap.tileYOffset * 2, 0);
				UIEventListener.Get(target).onClick = gState.world.gestureController.TileTapped;
			}
		}
	}

	/// <summary>
	/// Takes everything the map drew off the world: layers, shading, background tiles and tap
	/// targets.
	/// </summary>
	public void destroy()
	{
		foreach (Transform parent in new Transform[] { gState.world.isoLayer.transform, gState.world.background.transform, gState.world.tiles.transform })
		{
			foreach (Transform child in parent)
			{
				child.parent = null;
				// Deactivated at once, so nothing on the map (a denizen's walk) goes on till the end of the frame.
				child.gameObject.SetActive(false);
				Object.Destroy(child.gameObject);
			}
		}
		theIsoMap.backgroundTiles.Clear();
	}
}
