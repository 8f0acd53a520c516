/*
 * Sends the account recovery and pin-by-email requests through cServer and turns the responses
 * into calls on cRecoverAccountDialog. Each response handler first hides the loader that
 * cRecoverAccountDialog showed before the request, then picks a dialog from the error fields in
 * the response. A successful recovery replaces the stored identity: it clears player prefs and
 * refills them from the ids the server returned.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class cRecoverAccountDialogServer : Singleton<cRecoverAccountDialogServer>
{
    private const string RECOVER_ACCOUNT_URL_STRING = "gu/f/";
    private const string EMAIL_PIN_URL_STRING = "recover_email/f/";

    protected cRecoverAccountDialogServer()
    {
    }

    public void RecoverAccount(string username, string recoveryPin)
    {
        // The pin becomes part of the request path, while the name and current unique id go in the
        // POST body.
        string postfix = RECOVER_ACCOUNT_URL_STRING + recoveryPin;

        Dictionary<string, string> requestData = new Dictionary<string, string>();
        requestData.Add("player_name", username);
        requestData.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(postfix,
                                                 requestData,
                                                 RecoverAccountComplete,
                                                 RecoverAccountFailed,
                                                 kServer.REQUEST_TYPE.None,
                                                 false);
    }

    public void RecoverAccountComplete(Dictionary<string, object> responseDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        // Only the value 5003 counts as failure; a missing field or any other value takes the
        // success branch.
        string errorCode = GenericHelper.GetString("i10", responseDict);
        if (errorCode != null && errorCode.Equals("5003"))
        {
            Singleton<cRecoverAccountDialog>.Instance.ShowInvalidNameOrPinDialog();
        }
        else
        {
            Singleton<cData>.Instance.GameData.StartGameTicker = false;
            
            // IsExistingPlayer is read before ClearPrefs and written back afterwards so that it
            // survives the reset.
            bool isExistingPlayer = Singleton<cPlayerPrefs>.Instance.IsExistingPlayer;

            Singleton<cPlayerPrefs>.Instance.ClearPrefs();

            // The new ids go into GameData first and are then copied into prefs with the current
            // catalog version. Setup and tutorial are marked complete before SavePrefs.
            Singleton<cData>.Instance.GameData.UniqueId = GenericHelper.GetString("i29", responseDict);
            Singleton<cData>.Instance.GameData.DeviceId = GenericHelper.GetString("i3308", responseDict);

            Singleton<cPlayerPrefs>.Instance.DeviceID = Singleton<cData>.Instance.GameData.DeviceId;
            Singleton<cPlayerPrefs>.Instance.UniqueID = Singleton<cData>.Instance.GameData.UniqueId;
            Singleton<cPlayerPrefs>.Instance.CatalogVersion = Singleton<cData>.Instance.GameData.CatalogVersion;
            Singleton<cPlayerPrefs>.Instance.IsSetupComplete = true;

            Singleton<cPlayerPrefs>.Instance.IsExistingPlayer = isExistingPlayer;
            Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted = true;
            Singleton<cPlayerPrefs>.Instance.SavePrefs();

            Singleton<cRecoverAccountDialog>.Instance.ShowAccountRecoveredDialog();
        }        
    }

    public void RecoverAccountFailed()
    {
    }

    public void EmailPin(string emailID)
    {
        // The current unique id and the email address are appended to the path as they are,
        // separated by a slash.
        string postfix = EMAIL_PIN_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + emailID;

        Singleton<cServer>.Instance.SendGetRequest(postfix,
                                                 EmailPinComplete,
                                                 EmailPinFailed,
                                                 kServer.REQUEST_TYPE.None,
                                                 false);
    }

    public void EmailPinComplete(Dictionary<string, object> responseDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        string fetalError = GenericHelper.GetString("i693", responseDict);
        string errorCode = GenericHelper.GetString("i692", responseDict);

        // The i693 field is checked before i692, so when both hold 5002 the internal server error
        // wins. If neither holds it, the pin counts as emailed.
        if (fetalError != null && fetalError.Equals("5002"))
        {
            Singleton<cRecoverAccountDialog>.Instance.ShowInternalServerErrorDialog();
        }
        else if(errorCode != null && errorCode.Equals("5002"))
        {
            Singleton<cRecoverAccountDialog>.Instance.ShowInvalidEmailDialog();
        }
        else
        {
            Singleton<cRecoverAccountDialog>.Instance.ShowPinEmailedDialog();
        }
    }

    public void EmailPinFailed()
    {

    }
}
