using UnityEngine;
using DebugUtility;

/// <summary>
/// Shows the returning-player dialog and handles its new-account and recover-account choices.
/// </summary>
public class cWelcomeBack : Singleton<cWelcomeBack>
{
	private rWelcomeBack welcomeBackRef;

	public void Open ()
	{
		Singleton<SNSLoader>.Instance.Hide();
		GameObject _welcomebackObj = Instantiate(Resources.Load("WelcomeBack")) as GameObject;

		// Prefer the loading screen's camera while it exists; otherwise attach to the HUD camera.
		if(Singleton<cLoadingView>.Instance.refLoading.camera != null)
		{
			_welcomebackObj.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		}
		else
		{
			// since hudRef is a alwaysloaded object we wont need a new hud
			_welcomebackObj.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
		}

		// Reset after reparenting so the prefab sits at the camera origin at unit scale.
		_welcomebackObj.transform.localPosition = Vector3.zero;
		_welcomebackObj.transform.localScale = Vector3.one;

		welcomeBackRef = _welcomebackObj.GetComponent<rWelcomeBack> ();
		// Must run after welcomeBackRef is set, since it reads the labels from it.
		LocalizeAllLabels ();
	}

	private void LocalizeAllLabels ()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", welcomeBackRef.newUserBtnText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER", welcomeBackRef.recoverAccountBtnText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OOPS", welcomeBackRef.title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CREATE_NEW_ACNT", welcomeBackRef.ceateNewUserLblText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECVRD_ON_ANOTHER_DEVICE", welcomeBackRef.message);
	}

	public void CreateNewUser ()
	{
		// No need to support offline so we wont need to check if internet is available at all.
		Singleton<cLoadingCatalog>.Instance.DeletePreviousLivePlist(); // this fixes the bug that animals are not updated when user creates new userId ( the url changes too )
        Singleton<cPlayerPrefs>.Instance.ClearPrefs(); // Clear prefs
		Singleton<cLoading>.Instance.RetryConnection();
	}

	public void RecoverAccount ()
	{
		// Cleared before opening the recovery dialog so the earlier connection failure is not
		// still flagged.
		Singleton<cErrorHandler>.Instance.connectionError = false;
		Close ();
		Singleton<cRecoverAccountDialog>.Instance.Open();
	}

	public void Close ()
	{
		// Open must have run first; welcomeBackRef is null until then.
		Destroy (welcomeBackRef.gameObject);
	}
}
