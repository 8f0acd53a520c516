/*
 * OK closes the dialog and opens the premium market tab that matches the stored type; Close only
 * destroys the dialog.
 */
using UnityEngine;

public class eNeedCurrency : MonoBehaviour {
	
	public void OK()
	{
		DebugUtility.Debug.Log("OK Clicked...");
		Singleton<cNeedCurrency>.Instance.OK();
	}

	public void Close()
	{
		DebugUtility.Debug.Log("Close dialog Clicked...");
		Singleton<cNeedCurrency>.Instance.CloseDlg();
	}
}
