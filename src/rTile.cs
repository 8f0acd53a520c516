using UnityEngine;

/// <summary>
/// Inspector-assigned references of one path tile of the hub (quest) map.
/// </summary>
public class rTile : MonoBehaviour
{
	/// <summary>
	/// Position of the tile along the completed path.
	/// </summary>
	public int pathTileNumber { get; set; }

	/// <summary>
	/// The job (quest) the tile stands for; 1 is the tutorial's job.
	/// </summary>
	public int jobNumber;

	/// <summary>
	/// The tile's place on the hub map grid.
	/// </summary>
	public Vector2 tileCoordinates;

	public UIButton tileButton;

	public UISprite jobLockedWatermark;

	public UISprite jobCompletedWatermark;

	public UISprite jobUnlockedWatermark;
}
