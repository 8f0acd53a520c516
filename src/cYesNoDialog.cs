/*
 * Shows a two-button confirmation dialog from the "YesNoDialog" resource and routes the answer to
 * callbacks the caller supplies. Show and ShowText do nothing while a dialog is already open.
 * Otherwise they pass false to cHubMapPanel's camera check, parent the dialog under the loading,
 * HUD or current UI camera, and store its rYesNoDialog and both callbacks. The Yes, No and
 * back-press paths each run their callback and then Close, which passes true to the same check,
 * destroys the object and clears IsOpen. Only ShowText calls SetPanelDepth, so the dialog is
 * raised above an open common dialog only on that path.
 */
using UnityEngine;

public class cYesNoDialog : Singleton<cYesNoDialog>
{
	public delegate void CallBackYesDelegate();
	public delegate void CallBackNoDelegate();

	private CallBackYesDelegate CallBackYes;
	private CallBackNoDelegate CallBackNo;
	
	/// <summary>
	/// Guards against opening two yes/no dialogs at once; cCommonDialog reads it to decide whether
	/// to raise its own panel.
	/// </summary>
	private bool isOpen;
	
	/// <summary>
	/// Depth recorded by SetPanelDepth, which cCommonDialog reads to place itself one step above.
	/// </summary>
	private int panelDepth;
	rYesNoDialog referenceFile;
	

	protected cYesNoDialog() {}

	public	void Show(string title, 
	          string text,
	          string yesButtonText,
	          string noButtonText,
	          CallBackYesDelegate callBackYes,
	          CallBackNoDelegate callBackNo)
	{
		// A request made while a dialog is open is dropped, and the stored callbacks stay
		// unchanged.
		if(IsOpen) return;
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
			
		IsOpen = true;
		GameObject yesNoDlg = (GameObject) Object.Instantiate(Resources.Load("YesNoDialog"));
		// A back press through cViewStack counts as answering No.
		Singleton<cViewStack>.Instance.PushView(yesNoDlg, NoButtonFunctionality);
		
		// The parent is picked in this order: the loading camera, then the HUD camera, then NGUI's
		// current UI camera.
		if(Singleton<cLoadingView>.Instance.refLoading.camera != null)
			yesNoDlg.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		else if(Singleton<cHUD>.Instance.hudRefs.camera != null)
			yesNoDlg.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
		else yesNoDlg.transform.parent = UICamera.currentCamera.gameObject.transform;
		
		yesNoDlg.transform.localPosition = Vector3.zero;
		yesNoDlg.transform.localScale = Vector3.one;
		referenceFile = yesNoDlg.GetComponent<rYesNoDialog>();
		// In Show, all four strings are locale keys.
		Singleton<cLocale>.Instance.SetLabelString(title, referenceFile.title);
		Singleton<cLocale>.Instance.SetLabelString(text,referenceFile.text);
		Singleton<cLocale>.Instance.SetLabelString(yesButtonText, referenceFile.yesButtonText);
		Singleton<cLocale>.Instance.SetLabelString(noButtonText, referenceFile.noButtonText);
		this.CallBackYes = callBackYes;
		this.CallBackNo = callBackNo;
	}
	
	/*Show the yes no dlg with actual string*/
	
	public void ShowText(string title, 
	          string text,
	          string yesButtonText,
	          string noButtonText,
	          CallBackYesDelegate callBackYes,
	          CallBackNoDelegate callBackNo)
	{
		// Same as Show, except that the body text is written to its label as given and the panel
		// depth is adjusted.
		if(IsOpen) return;
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
			
		IsOpen = true;
		GameObject yesNoDlg = (GameObject)Object.Instantiate(Resources.Load("YesNoDialog"));
		
		Singleton<cViewStack>.Instance.PushView(yesNoDlg, NoButtonFunctionality);
		
		if(Singleton<cLoadingView>.Instance.refLoading.camera!=null)
			yesNoDlg.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		else if(Singleton<cHUD>.Instance.hudRefs.camera != null)
			yesNoDlg.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
		else yesNoDlg.transform.parent = UICamera.currentCamera.gameObject.transform;
		
		yesNoDlg.transform.localPosition = Vector3.zero;
		yesNoDlg.transform.localScale = Vector3.one;
		referenceFile = yesNoDlg.GetComponent<rYesNoDialog>();
		Singleton<cLocale>.Instance.SetLabelString(title, referenceFile.title);
		referenceFile.text.text = text;
		Singleton<cLocale>.Instance.SetLabelString(yesButtonText, referenceFile.yesButtonText);
		Singleton<cLocale>.Instance.SetLabelString(noButtonText, referenceFile.noButtonText);
		this.CallBackYes = callBackYes;
		this.CallBackNo = callBackNo;
		// After Show, which skips this call, PanelDepth keeps whatever value was last recorded.
		SetPanelDepth(referenceFile);
	}
	
	public void YesButtonFunctionality()
	{
		// Both callbacks are invoked without a null check, so callers must pass non-null
		// delegates. The callback runs before Close, so IsOpen is still true while it runs, and a
		// yes/no request made from inside it is ignored.
		CallBackYes();
		Close(referenceFile);
	}

	public void NoButtonFunctionality()
	{
		CallBackNo();
		Close(referenceFile);
	}

	/// <summary>
	/// The device back button is treated as No.
	/// </summary>
	public void BackButtonPressedOnDevice()
	{
		NoButtonFunctionality();
	}

	private void Close(rYesNoDialog referenceFile)
	{
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		Object.Destroy(referenceFile.gameObject);
		IsOpen = false;
	}

	private void SetPanelDepth(rYesNoDialog referenceFile)
	{
		// Example: if the common dialog recorded depth 3, this panel gets depth 4.
		if(Singleton<cCommonDialog>.Instance.IsOpen)
		{
			referenceFile.dialogPanel.depth = Singleton<cCommonDialog>.Instance.PanelDepth + 1;
		}
		panelDepth = referenceFile.dialogPanel.depth;
	}
	
	/// <summary>
	/// The setter is private, so only Show, ShowText and Close change the open state.
	/// </summary>
	public bool IsOpen {
		get { return isOpen; }
		private set { isOpen = value; }
	}
	
	public int PanelDepth {
		get { return panelDepth; }
	}
}
