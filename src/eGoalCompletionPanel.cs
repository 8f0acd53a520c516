/*
 * Asks cGoals to close this completion panel, passing its own object.
 */
using UnityEngine;

public class eGoalCompletionPanel : MonoBehaviour {

	public void CloseButtonClicked () {
		Singleton<cGoals>.Instance.CloseGoalCompletionPanel (this.gameObject);
	}
}
