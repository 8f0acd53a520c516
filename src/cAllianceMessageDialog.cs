/*
 * Controls the flow of the alliance message dialog. Open shows the view, records the context and
 * switches the embassy to its message menu. Submitting strips the text and, depending on the
 * context, sends a join request or posts a message through the server singleton. The server calls
 * back into PMComplete, MessageAllComplete or MessageCatchAllError, which hide the loader, confirm
 * and close. Closing first restores the embassy menu that matches the context and then resets the
 * context to Closed, so the context must be read before Close runs.
 */
using System;
using UnityEngine;
using DebugUtility;

public class cAllianceMessageDialog : Singleton<cAllianceMessageDialog> 
{
	private AllianceMessageDialogContext currentContext;
	private string allianceToJoinId;
	
	protected cAllianceMessageDialog()	{}
	
	public void Open(AllianceMessageDialogContext context, string name, string allianceId = null)
	{
		allianceToJoinId = allianceId;
		Singleton<cAllianceMessageView>.Instance.Open(context, name);
		SetCurrentContext(context);
		ProcessContext();
	}
	
	private void ProcessContext()
	{
		Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.Message);
	}
	
	public void SubmitMessageClicked(string message, string subject, string recepientName)
	{
		// An empty message is dropped without feedback, and the dialog stays open.
		if(message.Length == 0) return;
		message = RemoveUnwantedCharacters(message);
		if(subject.Length <= 0)
		{
			// A blank subject is not rejected; it is replaced by two localized strings joined with
			// a space.
			subject = Singleton<cLocale>.Instance.GetString("KEY_NO") + " " + Singleton<cLocale>.Instance.GetString("KEY_SUBJECT");
		}	
		else
		{
			subject = RemoveUnwantedCharacters(subject);	
		}	
		
		SendMessageBasedOnContext(message, subject, recepientName);
	}
	
	private void SendMessageBasedOnContext(string message, string subject, string recepientName)
	{
		// The Closed context matches no case, so a submit after closing sends nothing.
		switch(CurrentContext)
		{
		case AllianceMessageDialogContext.JoinAlliance:
			// The dialog closes before the join request goes out, so the context is already Closed
			// by the time cAllianceInfo sends it.
			SetStateAndClose();
			Singleton<cAllianceInfo>.Instance.SendJoinRequestMessage(message);
			break;
			
		case AllianceMessageDialogContext.MessageAllMembers:
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cAllianceMessageServer>.Instance.MessageAll(message, subject);
			break;
			
		case AllianceMessageDialogContext.PrivateMessageMember:
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cAllianceMessageServer>.Instance.PrivateMessageMember(recepientName, "1", subject, message);		
			break;
		}
	}
	
	public void PMComplete()
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_YOUR_MESSAGE_SENT", cCommonDialog.dialogButtonType.Ok, null);
		SetStateAndClose();
	}
	
	public void MessageAllComplete()
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_YOUR_MESSAGE_SENT", cCommonDialog.dialogButtonType.Ok, null);
		SetStateAndClose();
	}
	
	public void MessageCatchAllError()
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ERROR", cCommonDialog.dialogButtonType.Ok, null);
		SetStateAndClose();
	}  
		
	public void UpdateCharCount()
	{
		Singleton<cAllianceMessageView>.Instance.UpdateCharCount();
	}
	
	private void Close() 
	{
		Singleton<cAllianceMessageView>.Instance.Close();
		SetCurrentContext(AllianceMessageDialogContext.Closed);
		allianceToJoinId = null;
		GenericHelper.FreeMemory();
	}
	
	public void SetStateAndClose()
	{
		// The context still holds the open dialog's value here. Close below resets it, so this
		// switch must run first; Closed and other contexts skip straight to Close.
		switch(CurrentContext)
		{
		case AllianceMessageDialogContext.JoinAlliance:
			if(Singleton<cAllianceInfo>.Instance.CurrentState == cAllianceInfo.AllianceInfoMenuState.OpenedFromSearchAlliances)
			{
				SetAllianceEmbassyOpenedMenu(cAllianceEmbassy.MenusEnum.AllianceInfo);
			}
			break;
			
		case AllianceMessageDialogContext.MessageAllMembers:
			SetAllianceEmbassyOpenedMenu(cAllianceEmbassy.MenusEnum.MyAllianceInfo);
			break;
			
		case AllianceMessageDialogContext.PrivateMessageMember:
			SetAllianceEmbassyOpenedMenu(cAllianceEmbassy.MenusEnum.MemberInfo);
			break;			
		}
		Close();
	}

	private void SetCurrentContext(AllianceMessageDialogContext context)
	{
		currentContext = context;
		DebugUtility.Debug.Log("<color=cyan> Alliance Message Dialog Context is: </color>" + context.ToString());
	}
	
	private void SetAllianceEmbassyOpenedMenu(cAllianceEmbassy.MenusEnum openedMenu)
	{
		Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(openedMenu);
	}
	
	private string RemoveUnwantedCharacters(string str)
	{
		// Each entry is removed as literal text with String.Replace, not as a pattern, in the
		// order listed.
		string[] unwated = new string[5]{ "^", "[", "]", @"\s", "*" };
		for(int index = 0; index < unwated.Length; index++)
		{
			str = str.Replace(unwated[index], String.Empty);
		}
		return str;
	}
	
	public AllianceMessageDialogContext CurrentContext
	{
		get { return currentContext; }
	}
	
}
