/*
 * Shows a one-button dialog from the KickedOutDialog prefab under the HUD camera, keeping its refs
 * and callback; Close runs the callback, then destroys the dialog. Only one dialog is tracked, so
 * a second Show replaces refs and callback and the earlier object is no longer reached by Close.
 */
using UnityEngine;

public class cNotificationDialog : Singleton<cNotificationDialog> {

    private rNotificationDialog refs;
    private CallBack callback;
    public delegate void CallBack();

    protected cNotificationDialog() {}

    public void Show(string title,string message,string buttonText,CallBack callBackMethod) {

        GameObject dialog = GameObject.Instantiate(Resources.Load("KickedOutDialog")) as GameObject;
        dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        dialog.transform.localPosition = Vector3.zero;
        dialog.transform.localScale = Vector3.one;
        refs = dialog.GetComponent<rNotificationDialog>();
        callback = callBackMethod;
        refs.title.text = title;
        refs.message.text = message;
        refs.btnText.text = buttonText; 
    }

    public void Close() {
        if (callback != null)
            callback();
        GameObject.Destroy(refs.gameObject);
    }


}
