using UnityEngine;

/// <summary>
/// Passes a tap on a path tile of the hub map to cHubMapPanel, which walks the character to the
/// tile; on arrival the lower HUD shows the tile's quest, if it has one.
/// </summary>
public class eTile : MonoBehaviour
{
	public void OnClick()
	{
		rTile tileRef = gameObject.GetComponent<rTile>();
		Singleton<cHubMapPanel>.Instance.WalkCharacter(tileRef.pathTileNumber);
	}
}
