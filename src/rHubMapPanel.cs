using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector-assigned references of the hub (quest) map panel.
/// </summary>
public class rHubMapPanel : MonoBehaviour
{
	public NGUIPinchAndZoom pivot;

	public NGUIPinchAndZoom backgroundPivot;

	public UIWidget mapBackground;

	public UIWidget isoTilesContainer;

	public UIWidget cloudContainer;

	/// <summary>
	/// The character walking along the path tiles.
	/// </summary>
	public UISprite character;

	public UISprite rewardChest;

	public UISprite targetTileArrows;

	public GameObject questIsoProgressBar;

	/// <summary>
	/// The effect prefab shown when energy is spent on a job.
	/// </summary>
	public GameObject energyFX;

	/// <summary>
	/// The path tiles in walking order, each with an rTile.
	/// </summary>
	public List<GameObject> completePathList;
}
