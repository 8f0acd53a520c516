/*
 * Receives button events from the chat prefab and forwards each one to cChatView or cChat. Actions
 * on a chat user read the name from the user info dialog's username label, so they act on whoever
 * SetUserInfoData last filled in.
 */
using UnityEngine;

public class eChat : MonoBehaviour
{
    public eChat()
    {
    }

    public void allianceChatClicked()
    {
        Singleton<cChatView>.Instance.AllianceChatClicked();
    }

    public void worldChatClicked()
    {
        Singleton<cChatView>.Instance.WorldChatClicked();
    }

    public void openSettings()
    {
        Singleton<cChat>.Instance.ShowSettings();
    }

    public void closeChat()
    {
        Singleton<cChat>.Instance.Close();
    }

    public void sendMessage()
    {
        Singleton<cChat>.Instance.SendClicked();
    }

    public void closeUserInfoDialog()
    {
        Singleton<cChat>.Instance.CloseUserInfoDialog();
    }

	public void ScoutBtnClicked() {
		Singleton<cChatView>.Instance.ScoutBtnClicked(Singleton<cChatView>.Instance.ChatRef.usernameLbl.text);
	}
	
	public void pmUser()
	{
		// The dialog is closed first, and the username label is still read afterwards; ignoreUser
		// and reportUser use the same order.
		this.closeUserInfoDialog();
		string receiverName = Singleton<cChatView>.Instance.ChatRef.usernameLbl.text;
		Singleton<cInbox>.Instance.NewMessage(receiverName);
	}

    public void ignoreUser()
    {
        this.closeUserInfoDialog();
        Singleton<cChat>.Instance.IgnoreUser();
    }

    public void reportUser()
    {
        this.closeUserInfoDialog();
		string userName = Singleton<cChatView>.Instance.ChatRef.usernameLbl.text;
        Singleton<cChat>.Instance.ReportUser(userName);
    }

    public void sendGift()
    {
        // The dialog stays open when SendGift returns false.
        bool retValue = Singleton<cChat>.Instance.SendGift();
        if (retValue)
        {
            this.closeUserInfoDialog();
        }
    }

    public void viewChampion()
    {
		string userName = Singleton<cChatView>.Instance.ChatRef.usernameLbl.text;
		Singleton<cChat>.Instance.ShowViewChampionsDialog(userName);
    }

    /// <summary>
    /// Runs as the input text changes, and cChat handles the reset.
    /// </summary>
    public void OnDataEntryLabelChange()
    {
        Singleton<cChat>.Instance.ResetOnDataEntry();
    }
}
