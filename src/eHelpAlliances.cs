/*
 * Forwards the help dialog's close button to cHelpGuideAlliance.Close.
 */
using UnityEngine;

public class eHelpAlliances : MonoBehaviour {

	public eHelpAlliances ()
	{
	}

    public void CloseClicked ()
    {
        Singleton<cHelpGuideAlliance>.Instance.Close();
    }
}
