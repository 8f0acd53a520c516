/*
 * Lets an existing player change name and avatar, following the same steps as the register dialog.
 * Open instantiates the RenameDialog prefab, pushes it on cViewStack with Close as the callback,
 * parents it to the HUD camera and calls Init. RenameUser is an enumerator that validates the
 * input and, on success, calls cRenameDialogServer.RegisterName without the register flag, so the
 * reply comes back to HandleRenameResponse or to the error display methods here. The gender choice
 * is held in two flags that only SelectMale and SelectFemale change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class cRenameDialog : Singleton<cRenameDialog> {

	private bool isMaleGenderSelected = false;
	private bool isFemaleGenderSelected = false;
	private rRenameDialog renameDialogRef;

	protected cRenameDialog ()
	{
	}

	public void Open ()
	{
		GameObject renameDialog = Instantiate (Resources.Load ("RenameDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView (renameDialog, Close);
		renameDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		renameDialog.transform.localPosition = Vector3.zero;
		renameDialog.transform.localScale = Vector3.one;
		renameDialogRef = renameDialog.GetComponent<rRenameDialog> ();

		Init ();
	}

	/// <summary>
	/// Needs renameDialogRef set by Open; it localizes the title, placeholder and button, hides
	/// both messages, caps the length and preselects gender 1 or 2 as registration does.
	/// </summary>
	public void Init ()
	{
		renameDialogRef.usernameInputField.GetComponent<UIInput> ().onValidate = CheckPlayerNameValidation;
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CHANGE_PLAYERNAME", renameDialogRef.titleLabel);
		renameDialogRef.usernameInputField.GetComponent<UIInput> ().defaultText = Singleton<cLocale>.Instance.GetString ("KEY_ENTER_PLAYERNAME_HERE");
		Singleton<cLocale>.Instance.SetLabelString ("KEY_SELECT_YOUR_AVATAR", renameDialogRef.selectAvatarLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_OK", renameDialogRef.okBtnLabel);

		NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, false);
		NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, false);
		renameDialogRef.usernameInputField.GetComponent<UIInput> ().characterLimit = Singleton<cData>.Instance.GameData.MaximumUsernameLength;
	
		if (Singleton<cData>.Instance.PlayerData.Gender == 1) {
			SelectMale ();
		} else if (Singleton<cData>.Instance.PlayerData.Gender == 2) {
			SelectFemale ();
		} else {
			NGUITools.SetActive (renameDialogRef.maleSelectionGlow.gameObject, false);
			NGUITools.SetActive (renameDialogRef.femaleSelectionGlow.gameObject, false);
		}
	
	}

	public void SelectMale ()
	{
		isMaleGenderSelected = true;
		isFemaleGenderSelected = false;

		NGUITools.SetActive (renameDialogRef.maleSelectionGlow.gameObject, true);
		NGUITools.SetActive (renameDialogRef.femaleSelectionGlow.gameObject, false);
	}

	public void SelectFemale ()
	{
		isMaleGenderSelected = false;
		isFemaleGenderSelected = true;

		NGUITools.SetActive (renameDialogRef.maleSelectionGlow.gameObject, false);
		NGUITools.SetActive (renameDialogRef.femaleSelectionGlow.gameObject, true);
	}

	/// <summary>
	/// Same filter as registration: characters in the special set become '\0', which UIInput drops.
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
	/// Yields once before checking, so when run as a Unity coroutine the validation happens a frame
	/// after it starts. The branch order matches RegisterPlayer: placeholder, success, length, then
	/// missing avatar.
	/// </summary>
	public IEnumerator RenameUser ()
	{
		yield return null;
		if (renameDialogRef.usernameInputField.text.Equals (renameDialogRef.usernameInputField.GetComponent<UIInput> ().defaultText)) {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_PLAYERNAME_NOT_ENTERED", renameDialogRef.invalidUsernameLabel);
			NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, true);
			NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, false);
		} else if (renameDialogRef.usernameInputField.text.Length >= Singleton<cData>.Instance.GameData.MinimumUsernameLength &&
				renameDialogRef.usernameInputField.text.Length < (Singleton<cData>.Instance.GameData.MaximumUsernameLength + 1) &&
				(isMaleGenderSelected || isFemaleGenderSelected)) {
			int gender = 0;
			if (isMaleGenderSelected) {
				gender = 1;
			} else if (isFemaleGenderSelected) {
				gender = 2;
			}
			// UTF-8 round trip: valid text is unchanged, while unpaired surrogates become
			// replacement characters.
			byte[] buffer = System.Text.Encoding.UTF8.GetBytes (renameDialogRef.usernameInputField.text);
			string convertedUsername = System.Text.Encoding.UTF8.GetString (buffer, 0, buffer.Length);
			Singleton<SNSLoader>.Instance.Show ();
			// Without the register flag, cRenameDialogServer routes the reply back to this dialog.
			Singleton<cRenameDialogServer>.Instance.RegisterName (convertedUsername, gender);
		} else if (renameDialogRef.usernameInputField.text.Length < Singleton<cData>.Instance.GameData.MinimumUsernameLength ||
				renameDialogRef.usernameInputField.text.Length >= (Singleton<cData>.Instance.GameData.MaximumUsernameLength + 1)) {
			Dictionary<string, string> dynamicDataDictionary = new Dictionary<string, string> ();
			dynamicDataDictionary.Add ("FMT_PLAYERNAME_LOWER_LIMIT", Singleton<cData>.Instance.GameData.MinimumUsernameLength.ToString ());
			dynamicDataDictionary.Add ("FMT_PLAYERNAME_UPPER_LIMIT", Singleton<cData>.Instance.GameData.MaximumUsernameLength.ToString ());
			renameDialogRef.invalidUsernameLabel.text
				= Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_PLAYERNAME_CHARACTER_LIMIT", dynamicDataDictionary);
			NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, true);
			NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, false);
		} else if (!isMaleGenderSelected && !isFemaleGenderSelected) {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_AVATAR_NOT_SELECTED", renameDialogRef.avatarNotSelectedLabel);
			NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, false);
			NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, true);
		}
	}

	/// <summary>
	/// Same handling as registration, but it also refreshes the name shown by cSettings and has no
	/// tutorial step.
	/// </summary>
	public void HandleRenameResponse (Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> renameResponseDictionary = GenericHelper.GetDictionary ("i4", responseDict);
		Singleton<cData>.Instance.UpdateUserData (renameResponseDictionary, true);
		string playerName = GenericHelper.GetString ("i31", renameResponseDictionary);
		int gender = GenericHelper.GetInt ("i3311", renameResponseDictionary);
		Singleton<cData>.Instance.PlayerData.PlayerName = playerName;
		Singleton<cData>.Instance.PlayerData.Gender = gender;
		Singleton<cSettings>.Instance.UpdatePlayerName ();
		Singleton<cHUD>.Instance.SetName (playerName);
		Close ();
	}

	public void ShowNameAlreadyTakenDialog ()
	{
		Singleton<cLocale>.Instance.SetLabelString ("KEY_NAME_ALREADY_TAKEN", renameDialogRef.invalidUsernameLabel);
		NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, true);
		NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, false);
	}

	public void ShowInvalidNameDialog ()
	{
		Singleton<cLocale>.Instance.SetLabelString ("KEY_INVALID_NAME", renameDialogRef.invalidUsernameLabel);
		NGUITools.SetActive (renameDialogRef.invalidUsernameLabel.gameObject, true);
		NGUITools.SetActive (renameDialogRef.avatarNotSelectedLabel.gameObject, false);
	}

	/// <summary>
	/// Clears the reference after destroying, so any later call that needs renameDialogRef requires
	/// a new Open.
	/// </summary>
	public void Close ()
	{
		Object.Destroy (renameDialogRef.gameObject);
		renameDialogRef = null;
	}
}
