/*
 * Forwards the create-or-join menu's create, join and close button events to the matching methods
 * of the cCreateOrJoinAlliance singleton.
 */
using UnityEngine;

public class eCreateOrJoinAlliance : MonoBehaviour {

	public eCreateOrJoinAlliance ()
	{
	}

	public void CreateAllianceClicked ()
    {
        Singleton<cCreateOrJoinAlliance>.Instance.CreateAllianceClicked();
    }

    public void JoinAllianceClicked ()
    {
        Singleton<cCreateOrJoinAlliance>.Instance.JoinAllianceClicked();
    }

    public void CloseClicked ()
    {
        Singleton<cCreateOrJoinAlliance>.Instance.Close();
    }
}
