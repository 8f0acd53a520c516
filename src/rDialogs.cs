using UnityEngine;

/// <summary>
/// Prefab references for dialogs that are instantiated under this object.
/// </summary>
public class rDialogs : Singleton<rDialogs> {

	//Block out background when displaying a dialog.
	public GameObject dlgBlocker;

	public GameObject sellBuyDlg;
	public GameObject sellObjectDlg;
	public GameObject needCurrencyDlg;
	public GameObject vaultDlg;
	
	protected rDialogs() {}
}
