/*
 * Forwards the dialog button's click to cNotificationDialog.Close, which runs the callback.
 */
using UnityEngine;

public class eNotificationDialog : MonoBehaviour {
	
	public void Close() {
        Singleton<cNotificationDialog>.Instance.Close();
    }
	
}
