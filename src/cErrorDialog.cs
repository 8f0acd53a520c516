/*
 * Shows one localized error dialog at a time and acts on its button. Each Show* wrapper picks the
 * title and message locale keys and passes the caller's Action and error code to Show, which
 * builds the dialog, parents it to a camera and labels its button. ErrorDialogBtnClick later
 * destroys the dialog and carries out the stored Action. The session and device wrappers open the
 * welcome-back view instead, and any callbacks are kept in callBack and run only for Retry.
 */
using UnityEngine;
using GameServerCommunication;
using DebugUtility;

public class cErrorDialog : Singleton<cErrorDialog>
{
	/// <summary>
	/// Chosen by the caller; it decides both the button label and what ErrorDialogBtnClick does.
	/// </summary>
	public enum Action
	{
	    None,
        Ok,
        Quit,
        Reconnect,
        Retry
    }

    public delegate void CallBack();
    private Action action;
    /// <summary>
    /// Set only by ShowInternetError and the three-argument ShowHttpError and not cleared
    /// afterwards, so a later Retry dialog runs whichever callback was stored last.
    /// </summary>
    private CallBack callBack;

    private GameObject errorDialog;
    private rErrorDialog errorDialogRef;

    public void ShowInternetError(Action action, CallBack callBack)
    {
        this.callBack = callBack;
        Show("KEY_INTERNET_UNAVAILABLE", "KEY_CHECK_INTERNET", action);
    }

    public void ShowRequestTimeOut(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void ShowWWWIsNull(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void ShowHttpError(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void ShowHttpError(Action action, CallBack callBack, string errorCode)
    {
        this.callBack = callBack;
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void ShowTextIsNull(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void ShowHashClientError(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_DETECTED_AN_ERROR", action, errorCode);
    }

    public void ShowHashServerError(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_DETECTED_AN_ERROR", action, errorCode);
    }

    public void ShowDeserializeError(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_DETECTED_AN_ERROR", action, errorCode);
    }

    /// <summary>
    /// The action argument is not used; the welcome-back view opens instead of an error dialog.
    /// </summary>
    public void ShowSessionIdError(Action action)
    {        
        Singleton<cWelcomeBack>.Instance.Open();
    }

    public void ShowDeviceIdError(Action action)
    {
        Singleton<cWelcomeBack>.Instance.Open();
    }

    public void ShowUserNotFoundError(Action action, string errorCode)
    {
        Show("KEY_PROFILE_PROBLEM", "KEY_CANNOT_LOAD_PROFILE", action, errorCode);
    }
	public void ShowMaintainanceFlag(Action action, string errorCode)
    {
        Show("KEY_MAINTENANCE_BREAK", "KEY_MAINTENANCE_BREAK", action, errorCode);
    }

    
    public void ShowNotEnoughMoney(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_NOT_ENOUGH_CRYSTALS", action, errorCode);
    }


    public void ShowBannedFlag(Action action, string errorCode)
    {
        Show("KEY_PROFILE_PROBLEM", "KEY_CANNOT_LOAD_PROFILE", action, errorCode);
    }

    public void ShowTransactionError(Action action, string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_DETECTED_AN_ERROR", action, errorCode);
    }
	
	public void ShowSmartError(Action action, string message)
    {
        // isCustomError makes Show put message on the label as given text instead of looking it up
        // as a locale key.
        Show("KEY_SERVER_PROBLEM", message, action, string.Empty, true);
    }

    public void ShowDownloadImageError(Action action , string errorCode)
    {
        Show("KEY_SERVER_PROBLEM", "KEY_CANNOT_CONNECT_SRVR", action, errorCode);
    }

    public void Show(string title, string message, Action action, string errorCode = "", bool isCustomError = false)
    {
        // While a dialog instance still exists, later calls are dropped, so the first error shown
        // is the one the player sees.
        if (errorDialog != null)
            return;

		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);

		Singleton<SNSLoader>.Instance.Hide();
        
        errorDialog = UnityEngine.GameObject.Instantiate(UnityEngine.Resources.Load("ErrorDialog")) as UnityEngine.GameObject;

		
        // ErrorDialogBtnClick is registered with the view stack as the dialog's handler.
        Singleton<cViewStack>.Instance.PushView(errorDialog, ErrorDialogBtnClick);

        errorDialogRef = errorDialog.GetComponent<rErrorDialog>();

        // Prefers the loading-screen camera and falls back to the HUD camera; position and scale
        // are set after parenting, so they are relative to that camera.
        if(Singleton<cLoadingView>.Instance.refLoading.camera != null)
        {
            errorDialog.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
        }
        else
        {
            errorDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
        }
        errorDialog.transform.localPosition = Vector3.zero;
        errorDialog.transform.localScale = Vector3.one;

		Singleton<cLocale>.Instance.SetLabelString(title, errorDialogRef.title);

		if (!isCustomError)
		{
        	Singleton<cLocale>.Instance.SetLabelString(message, errorDialogRef.text);
		}else
		{
			errorDialogRef.text.text = message;
		}

        // With a code, the label reads the localized KEY_CODE text followed by the code, for
        // example the KEY_CODE text then ": C-4". Without one, the label is blank.
        if (!string.IsNullOrEmpty(errorCode))
        {
            Singleton<cLocale>.Instance.SetLabelString("KEY_CODE", errorDialogRef.errorCode);
            errorDialogRef.errorCode.text += ": " + errorCode;
        }
        else
        {
            errorDialogRef.errorCode.text = string.Empty;
        }

        this.action = action;

        // Ok, Quit and Reconnect all show KEY_OK; only Retry has its own label, and None hides the
        // button.
        if (this.action == Action.Ok)
            Singleton<cLocale>.Instance.SetLabelString("KEY_OK", errorDialogRef.buttonText);
        else if (this.action == Action.Quit)
            Singleton<cLocale>.Instance.SetLabelString("KEY_OK", errorDialogRef.buttonText);
        else if (this.action == Action.Reconnect)
            Singleton<cLocale>.Instance.SetLabelString("KEY_OK", errorDialogRef.buttonText);
        else if (this.action == Action.Retry)
            Singleton<cLocale>.Instance.SetLabelString("KEY_RETRY", errorDialogRef.buttonText);
        else if (this.action == Action.None)
            NGUITools.SetActive(errorDialogRef.button, false);
    }

    /// <summary>
    /// Reverses the hub-map camera switch made in Show, destroys the dialog, then acts. Ok clears
    /// connectionError so cServer accepts requests again, Quit exits, Reconnect restarts the
    /// connection through cLoading, and Retry runs the stored callback if there is one.
    /// </summary>
    public void ErrorDialogBtnClick()
    {
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);

		GameObject.Destroy(errorDialogRef.gameObject);

        if (action == Action.Ok)
        {
            Singleton<cErrorHandler>.Instance.connectionError = false;
        }
        else if (action == Action.Quit)
        {
            Singleton<cAppState>.Instance.Quit();
        }
        else if (action == Action.Reconnect)
        {
            Singleton<cLoading>.Instance.RetryConnection();
            
        }
        else if (action == Action.Retry)
        {
            if (callBack != null)
                callBack();
        }
    }
	
    public void CreateNewUser()
    {
    }

    public void RecoverUser()
    {
    }
}
