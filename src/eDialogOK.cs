/*
 * NGUI's OnClick message logs the tap and sets cUIManger's UI to Start.
 */
using UnityEngine;

public class eDialogOK : MonoBehaviour {
	
	private void OnClick() 
	{
		DebugUtility.Debug.Log("OkClick");
		Singleton<cUIManger>.Instance.SetUI(cUIManger.UI.Start);
	}
}
