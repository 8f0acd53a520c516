/*
 * Forwards the info panel's close tap to cGoals.
 */
using UnityEngine;

public class eGoalInfoPanel : MonoBehaviour {

	public void CloseButtonClicked () {
		Singleton<cGoals>.Instance.CloseGoalInfoPanel ();
	}
}
