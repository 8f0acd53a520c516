/*
 * Holds the registration dialog's labels, avatar selection glows and title texture as public
 * fields that Unity serializes, so they are assigned in the editor.
 */
using UnityEngine;
using GameServerCommunication;

public class rRegisterNameDialog : MonoBehaviour {

	public UILabel usernameInputField;
	public UILabel invalidUsernameLabel;
	public UILabel selectAvatarLabel;
	public UILabel avatarNotSelectedLabel;
	public UILabel alreadyHaveAccountLabel;
	public UILabel okBtnLabel;
	public UILabel recoverBtnLabel;
	public GameObject maleSelectionGlow;
	public GameObject femaleSelectionGlow;
	public UITexture gameName;
}
