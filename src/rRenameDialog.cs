/*
 * Holds the rename dialog's labels, avatar selection glows and close button as serialized public
 * fields for controller code to read.
 */
using UnityEngine;

public class rRenameDialog : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel usernameInputField;
	public UILabel invalidUsernameLabel;
	public UILabel selectAvatarLabel;
	public UILabel avatarNotSelectedLabel;
	public UILabel okBtnLabel;
	public GameObject maleSelectionGlow;
	public GameObject femaleSelectionGlow;
	public UIButton crossButton;

	protected rRenameDialog() {
	}
}
