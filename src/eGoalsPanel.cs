/*
 * Forwards the goals panel's close tap and its active and completed tab taps to the matching
 * cGoals methods.
 */
using UnityEngine;

public class eGoalsPanel : MonoBehaviour {

	public void CloseButtonClicked () {
		Singleton<cGoals>.Instance.CloseGoalsPanel ();
	}

	public void ActiveGoalsTabClicked () {
		Singleton<cGoals>.Instance.ActiveGoalsTabClicked ();
	}

	public void CompletedGoalsTabClicked () {
		Singleton<cGoals>.Instance.CompletedGoalsTabClicked ();
	}
}
