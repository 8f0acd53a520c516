/*
 * Builds the message dialog from its prefab under the HUD camera, keeps its reference component,
 * and fills in the labels, input limits and character counter for the given context. The view
 * stack's back action is cAllianceMessageDialog.SetStateAndClose, so the view stack closes the
 * dialog through the controller, which then calls Close here to destroy the instance.
 */
using UnityEngine;
using System.Text;

public class cAllianceMessageView : Singleton<cAllianceMessageView> 
{
	private rAllianceMessageDialog referenceFile;
	private string recepientName;

	public void Open(AllianceMessageDialogContext context, string name)
	{		
		recepientName = name;

		GameObject prefab = Instantiate(Resources.Load("AllianceMessageDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(prefab, Singleton<cAllianceMessageDialog>.Instance.SetStateAndClose);
		prefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = Vector3.zero;
		referenceFile = prefab.GetComponent<rAllianceMessageDialog>();
		
		SetCommonLabels();
		ProcessContext(context);
		
	}
	
	private void ProcessContext(AllianceMessageDialogContext context)
	{
		switch(context)
		{
		case AllianceMessageDialogContext.JoinAlliance:
			SetLabelsJoinAlliance();
			break;
		case AllianceMessageDialogContext.MessageAllMembers:			
			// Messaging all members reuses the private-message labels.
			SetLabelsPMMember();
			break;
		case AllianceMessageDialogContext.PrivateMessageMember:			
			SetLabelsPMMember();
			break;
		}
	}
	
	private void SetLabelsPMMember()
	{
		referenceFile.recepientName.text = recepientName;
		referenceFile.subjectInput.defaultText = Singleton<cLocale>.Instance.GetString("KEY_TAP_HERE_TO_CHAT");	
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_SEND_CAPITALIZED", referenceFile.OkBtnLabel);
	}
	
	private void SetLabelsJoinAlliance()
	{
		referenceFile.subjectInput.value = Singleton<cLocale>.Instance.GetString("KEY_JOIN_ALLIANCE_SUBJECT");
		// The subject is fixed for join requests, and disabling its collider stops the player from
		// tapping into it.
		referenceFile.subjectInput.collider.enabled = false;
		Singleton<cLocale>.Instance.SetLabelString("KEY_SEND_REQUEST", referenceFile.OkBtnLabel);
	}	
	
	private void SetCommonLabels()
	{
		referenceFile.recepientName.text = recepientName;
		referenceFile.messageInput.defaultText = Singleton<cLocale>.Instance.GetString("KEY_TAP_HERE_TO_CHAT");	
			
		Singleton<cLocale>.Instance.SetLabelString("KEY_TO", referenceFile.toLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", referenceFile.subjectLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CANCEL", referenceFile.NoBtnLabel);
		
		referenceFile.subjectInput.characterLimit = Singleton<cData>.Instance.GameData.PrivateSubMaxLength;
		referenceFile.messageInput.characterLimit = Singleton<cData>.Instance.GameData.PrivateMsgMaxLength;
		UpdateCharCount();
	}
	
	public void UpdateCharCount()
	{
		// Only the message field is counted against its limit; for example, 42 characters with a
		// limit of 300 reads 42/300.
		referenceFile.msgCharCount.text = referenceFile.messageInput.value.Length.ToString() + "/" + Singleton<cData>.Instance.GameData.PrivateMsgMaxLength.ToString();
	}
	
	public void Close()
	{
		Destroy(referenceFile.gameObject);
		// UpdateCharCount depends on referenceFile, so it only works between Open and Close.
		referenceFile = null;
		recepientName = null;
		
	}
	
}
