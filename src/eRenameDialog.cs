/*
 * Forwards the rename dialog's button events to the cRenameDialog singleton.
 */
using UnityEngine;

public class eRenameDialog : MonoBehaviour {

	public void CloseTapped(){
		cRenameDialog.Instance.Close();
	}

	public void OkTapped(){
		// Starts the coroutine by its name string, so renaming RenameUser breaks this call
		// silently.
		cRenameDialog.Instance.StartCoroutine("RenameUser");
	}

	public void MaleSelectionButtonTapped(){
		cRenameDialog.Instance.SelectMale();
	}

	public void FemaleSelectionButtonTapped(){
		cRenameDialog.Instance.SelectFemale();
	}

}
