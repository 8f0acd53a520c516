/*
 * Shows a dialog built from "CommonDialogWithImage" with a title, text, an image loaded from
 * Resources by name, an optional caption and a localized button label. The instance and its
 * rCommonDialogWithImage are kept in fields so that Close can destroy them. Close is registered
 * with cViewStack for back presses and is also called by the image dialog's close button. The main
 * button goes through DialogButtonFunctionality, which closes the dialog and then runs the stored
 * callback.
 */
using UnityEngine;

public class cCommonDialogWithImage : Singleton<cCommonDialogWithImage>
{
    public delegate void CallBackDelegate();
    private CallBackDelegate CallBack;
	
	rCommonDialogWithImage commonDialogWithImageRef;
	GameObject commonDialogWithImage;
	
	private cCommonDialogWithImage()
	{
		
	}
	public	void ShowText(string title, string text, string imageName, string imageData, CallBackDelegate callback = null,string buttonText = "")
	{
		commonDialogWithImage = (GameObject)Object.Instantiate(Resources.Load("CommonDialogWithImage"));
		Singleton<cViewStack>.Instance.PushView(commonDialogWithImage,Close);
		
       commonDialogWithImage.transform.parent = UICamera.currentCamera.gameObject.transform;
		commonDialogWithImage.transform.localPosition = Vector3.zero;
		commonDialogWithImage.transform.localScale = Vector3.one;
		commonDialogWithImageRef = commonDialogWithImage.GetComponent<rCommonDialogWithImage>();
		CallBack = callback;

        // The close button is switched on only when a callback is given; otherwise it keeps the
        // prefab's active state.
        if(CallBack!=null)
        {
            NGUITools.SetActive(commonDialogWithImageRef.closeButton.gameObject,true);
        }
		commonDialogWithImageRef.titleLabel.text = title;
		commonDialogWithImageRef.textLabel.text = text;
		commonDialogWithImageRef.imageTexture.mainTexture = Resources.Load(imageName) as Texture;
		// A null caption hides the caption label instead of leaving the prefab's text showing.
		if(imageData != null)
		{
			commonDialogWithImageRef.imageDataLabel.text = imageData;
		}
		else
		{
			NGUITools.SetActive(commonDialogWithImageRef.imageDataLabel.gameObject,false);
		}
		
		// An empty buttonText, which is the default, falls back to KEY_OK; any other value is used
		// as a locale key.
		if(buttonText!=string.Empty)
		{
			Singleton<cLocale>.Instance.SetLabelString(buttonText,commonDialogWithImageRef.buttonTextLabel);
		}
		else
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_OK",commonDialogWithImageRef.buttonTextLabel);
		}
	}
	
	public void Close()
	{
		// Passes true to cHubMapPanel's hub-map camera check, the same call cYesNoDialog.Close
		// makes.
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		commonDialogWithImage = null;		
		Object.Destroy(commonDialogWithImageRef.gameObject);
		commonDialogWithImageRef = null;		
	}
	
	/// <summary>
	/// Closes before the callback runs, so the callback can open another dialog without it being
	/// destroyed.
	/// </summary>
	public void DialogButtonFunctionality()
	{
		Close();
        if (CallBack != null)
        {
            CallBack();
        }
	}
}
