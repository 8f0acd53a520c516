/*
 * Shows the first-time name and avatar screen and sends a valid choice to the server. Open
 * instantiates the RegisterNameDialog prefab under the HUD camera and calls Init, which localizes
 * labels, caps the input length, installs a per-character filter and preselects the stored gender.
 * RegisterPlayer reads the two gender flags set by SelectMale and SelectFemale, validates the name
 * and calls cRenameDialogServer.RegisterName with the register flag set. That server class later
 * routes its outcome back here through HandleRenameResponse or one of the two error display
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;


public class cRegisterNameDialog : Singleton <cRegisterNameDialog> {

	/// <summary>
	/// At most one of these flags is true; both false means no avatar has been picked yet.
	/// </summary>
	private bool isMaleGenderSelected = false;
	private bool isFemaleGenderSelected = false;
	private rRegisterNameDialog registerNameDialogRef;

	/// <summary>
	/// Protected, so code outside the class hierarchy cannot construct it with new.
	/// </summary>
	protected cRegisterNameDialog ()
	{
	}

	/// <summary>
	/// Unlike the rename dialog, this one is not pushed on cViewStack.
	/// </summary>
	public void Open ()
	{
		GameObject registerNameDialog = Instantiate (Resources.Load ("RegisterNameDialog")) as GameObject;
		registerNameDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		registerNameDialog.transform.localPosition = Vector3.zero;
		registerNameDialog.transform.localScale = Vector3.one;
		registerNameDialogRef = registerNameDialog.GetComponent<rRegisterNameDialog> ();

		Init ();
	}

	/// <summary>
	/// Needs registerNameDialogRef set by Open; it also hides both error labels, so each Init
	/// starts with no message shown.
	/// </summary>
	public void Init ()
	{
		registerNameDialogRef.usernameInputField.GetComponent<UIInput> ().onValidate = CheckPlayerNameValidation;
		Singleton<cLocale>.Instance.SetLocalTexture ("KEY_IMG_GAME_NAME", registerNameDialogRef.gameName, true);
		registerNameDialogRef.usernameInputField.GetComponent<UIInput> ().defaultText = Singleton<cLocale>.Instance.GetString ("KEY_WHATS_YOUR_NAME");
		Singleton<cLocale>.Instance.SetLabelString ("KEY_SELECT_YOUR_AVATAR", registerNameDialogRef.selectAvatarLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_OK", registerNameDialogRef.okBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ALREADY_HAVE_ACCOUNT", registerNameDialogRef.alreadyHaveAccountLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_RECOVER", registerNameDialogRef.recoverBtnLabel);
		// Typed text stops at MaximumUsernameLength, and RegisterPlayer checks the same limit
		// again.
		registerNameDialogRef.usernameInputField.GetComponent<UIInput> ().characterLimit = Singleton<cData>.Instance.GameData.MaximumUsernameLength;

		NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, false);
		NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, false);

		// Preselects the avatar from the stored gender: 1 selects male and 2 female, while any
		// other value leaves both flags false and both glows hidden.
		if (Singleton<cData>.Instance.PlayerData.Gender == 1) {
			SelectMale ();
		} else if (Singleton<cData>.Instance.PlayerData.Gender == 2) {
			SelectFemale ();
		} else {
			NGUITools.SetActive (registerNameDialogRef.maleSelectionGlow.gameObject, false);
			NGUITools.SetActive (registerNameDialogRef.femaleSelectionGlow.gameObject, false);
		}

	}

	public void SelectMale ()
	{
		isMaleGenderSelected = true;
		isFemaleGenderSelected = false;

		NGUITools.SetActive (registerNameDialogRef.maleSelectionGlow.gameObject, true);
		NGUITools.SetActive (registerNameDialogRef.femaleSelectionGlow.gameObject, false);
	}

	public void SelectFemale ()
	{
		isMaleGenderSelected = false;
		isFemaleGenderSelected = true;

		NGUITools.SetActive (registerNameDialogRef.maleSelectionGlow.gameObject, false);
		NGUITools.SetActive (registerNameDialogRef.femaleSelectionGlow.gameObject, true);
	}

	/// <summary>
	/// UIInput onValidate callback: returning '\0' makes the input drop the typed character, so any
	/// character in the helper's special set is rejected and every other one passes unchanged.
	/// </summary>
	public char CheckPlayerNameValidation (string text, int charIndex, char addedChar)
	{
		string specialCharacters = GenericHelper.GetSpecialCharacters ();
		
		if (specialCharacters.Contains (addedChar.ToString ())) {
			return '\0';
		} else {
			return addedChar;
		}
	}

	/// <summary>
	/// Checks run in a fixed order and show at most one message: placeholder text first, then the
	/// success case, then length, then a missing avatar. A name of the wrong length with no avatar
	/// therefore reports only the length. With limits 3 and 12, lengths 3 to 12 pass while 2 or 13
	/// fail, since the upper test is length &lt; 13.
	/// </summary>
	public void RegisterPlayer ()
	{

		if (Singleton<cTutorial>.Instance.IsTutorialMode ()) {
			Singleton<cAnalytics>.Instance.LogEvent ("Tut:20 Tap Create Account");
		}
		// Text equal to the localized placeholder counts as no name, even when the player typed
		// exactly that text.
		if (registerNameDialogRef.usernameInputField.text.Equals (registerNameDialogRef.usernameInputField.GetComponent<UIInput> ().defaultText)) {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_PLAYERNAME_NOT_ENTERED", registerNameDialogRef.invalidUsernameLabel);
			NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, true);
			NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, false);
		} else if (registerNameDialogRef.usernameInputField.text.Length >= Singleton<cData>.Instance.GameData.MinimumUsernameLength &&
				registerNameDialogRef.usernameInputField.text.Length < (Singleton<cData>.Instance.GameData.MaximumUsernameLength + 1) &&
				(isMaleGenderSelected || isFemaleGenderSelected)) {
			// Maps the selection to the value sent to the server: 1 for male, 2 for female.
			int gender = 0;
			if (isMaleGenderSelected) {
				gender = 1;
			} else if (isFemaleGenderSelected) {
				gender = 2;
			}
			// Round-trips the text through UTF-8; valid text comes back unchanged, while unpaired
			// surrogates come back as replacement characters.
			byte[] buffer = System.Text.Encoding.UTF8.GetBytes (registerNameDialogRef.usernameInputField.text);
			string convertedUsername = System.Text.Encoding.UTF8.GetString (buffer, 0, buffer.Length);
			// RegisterNameComplete in cRenameDialogServer hides this loader when the reply
			// arrives.
			Singleton<SNSLoader>.Instance.Show ();
			// The true flag makes cRenameDialogServer route the reply to this dialog rather than
			// to cRenameDialog.
			Singleton<cRenameDialogServer>.Instance.RegisterName (convertedUsername, gender, true);
		} else if (registerNameDialogRef.usernameInputField.text.Length < Singleton<cData>.Instance.GameData.MinimumUsernameLength ||
				registerNameDialogRef.usernameInputField.text.Length >= (Singleton<cData>.Instance.GameData.MaximumUsernameLength + 1)) {
			Dictionary<string, string> dynamicDataDictionary = new Dictionary<string, string> ();
			dynamicDataDictionary.Add ("FMT_PLAYERNAME_LOWER_LIMIT", Singleton<cData>.Instance.GameData.MinimumUsernameLength.ToString ());
			dynamicDataDictionary.Add ("FMT_PLAYERNAME_UPPER_LIMIT", Singleton<cData>.Instance.GameData.MaximumUsernameLength.ToString ());
			registerNameDialogRef.invalidUsernameLabel.text
				= Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_PLAYERNAME_CHARACTER_LIMIT", dynamicDataDictionary);
			NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, true);
			NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, false);
		} else if (!isMaleGenderSelected && !isFemaleGenderSelected) {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_AVATAR_NOT_SELECTED", registerNameDialogRef.avatarNotSelectedLabel);
			NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, false);
			NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, true);
		}
	}

	/// <summary>
	/// Called by cRenameDialogServer on success: takes the i4 sub-dictionary, passes it to
	/// UpdateUserData, copies the name and gender from it into PlayerData and the HUD, reports the
	/// finished rename to the tutorial when in tutorial mode, and destroys the dialog.
	/// </summary>
	public void HandleRenameResponse (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> renameResponseDictionary = GenericHelper.GetDictionary ("i4", responseDict);
		Singleton<cData>.Instance.UpdateUserData (renameResponseDictionary, true);
		string playerName = GenericHelper.GetString ("i31", renameResponseDictionary);
		int gender = GenericHelper.GetInt ("i3311", renameResponseDictionary);
		Singleton<cData>.Instance.PlayerData.PlayerName = playerName;
		Singleton<cData>.Instance.PlayerData.Gender = gender;
		Singleton<cHUD>.Instance.SetName (playerName);
		if (Singleton<cTutorial>.Instance.IsTutorialMode ()) {
			Singleton<cTutorial>.Instance.RenameUserCompleted ();
		}
		Close ();
	}

	/// <summary>
	/// Server-side rejections reuse the invalid-name label and hide the avatar message, so only one
	/// message is visible.
	/// </summary>
	public void ShowNameAlreadyTakenDialog ()
	{
		Singleton<cLocale>.Instance.SetLabelString ("KEY_NAME_ALREADY_TAKEN", registerNameDialogRef.invalidUsernameLabel);
		NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, true);
		NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, false);
	}

	public void ShowInvalidNameDialog ()
	{
		Singleton<cLocale>.Instance.SetLabelString ("KEY_INVALID_NAME", registerNameDialogRef.invalidUsernameLabel);
		NGUITools.SetActive (registerNameDialogRef.invalidUsernameLabel.gameObject, true);
		NGUITools.SetActive (registerNameDialogRef.avatarNotSelectedLabel.gameObject, false);
	}

	/// <summary>
	/// Opens the account recovery dialog without closing this one.
	/// </summary>
	public void RecoverPlayer ()
	{
		Singleton<cRecoverAccountDialog>.Instance.Open ();
	}

	/// <summary>
	/// Destroys the dialog instance; the reference field is left as is.
	/// </summary>
	public void Close ()
	{
		Object.Destroy (registerNameDialogRef.gameObject);
	}
}
