/*
 * Validates every server reply before its data reaches callers, and reports client-side failures.
 * GetValidatedDictionary runs a chain of checks that share response, responseDict,
 * transactionResult and errorCode. The first check that fails shows the matching dialog and
 * records errorType and errorResponse; after that, connectionError is raised, the error is logged
 * unless suppressed, and null is returned. DownloadImageError and RequestTimeOut raise errors
 * outside that chain. LogError sends reports to the HTTP error log and, on Android or iOS, to the
 * crash-reporting plugin.
 */
using System.Collections.Generic;
using UnityEngine;
using fastJSON;
using GameServerCommunication;

public class cErrorHandler : Singleton<cErrorHandler>
{
    private Dictionary<string, object> responseDict;
    private bool transactionResult;
    private WWW response;
    private string errorCode;

    /// <summary>
    /// Metadata names for LogError, matched by index to its values array, so both must keep four
    /// entries in the same order.
    /// </summary>
    public string[] keys = new string[] { "UserID", "Store", "ClientVersion", "ErrorCode"};

    public string errorResponse = string.Empty;
    /// <summary>
    /// While true, cServer drops new requests; an Ok dialog or cServer.RetryRequest clears it.
    /// </summary>
    public bool connectionError;
    public bool deviceError;

    public delegate void RetryRequestDelegate();
    /// <summary>
    /// Set by cServer for retry requests; when present, HTTP errors offer Retry instead of
    /// Reconnect.
    /// </summary>
    public RetryRequestDelegate retryRequestDelegate;

    public kServer.ErrorType errorType;
    public string errorUrl;

    /// <summary>
    /// Suppresses logging for the next failed validation only; it is reset right after that
    /// validation.
    /// </summary>
    public bool ignoreErrorLog;

	
	public Dictionary<string, object> GetValidatedDictionary(WWW www)
    {
        response = www;

        // Order matters. The || chain stops at the first failure, and WWWisNull runs before
        // anything reads response. DeserializeError fills responseDict, HashServerError sets
        // transactionResult and errorCode for the code checks, and TransactionError comes last as
        // the catch-all for any unsuccessful result.
        if (WWWisNull() || HttpError() || TextIsNull() || HashClientError() || DeserializeError()
            || HashServerError() || SessionIdError() || DeviceIdError() || UserNotFoundError() || SmartError() || BannedFlag() || MaintainanceFlag()
            || NotEnoughMoney() || TransactionError())
        {
            connectionError = true;
            if(!ignoreErrorLog)
            {
            errorUrl = response.url;
                Singleton<cData>.Instance.GameData.StartGameTicker = false;
                // The request URL goes in as the log string and the reply body or error text as
                // the stack trace.
                LogError(errorUrl, errorResponse, errorType.ToString());
            }
            
            ignoreErrorLog = false;
            WebView.CloseWebView();
            return null;
        }

        return responseDict;
    }

    bool WWWisNull()
    {
        // True when response is null, since is yields false for null.
        if (response is WWW == false)
        {
            Singleton<cErrorDialog>.Instance.ShowWWWIsNull(cErrorDialog.Action.Reconnect, "C-3");
            errorType = kServer.ErrorType.C_WWWIsNull;
            return true;
        }
        else
        {
            return false;
        }        
    }

    bool HttpError()
    {
        if (response.error != null && !string.IsNullOrEmpty(response.error))
        {
            // Each HTTP error flips the stored RequestToDNS preference and saves it, so
            // consecutive failures alternate its value.
            Singleton<cPlayerPrefs>.Instance.RequestToDNS = !Singleton<cPlayerPrefs>.Instance.RequestToDNS;
            Singleton<cPlayerPrefs>.Instance.SavePrefs();

            if (retryRequestDelegate == null)
                Singleton<cErrorDialog>.Instance.ShowHttpError(cErrorDialog.Action.Reconnect, "C-4");
            else
                Singleton<cErrorDialog>.Instance.ShowHttpError(cErrorDialog.Action.Retry, RetryRequest, "C-4");
            errorType = kServer.ErrorType.C_HttpError;
            errorResponse = response.error;
            return true;
        }

        return false;
    }

    bool TextIsNull()
    {
        if (string.IsNullOrEmpty(response.text))
        {
            Singleton<cErrorDialog>.Instance.ShowTextIsNull(cErrorDialog.Action.Reconnect, "C-5");
            errorType = kServer.ErrorType.C_TextNull;
            return true;
        }

        return false;
    }

    bool HashClientError()
    {
        if (!Singleton<cServerHelper>.Instance.ValidateData(response.text))
        {
            Singleton<cErrorDialog>.Instance.ShowHashClientError(cErrorDialog.Action.Reconnect, "C-1");
            errorType = kServer.ErrorType.C_HashError;
            errorResponse = response.text;
            return true;
        }

        return false;
    }

    bool DeserializeError()
    {        
        errorUrl = response.url;
        errorResponse = response.text;
        // The as cast also yields null when the reply parses to something other than a JSON
        // object, such as an array.
        responseDict = fastJSON.JSON.Parse(errorResponse) as Dictionary<string, object>;

        if (responseDict == null)
        {
            Singleton<cErrorDialog>.Instance.ShowDeserializeError(cErrorDialog.Action.Reconnect, "C-2");
            errorType = kServer.ErrorType.C_InvalidJason;
            return true;
        }

        return false;
    }

    bool HashServerError()
    {
        // A reply counts as successful only when i8 reads "5005". For example, i8 = 5004 with s2 =
        // "E-45" gets past the hash, session, device, user, smart, ban and maintenance checks and
        // is caught by NotEnoughMoney.
        transactionResult = GenericHelper.GetStringFromDictionary(responseDict, "i8").ToString().Equals("5005");
        errorCode = GenericHelper.GetStringFromDictionary(responseDict, "s2");

        if (!transactionResult && errorCode != null && errorCode.Equals("E-166"))
        {
            Singleton<cErrorDialog>.Instance.ShowHashServerError(cErrorDialog.Action.Reconnect, "E-166");
            errorType = kServer.ErrorType.S_HashError;
            errorResponse = response.text;
            return true;
        }

        return false;
    }

    bool SessionIdError()
    {

        if (!transactionResult && errorCode != null && errorCode.Equals("E-238"))
        {
            // deviceError marks session or device failures, which open the welcome-back view
            // rather than an error dialog.
            deviceError = true;
            Singleton<cErrorDialog>.Instance.ShowSessionIdError(cErrorDialog.Action.Reconnect);
            errorType = kServer.ErrorType.S_InvalidSession;
            errorResponse = response.text;
            return true;
        }

        return false;
    }
    bool DeviceIdError()
    {
        if (!transactionResult && errorCode != null && errorCode.Equals("E-239"))
        {
            deviceError = true;
            Singleton<cErrorDialog>.Instance.ShowDeviceIdError(cErrorDialog.Action.Reconnect);
            errorType = kServer.ErrorType.S_InvalidDevice;
            errorResponse = response.text;
            return true;
        }
        return false;
    }

    bool UserNotFoundError()
    {

        if (!transactionResult && errorCode != null && errorCode.Equals("E-3"))
        {
            Singleton<cErrorDialog>.Instance.ShowUserNotFoundError(cErrorDialog.Action.Reconnect, "E-3");
            errorType = kServer.ErrorType.S_InvalidUser;
            errorResponse = response.text;
            return true;
        }
        return false;
    }
	
	
	    bool SmartError()
    {
        if (!transactionResult && errorCode != null && errorCode.Equals("5023"))
        {
			cErrorDialog.Action errorAction = cErrorDialog.Action.Reconnect;
            // s6 picks the button: quit, reconnect or continue; a missing or other value keeps
            // Reconnect. The s3 text is shown as given, not localized.
            if (GenericHelper.GetStringFromDictionary(responseDict, "s6") == "quit")
            {
                errorAction = cErrorDialog.Action.Quit;
            }
            else if (GenericHelper.GetStringFromDictionary(responseDict, "s6") == "reconnect")
            {
                errorAction = cErrorDialog.Action.Reconnect;
            }
			
            else if (GenericHelper.GetStringFromDictionary(responseDict, "s6") == "continue")
            {
                errorAction = cErrorDialog.Action.Ok;
            }
			
            Singleton<cErrorDialog>.Instance.ShowSmartError(errorAction,
                GenericHelper.GetStringFromDictionary(responseDict, "s3"));
            errorType = kServer.ErrorType.S_SmartError;
            errorResponse = response.text;
            return true;
        }
        return false;
    }
	
    bool TransactionError()
    {
        // Runs last, so it catches any unsuccessful reply whose s2 matched none of the specific
        // codes, and shows it as C-8.
        if (!transactionResult)
        {
            Singleton<cErrorDialog>.Instance.ShowTransactionError(cErrorDialog.Action.Reconnect, "C-8");
            errorType = kServer.ErrorType.C_InvalidTransaction;
            errorResponse = response.text;
            return true;
        }
        return false;
    }


    bool NotEnoughMoney()
    {

        if (!transactionResult && errorCode != null && errorCode.Equals("E-45"))
        {
            Singleton<cErrorDialog>.Instance.ShowNotEnoughMoney(cErrorDialog.Action.Reconnect, "E-45");
            errorType = kServer.ErrorType.S_NotEnoughMoney;
            errorResponse = response.text;
            return true;
        }

        return false;
    }
	
    bool MaintainanceFlag()
    {

        if (!transactionResult && errorCode != null && errorCode.Equals("E-187"))
        {
            // Uses the separate maintenance dialog, not cErrorDialog.
            Singleton<cMaintenanceDialogView>.Instance.ShowMaintenanceDialog();
            errorType = kServer.ErrorType.S_ServerOffline;
            errorResponse = response.text;
            return true;
        }

        return false;
    }


    bool BannedFlag()
    {

        if (!transactionResult && errorCode != null && errorCode.Equals("E-121"))
        {
            Singleton<cErrorDialog>.Instance.ShowBannedFlag(cErrorDialog.Action.Reconnect, "E-121");
            errorType = kServer.ErrorType.S_UserBanned;
            errorResponse = response.text;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the same state as a failed validation but does not log.
    /// </summary>
    public void DownloadImageError(string error)
    {
        connectionError = true;
        Singleton<cData>.Instance.GameData.StartGameTicker = false;
        Singleton<cErrorDialog>.Instance.ShowDownloadImageError(cErrorDialog.Action.Reconnect, "C-6");
        errorType = kServer.ErrorType.C_DownloadImageError;
        errorResponse = error;
    }

    public void RequestTimeOut()
    {
        // Suppresses the log for the next failed validation, whichever request it belongs to.
        ignoreErrorLog = true;
        connectionError = true;
        Singleton<cErrorDialog>.Instance.ShowRequestTimeOut(cErrorDialog.Action.Reconnect, "C-7");
    }

    /// <summary>
    /// Handed to the Retry dialog, so it calls whatever retryRequestDelegate holds when the button
    /// is pressed.
    /// </summary>
    void RetryRequest()
    {
        if (retryRequestDelegate != null)
            retryRequestDelegate();
    }
	
	public void LogError(string logString, string stackTrace, string errorType)
	{
		Singleton<cElasticErrorLog>.Instance.SendError(logString, stackTrace, errorType);
		
		// Order matches keys: device id, store, client version, error type.
		string[] values = new string[]{SystemInfo.deviceUniqueIdentifier,"GooglePlay","1.0",errorType};
		
        if(Application.platform == RuntimePlatform.Android)
        {
            DebugUtility.Debug.Log("Android Exception 3:: "+errorType);
            CrittercismAndroid.SetMetadata(keys, values);
            CrittercismAndroid._OnDebugLogCallbackHandler(logString, stackTrace, LogType.Exception);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the values are set one pair at a time; Android takes both arrays at once.
            for (int i = 0; i < keys.Length; i++)
            {
                CrittercismIOS.SetValue(values[i], keys[i]);
            }
            CrittercismIOS._OnDebugLogCallbackHandler(logString, stackTrace, LogType.Exception);
        }
	}
}
