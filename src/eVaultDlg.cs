/*
 * Button handlers on the vault purchase dialog, forwarding close and buy to cVaultDialogView.
 */
using UnityEngine;

public class eVaultDlg : MonoBehaviour
{
	public void Close()
	{
		cVaultDialogView.Instance.Close();
	}

	public void PurchaseFromVault()
	{
		cVaultDialogView.Instance.PurchaseFromVault();
	}
}
