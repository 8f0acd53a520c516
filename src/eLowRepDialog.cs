/*
 * Close-button handler; cLowRepDialog.Close clears cIso.isUIOpen and destroys the dialog.
 */
using UnityEngine;

public class eLowRepDialog : Singleton <eLowRepDialog> {

	
	protected eLowRepDialog() {}
	
	#region Members

	public void CloseBtnClicked()
	{
		Singleton<cLowRepDialog>.Instance.Close();
	}
	#endregion

}
