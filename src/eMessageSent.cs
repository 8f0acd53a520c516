/*
 * Handler that closes the message-sent confirmation through cInbox.
 */
using UnityEngine;

public class eMessageSent : MonoBehaviour {

	public void CloseDialog () 
	{
		Singleton<cInbox>.Instance.CloseMessageSentDisplay();
	}
}
