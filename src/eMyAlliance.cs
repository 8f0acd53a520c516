/*
 * Click handlers for the My Alliance menu. Each one forwards its button event to the cMyAlliance
 * singleton and does no work of its own.
 */
using UnityEngine;


public class eMyAlliance : MonoBehaviour
{
 	// "Help" [ISO]
    public void HelpClicked()
    {
		Singleton<cMyAlliance>.Instance.HelpClicked();
    }
    
	// "Manage" [ISO]
    public void ManageClicked()
    {
        Singleton<cMyAlliance>.Instance.ManageClicked();
    }

    public void MessageAllClicked()
    {
        Singleton<cMyAlliance>.Instance.MessageAllClicked();
    }

    // "My Alliance Tab" [ISO]
    public void AllianceTabClicked()
    {
        Singleton<cMyAlliance>.Instance.AllianceTabClicked();
    }

    // "Search Alliances Tab" [ISO]
    public void SearchTabClicked()
    {
        Singleton<cMyAlliance>.Instance.SearchTabClicked();
    }

    // "Close" [ISO]
    public void CloseClicked()
    {
        // cMyAlliance has no separate close-click method; this event goes straight to Close.
        Singleton<cMyAlliance>.Instance.Close();
    }

}
