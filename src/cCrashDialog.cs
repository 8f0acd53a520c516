/// <summary>
/// Shows a modal crash dialog and quits the app once it is dismissed. Show first raises
/// connectionError, so cServer drops new requests. It then instantiates the dialog, attaches it to
/// the loading-screen camera or the HUD camera, sets its localized labels and pushes it on the view
/// stack with QuitApplication as its handler.
/// </summary>
public class cCrashDialog : Singleton<cCrashDialog>
{

    public void Show(string message)
    {
		Singleton<cErrorHandler>.Instance.connectionError = true;
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
				
		UnityEngine.GameObject crashDialog = UnityEngine.GameObject.Instantiate(UnityEngine.Resources.Load("CrashDialog")) as UnityEngine.GameObject;
		
		// A freshly instantiated root has no parent, so this shrinks it and initializes
		// localization before the labels below are set.
		if(crashDialog.transform.parent == null){
			crashDialog.transform.localScale = new UnityEngine.Vector3(0.003f, 0.003f, 1.0f);
			Singleton<cLocale>.Instance.Initialize();
		}
		
		if (Singleton<cLoadingView>.Instance.refLoading != null && Singleton<cLoadingView>.Instance.refLoading.camera != null)
		{
			crashDialog.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.transform;
		}
		else if (Singleton<cHUD>.Instance.hudRefs != null && Singleton<cHUD>.Instance.hudRefs.camera != null)
		{
			crashDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		}
		else
		{
			// Last resort: look up the loading view by object name; if no object is named
			// "Loading", the dialog stays unparented.
			if (Singleton<cLoadingView>.Instance.refLoading == null)
			{
				UnityEngine.GameObject loadingObject = UnityEngine.GameObject.Find("Loading");
				if (loadingObject != null)
				{
					Singleton<cLoadingView>.Instance.refLoading = loadingObject.GetComponent<rLoading>();
				}
			}
			if (Singleton<cLoadingView>.Instance.refLoading != null && Singleton<cLoadingView>.Instance.refLoading.camera != null)
			{
				crashDialog.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
			}
			else
			{
				crashDialog.transform.localScale = new UnityEngine.Vector3(0.003f, 0.003f, 1.0f);
			}
		}

		// Scale depends on the final parent. Unparented, it keeps the 0.003 world scale, so a
		// 400-unit-wide dialog spans 1.2 units; under a camera it keeps its authored size.
		if (crashDialog.transform.parent == null)
		{
			crashDialog.transform.localScale = new UnityEngine.Vector3(0.003f, 0.003f, 1.0f);
		}
		else
		{
			crashDialog.transform.localScale = UnityEngine.Vector3.one;
		}
		
		crashDialog.transform.localPosition = UnityEngine.Vector3.zero;
		rCrashDialog crashDialogReference = crashDialog.GetComponent<rCrashDialog>();
		
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);

		// message is passed as a locale key, not as display text.
		Singleton<cLocale>.Instance.SetLabelString(message, crashDialogReference.text);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OOPS", crashDialogReference.title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_QUIT", crashDialogReference.okButtonText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REPORT", crashDialogReference.reportButtonText);

        // Dismissing the dialog through the view stack quits the app.
        Singleton<cViewStack>.Instance.PushView(crashDialog, QuitApplication);
	}
	
	public void QuitApplication()
	{
		Singleton<cAppState>.Instance.Quit();
	}
}
