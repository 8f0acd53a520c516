/*
 * Parts of one champion slot thumbnail: localized slot name and dimming overlay.
 */
using UnityEngine;

public class rChampionThumbnail : MonoBehaviour
{
	public UILabel championName;

	public UISprite disablingForeground;
}
