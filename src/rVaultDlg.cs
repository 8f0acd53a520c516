/*
 * Labels and pending item for the purchase dialog; cVaultDialogView fills them and reads itemData
 * on purchase.
 */
using UnityEngine;

public class rVaultDlg : MonoBehaviour
{
	public UILabel title;
	public UILabel vaultText;
	public UILabel text;
	public UILabel purchaseFromVault;
	public UILabel coinsCount;

	public mIsoObjectExt itemData;
}
