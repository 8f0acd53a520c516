/*
 * Shows a prompt that the player needs more soldiers. Show loads the dialog prefab under the UI
 * camera, fills the localized title, button and message with the required count, and keeps the
 * callback. Ok runs that callback and then closes, while Cancel only closes. Closing re-enables
 * the hub map's camera events and destroys the dialog, so Show must run before either.
 */
using UnityEngine;
/// <summary>
/// SOLDIER/BUY SOLDIER
/// </summary>
public class cNeedSoldiersDlg : Singleton<cNeedSoldiersDlg>
{
	/// <summary>
	/// Holds only the latest Show's instance, and Close destroys this one.
	/// </summary>
	private GameObject dialog;
	public delegate void ConfirmDelegate();
	private ConfirmDelegate confirmCallback;
	
	protected cNeedSoldiersDlg ()
	{}
	
	public void Show(int requiredArmy, ConfirmDelegate callback)
	{
		dialog = Instantiate(Resources.Load("needSoldiersDialog")) as GameObject;
		
		dialog.transform.parent = UICamera.mainCamera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		
		rNeedSoldiersDlg widgets = dialog.GetComponent<rNeedSoldiersDlg>();
		confirmCallback = callback;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_HIRE_MORE_SOLDIERS", widgets.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY_SOLDIERS", widgets.buttonTextLabel);
		
		System.Collections.Generic.Dictionary<string, string> tokens = new System.Collections.Generic.Dictionary<string, string>();
		tokens.Add("FMT_ITEM_COUNT", requiredArmy.ToString());
		widgets.textLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_HIRE_MORE_SOLDIERS_MESSAGE", tokens);
	}
	
	public void Ok()
	{
		confirmCallback();
		Close();
	}
	
	public void Cancel()
	{
		Close();
	}
	
	void Close()
	{
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		Object.Destroy(dialog);
	}
}
