/*
 * Receives the message dialog's UI events. Submit reads the current fields from the
 * rAllianceMessageDialog on the same GameObject and passes them to the controller. Cancel and
 * close both run SetStateAndClose, and each typed change refreshes the character counter.
 */
using UnityEngine;

public class eAllianceMessageDialog : MonoBehaviour
{
	public void SubmitClicked()
	{
		rAllianceMessageDialog referenceFile = GetComponent<rAllianceMessageDialog>();
		string message = referenceFile.messageInput.value;
		string subject = referenceFile.subjectInput.value;
		string recepientName = referenceFile.recepientName.text;
		
		Singleton<cAllianceMessageDialog>.Instance.SubmitMessageClicked(message, subject, recepientName);
	}
	
	public void CancelClicked()
	{
		Singleton<cAllianceMessageDialog>.Instance.SetStateAndClose();
	}
	
	public void CloseClicked()
	{
		Singleton<cAllianceMessageDialog>.Instance.SetStateAndClose();
	}
	
	public void OnMessageTyped()
	{
		Singleton<cAllianceMessageDialog>.Instance.UpdateCharCount();
	}
	
}
