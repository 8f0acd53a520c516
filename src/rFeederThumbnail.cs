/*
 * Holds the mask, image, default image and glow widgets of one feeder thumbnail.
 */
using UnityEngine;

public class rFeederThumbnail : MonoBehaviour {
	public UITexture feederMask;
	public UITexture feederImage;
	public UISprite feederDefaultImage;
	public UISprite feederGlow;
}
