/*
 * Handlers for the message display panel. Each one except the close handler fetches the
 * rSocialMessageDisplay on the same GameObject and hands it to cInbox; ReplyToMessage passes only
 * its messageId. Without that component, GetComponent returns null, so ReplyToMessage throws and
 * the other handlers pass null on.
 */
using UnityEngine;

public class eSocialMessageDisplay : MonoBehaviour 
{
	public void CloseSocialMessageDisplay () 
	{		
		Singleton<cInbox>.Instance.CloseMessageDisplay();		
	}
	
	public void SendNewMessage () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.SendMessage(smd);		
	}
	
	public void ReplyToMessage () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.ReplyToMessage (smd.messageId);
	}
	
	public void IgnoreSender () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.IgnoreSender (smd);
	}
	
	public void UpdateMsgCharCount () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.UpdateCharCount (smd);
	}
	
	public void AcceptAllianceJoinRequest () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.AcceptJoinRequest (smd);
	}
	
	public void RejectAllianceJoinRequest () 
	{
		rSocialMessageDisplay smd = gameObject.GetComponent<rSocialMessageDisplay>();
		Singleton<cInbox>.Instance.RejectJoinRequest (smd);
	}
}
