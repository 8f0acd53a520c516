/*
 * Label and background references that cHudInfo fills and sizes for its dialog.
 */
using UnityEngine;

public class rHudInfo : MonoBehaviour {

	public UILabel title;

	public UILabel shorDesc;

	public UILabel longDesc;

	public UITexture bgImage;
}
