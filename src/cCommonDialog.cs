/*
 * Builds and dismisses a one-button message dialog from the "CommonDialog" resource. Show treats
 * title and text as locale keys, while ShowText puts them on the labels as given. Both register
 * BackButtonPressed with cViewStack, keep the dialog's rCommonDlg, button type and callback in
 * this singleton's fields, and call SetPanelDepth. A tap (through eCommonDialog) or a back press
 * goes through DialogButtonFunctionality, which acts on the stored type and then runs the
 * callback. Because the state is shared, a second Show replaces the reference, type and callback
 * stored by the first.
 */
using UnityEngine;

public class cCommonDialog : Singleton<cCommonDialog>
{
	public delegate void CallBackDelegate();
	/// <summary>
	/// Optional action run after the button has been handled; null means nothing extra happens.
	/// </summary>
	private CallBackDelegate CallBack;
	public enum dialogButtonType{None,Ok,Retry};
	/// <summary>
	/// Chosen per Show call and read later by DialogButtonFunctionality to decide whether to
	/// destroy the dialog or retry.
	/// </summary>
	dialogButtonType buttonType;

	private bool isOpen;

	/// <summary>
	/// Depth recorded by SetPanelDepth; cYesNoDialog reads it through PanelDepth to place its own
	/// panel one step above.
	/// </summary>
	private int panelDepth;
	
	/// <summary>
	/// Reference to the open dialog, used by BackButtonPressed because the view stack callback
	/// takes no arguments.
	/// </summary>
	rCommonDlg refFile;

	public	void Show(string title, string text, dialogButtonType type, CallBackDelegate callback = null)
	{
		isOpen = true;
		GameObject commonDlg = (GameObject)Object.Instantiate(Resources.Load("CommonDialog"));
		Singleton<cViewStack>.Instance.PushView(commonDlg, BackButtonPressed);
		// Parents the dialog under the loading screen's camera when one exists, so it also shows
		// during loading; otherwise it uses the HUD camera.
		if(Singleton<cLoadingView>.Instance.refLoading.camera != null)
		{
			commonDlg.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		}
		else
		{		
			commonDlg.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
		}
		// Reset after reparenting so the dialog sits centred on the camera at unit scale.
		commonDlg.transform.localPosition = Vector3.zero;
		commonDlg.transform.localScale = Vector3.one;
		rCommonDlg referenceFile = commonDlg.GetComponent<rCommonDlg>();
		refFile = referenceFile;
		Singleton<cLocale>.Instance.SetLabelString(title,referenceFile.title);
		Singleton<cLocale>.Instance.SetLabelString(text,referenceFile.text);
		
		this.buttonType = type;
		this.CallBack = callback;
		
		// With None, no button label is set and the prefab's own text remains.
		if(buttonType == dialogButtonType.Ok) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_OK",referenceFile.buttonText);
		} else if(buttonType == dialogButtonType.Retry) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_RETRY",referenceFile.buttonText);
		}
		SetPanelDepth(referenceFile);
		
	}

	public void ShowText(string title, string text, dialogButtonType type, CallBackDelegate callBack = null)
	{
		isOpen = true;
		// A null body is replaced with a single space before it is written to the label.
		if(text == null)
		{
			text = " ";
		}
		GameObject commonDlg = (GameObject)Object.Instantiate(Resources.Load("CommonDialog"));
		Singleton<cViewStack>.Instance.PushView(commonDlg,BackButtonPressed);
        // Unlike Show, this attaches to whichever camera NGUI currently treats as the UI camera.
        commonDlg.transform.parent = UICamera.currentCamera.gameObject.transform;
		commonDlg.transform.localPosition = Vector3.zero;
		commonDlg.transform.localScale = Vector3.one;
		rCommonDlg referenceFile = commonDlg.GetComponent<rCommonDlg>();
		refFile = referenceFile;
		referenceFile.title.text = title;
		referenceFile.text.text = text;
		
		this.buttonType = type;
		this.CallBack = callBack;
		
		if(buttonType == dialogButtonType.Ok) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_OK",referenceFile.buttonText);
		} else if(buttonType == dialogButtonType.Retry) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_RETRY",referenceFile.buttonText);
		}
		SetPanelDepth(referenceFile);
	}
	
	public void DialogButtonFunctionality(rCommonDlg referenceFile)
	{
		// Ok destroys the dialog and clears isOpen. Retry asks cLoading to retry and leaves both
		// the dialog and isOpen as they are. None does neither.
		if(buttonType == dialogButtonType.Ok) {
			Object.Destroy(referenceFile.gameObject);
			isOpen = false;
		} else if(buttonType == dialogButtonType.Retry) {
			Singleton<cLoading>.Instance.RetryConnection();
		}
		
		// Cleared before the callback runs, so a callback that opens a new dialog keeps the new
		// reference.
		refFile = null;
		if(CallBack != null)
		{
			CallBack();
		}
	}
	
	/// <summary>
	/// Back presses from cViewStack take the same path as a button tap, using the stored reference.
	/// </summary>
	public void BackButtonPressed()
	{
		 DialogButtonFunctionality(refFile);
	}
	
	public void SetPanelDepth(rCommonDlg referenceFile)
	{
		// Example: if the yes/no dialog recorded depth 5, this panel gets depth 6 and draws over
		// it.
		if((Singleton<cYesNoDialog>.Instance.IsOpen))
		{
			referenceFile.dialogPanel.depth = Singleton<cYesNoDialog>.Instance.PanelDepth + 1;
		}
	    	// When no yes/no dialog is open, this records the prefab's own panel depth.
	    	panelDepth = referenceFile.dialogPanel.depth;
	}

	
	public bool IsOpen {
		get { return isOpen; }
	}
	
	public int PanelDepth {
		get { return panelDepth; }
	}

}
