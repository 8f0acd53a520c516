/*
 * Sends a name and gender to the server and routes the reply to whichever dialog asked for it.
 * RegisterName records in isCallSentFromRegisterScreen whether the register dialog made the call,
 * builds the URL and posts the name with the unique id. RegisterNameComplete hides the loader and,
 * when the response code is "5005", passes a taken-name result, an invalid-name result or the
 * success payload to cRegisterNameDialog or cRenameDialog according to that flag.
 */
using UnityEngine;
using System.Collections.Generic;


public class cRenameDialogServer : Singleton<cRenameDialogServer> {

    private const string RENAME_URL_STRING = "rn/f/";
    /// <summary>
    /// Shared by request and reply: a second RegisterName call before the first reply arrives
    /// changes where that first reply is routed.
    /// </summary>
    private bool isCallSentFromRegisterScreen = false;

	protected cRenameDialogServer ()
	{
	}

	public void RegisterName (string username, int gender, bool isSentFromRegisterScreen = false)
	{
        isCallSentFromRegisterScreen = isSentFromRegisterScreen;
        // The gender goes into the path, e.g. gender 2 gives rn/f/2/GooglePlay.
        string rnUrl = RENAME_URL_STRING + gender + "/GooglePlay";
		Dictionary<string, string> postData = new Dictionary<string, string> ();
		postData.Add ("player_name", username);
		postData.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
		Singleton<cServer>.Instance.SendPostRequest (rnUrl, postData, RegisterNameComplete, RegisterNameFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void RegisterNameComplete (Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide ();
		string responseCode = GenericHelper.GetString ("i8", responseDict);
		// With any other code, the loader is hidden and nothing else happens.
		if (responseCode.Equals ("5005")) {
			string nameStatus = GenericHelper.GetString ("i10", responseDict);
			string invalidNameResponse = GenericHelper.GetString ("i3401", responseDict);
			// The taken-name test comes first, so the invalid-name message appears only when i10
			// is not "5002"; both values may be null and are checked before comparing.
			if (nameStatus != null && nameStatus.Equals ("5002")) {
				OpenNameAlreadyTakenDialog ();
			} else if (invalidNameResponse != null && invalidNameResponse.Equals ("5002")) {
                OpenInvalidNameDialog();
			} else {
				// On success the response also goes to cOffers, and the HUD checks for an offer to
				// show.
				HandleResponse (responseDict);
				Singleton<cOffers>.Instance.AddOffer (responseDict);
				Singleton<cHUD>.Instance.CheckAndShowOffer ();
			}
		}
	}

    private void OpenNameAlreadyTakenDialog ()
    {
        if (isCallSentFromRegisterScreen) {
			Singleton<cRegisterNameDialog>.Instance.ShowNameAlreadyTakenDialog ();
		} else {
			Singleton<cRenameDialog>.Instance.ShowNameAlreadyTakenDialog ();
		}
    }

    private void OpenInvalidNameDialog ()
    {
        if (isCallSentFromRegisterScreen) {
			Singleton<cRegisterNameDialog>.Instance.ShowInvalidNameDialog ();
		} else {
			Singleton<cRenameDialog>.Instance.ShowInvalidNameDialog ();
		}
    }

    private void HandleResponse (Dictionary<string, object> responseDict)
    {
        if (isCallSentFromRegisterScreen) {
			Singleton<cRegisterNameDialog>.Instance.HandleRenameResponse (responseDict);
		} else {
			Singleton<cRenameDialog>.Instance.HandleRenameResponse (responseDict);
		}
    }

	public void RegisterNameFailed ()
	{

	}
}
