/*
 * A singleton whose Show, RetryConnection and Close methods have empty bodies, so calling them
 * does nothing.
 */
using UnityEngine;

public class cPurchaseFromVaultDlg : Singleton<cPurchaseFromVaultDlg> {

	protected cPurchaseFromVaultDlg() {}
	
	#region Members
	
	public void Show()
	{
	}

	public void RetryConnection()
	{
	}
	
	public void Close()
	{
	}
	
	#endregion

}
