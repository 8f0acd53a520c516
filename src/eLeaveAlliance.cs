/*
 * Forwards the leave dialog's appoint, disband and close buttons to cLeaveAlliance; close tears
 * the dialog down without any server call.
 */
using UnityEngine;

public class eLeaveAlliance : MonoBehaviour {

	public eLeaveAlliance ()
	{
	}

    public void AppointClicked ()
    {
        Singleton<cLeaveAlliance>.Instance.AppointClicked();
    }

    public void DisbandClicked ()
    {
        Singleton<cLeaveAlliance>.Instance.DisbandClicked();
    }

    public void CloseClicked ()
    {
        Singleton<cLeaveAlliance>.Instance.Close();
    }

}
