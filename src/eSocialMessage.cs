/*
 * Handlers for a message row. Each reads the rSocialMessage on the same GameObject and passes it,
 * or its message id, to cInbox.
 */
using UnityEngine;

public class eSocialMessage : MonoBehaviour 
{
	public void DeleteMessage () 
	{
		rSocialMessage sm = gameObject.GetComponent<rSocialMessage>();
		
		Singleton<cInbox>.Instance.ShowDeleteConfirmationMessage (sm);
	}
	
	public void ViewMessage () 
	{		
		rSocialMessage sm = gameObject.GetComponent<rSocialMessage>();		
		Singleton<cInbox>.Instance.ShowMessage(sm.messageId);		
	}
}
