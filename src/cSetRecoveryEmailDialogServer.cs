/*
 * Sends the recovery-email registration as a GET request and routes the reply back to
 * cSetRecoveryEmailDialog. registerEmail shows the loader and builds the request path.
 * EmailRegistrationComplete hides the loader, reads four response flags and picks exactly one
 * outcome dialog. EmailRegistrationFailed reports a failed request.
 */
using System.Collections.Generic;

public class cSetRecoveryEmailDialogServer : Singleton<cSetRecoveryEmailDialogServer>
{
    private const string REGISTER_EMAIL_URL_STRING = "register_email/f/";

    protected cSetRecoveryEmailDialogServer() {}

    public void registerEmail(string emailID, string overrideExistingEmail)
    {
        Singleton<SNSLoader>.Instance.Show();
        string urlString = REGISTER_EMAIL_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + emailID
                            + "/" + overrideExistingEmail + "/" + Singleton<cLocale>.Instance.userLanguage;

        // The two callbacks receive the parsed response dictionary or the failure.
        Singleton<cServer>.Instance.SendGetRequest(urlString, EmailRegistrationComplete, EmailRegistrationFailed, kServer.REQUEST_TYPE.None, false);
    }

    public void EmailRegistrationComplete(Dictionary<string, object> responseDict)
    {
        string overrideExistingEmailFlag = GenericHelper.GetString("i692", responseDict);
        string internalServerErrorFlag = GenericHelper.GetString("i693", responseDict);
        string anotherEmailRegisteredFlag = GenericHelper.GetString("i3314", responseDict);
        string emailAlreadyRegisteredFlag = GenericHelper.GetString("i3319", responseDict);

        // The loader is hidden before branching, so it goes away for every outcome of a completed
        // request.
        Singleton<SNSLoader>.Instance.Hide();

        // Flags are tested in a fixed order, and the first one equal to "5002" wins; a missing
        // flag reads as null and counts as not set. If both i3319 and i692 are "5002", only the
        // already-registered dialog appears. If no flag matches, success is reported.
        if (emailAlreadyRegisteredFlag != null && emailAlreadyRegisteredFlag.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowThisEmailAlreadyRegisteredDialog();
        }
        else if (overrideExistingEmailFlag != null && overrideExistingEmailFlag.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowInvalidEmailDialog();
        }
        else if (internalServerErrorFlag != null && internalServerErrorFlag.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowInternalServerErrorDialog();
        }
        else if (anotherEmailRegisteredFlag != null && anotherEmailRegisteredFlag.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowAnotherEmailRegisteredDialog();
        }
        else
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowEmailSuccessfullyRegisteredDialog();
        }
    }

    public void EmailRegistrationFailed()
    {
        // Shows an error but does not close the dialog, so the user can retry.
        Singleton<cSetRecoveryEmailDialog>.Instance.ShowUnableToRegisterEmailDialog();
    }
}
