/*
 * Holds UI event handlers for the inbox window, each forwarding to the cInbox singleton.
 * NewMessage passes an empty string to cInbox.
 */
using UnityEngine;

public class eInbox : MonoBehaviour {


	public void closeClicked()
    {
		Singleton<cInbox>.Instance.CloseView();
    }

	public void ShowInboxList()
	{
		Singleton<cInbox>.Instance.ShowInboxListClicked();
	}
	public void ShowNewsList()
	{
		Singleton<cInbox>.Instance.ShowNewsListClicked();	
	}
	public void ShowWhatsNew()
	{
		Singleton<cInbox>.Instance.ShowWhatsNewClicked();	
	}
	public void NewMessage()
	{
		Singleton<cInbox>.Instance.NewMessage(string.Empty);	
	}
}
