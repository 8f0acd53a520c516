/*
 * Shows the message-sent confirmation. Open instantiates the MessageSent prefab under the HUD
 * camera, registers cInbox.CloseMessageSentDisplay as its close callback and localizes its labels,
 * and Close destroys it.
 */
using UnityEngine;

public class cMessageSentView : Singleton<cMessageSentView> {	

	rMessageSent messageRef;
	
	protected cMessageSentView() {}
	
	public void Open () {
		GameObject messageSentView = (GameObject)Object.Instantiate(Resources.Load("MessageSent"));
		Singleton<cViewStack>.Instance.PushView(messageSentView, Singleton<cInbox>.Instance.CloseMessageSentDisplay);
		messageSentView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		messageSentView.transform.localPosition = Vector3.zero;
		messageSentView.transform.localScale = Vector3.one;
		messageRef = messageSentView.GetComponent<rMessageSent>();
		LocalizeLabels();
	}
	
	public void LocalizeLabels () {
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUCCESS", messageRef.headerTxtLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MESSAGE_SENT", messageRef.mainTextTxtLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", messageRef.okBtnLbl);
	}
	
	public void Close () {
		// The null check lets Close run more than once, or before Open, without failing.
		if (messageRef != null) {
			Object.Destroy(messageRef.gameObject);
			messageRef = null;
		}
	}
	
}
