/*
 * Sends this cell's goal model from rGoalCell to cGoals' info panel on tap.
 */
using UnityEngine;

public class eGoalCell : MonoBehaviour {

	public void InfoButtonClicked() {
		mGoal currentGoal = this.GetComponent<rGoalCell> ().goalModel;
		Singleton<cGoals>.Instance.OpenGoalInfoPanel (currentGoal);
	}
}
