/*
 * Labels, texture and close button on the image dialog prefab; cCommonDialogWithImage fills them
 * and toggles them when it shows the dialog.
 */
using UnityEngine;

public class rCommonDialogWithImage : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel textLabel;
	public UILabel buttonTextLabel;
	public UILabel imageDataLabel;
	public UITexture imageTexture;
	public UIButton closeButton;
}
