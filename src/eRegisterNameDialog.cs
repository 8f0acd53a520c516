/*
 * Forwards the registration dialog's button events to the cRegisterNameDialog singleton, one
 * method per button, with no logic of its own.
 */
using UnityEngine;

public class eRegisterNameDialog : MonoBehaviour {

	public void OkTapped(){
		cRegisterNameDialog.Instance.RegisterPlayer();
	}
	
	public void RecoverTapped(){
		cRegisterNameDialog.Instance.RecoverPlayer();
	}
	
	public void MaleSelectionButtonTapped(){
		cRegisterNameDialog.Instance.SelectMale();
	}

	public void FemaleSelectionButtonTapped(){
		cRegisterNameDialog.Instance.SelectFemale();
	}

   
}
