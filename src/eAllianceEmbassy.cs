/*
 * Forwards the embassy close button to cAllianceEmbassy.CloseClicked.
 */
using UnityEngine;

public class eAllianceEmbassy : MonoBehaviour {

	public eAllianceEmbassy ()
	{
	}

    public void CloseClicked() {
        Singleton<cAllianceEmbassy>.Instance.CloseClicked();
    }
}
