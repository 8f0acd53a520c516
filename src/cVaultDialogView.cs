/*
 * Shows the vault purchase dialog for one item or for a bulk count. When the player confirms, it
 * sets GameData.PurchaseFromVault to the vault-coins value and runs the stored purchase callback.
 * Show and ShowBulkPurchase share the same setup: the blocker is shown, a fresh dialog is
 * instantiated, pushed on cViewStack with Close as its closer, and filled by Init. Close hides the
 * blocker, destroys the dialog and clears both callbacks.
 */
using UnityEngine;

public class cVaultDialogView : Singleton<cVaultDialogView>
{
	public delegate void PurchaseCallback(mIsoObjectExt item);
	public delegate void BulkPurchaseCallback(mIsoObjectExt item, int count);

	public PurchaseCallback purchaseCallback;
	public BulkPurchaseCallback bulkPurchaseCallback;

	/// <summary>
	/// Item count handed to the bulk callback; set by ShowBulkPurchase.
	/// </summary>
	private int purchasingCount = 0;

	private rVaultDlg refs;

	protected cVaultDialogView()
	{
	}

	public void Show(mIsoObjectExt itemData, PurchaseCallback callback)
	{
		purchaseCallback = callback;
		NGUITools.SetActive(rDialogs.Instance.dlgBlocker, true);

		GameObject vDlg = Instantiate(rDialogs.Instance.vaultDlg) as GameObject;
		cViewStack.Instance.PushView(vDlg, Close);
		// Assigning a parent keeps the world transform, so local scale and position are reset
		// afterwards.
		vDlg.transform.parent = rDialogs.Instance.gameObject.transform;
		vDlg.transform.localScale = Vector3.one;
		vDlg.transform.localPosition = Vector3.zero;

		Init(vDlg);
		// Assigned after Init, because Init is where refs is fetched from the new dialog.
		refs.itemData = itemData;
	}

	public void ShowBulkPurchase(mIsoObjectExt itemData, int count, BulkPurchaseCallback callback)
	{
		bulkPurchaseCallback = callback;
		NGUITools.SetActive(rDialogs.Instance.dlgBlocker, true);
		
		GameObject vDlg = Instantiate(rDialogs.Instance.vaultDlg) as GameObject;
		cViewStack.Instance.PushView(vDlg, Close);
		vDlg.transform.parent = rDialogs.Instance.gameObject.transform;
		vDlg.transform.localScale = Vector3.one;
		vDlg.transform.localPosition = Vector3.zero;
		
		Init(vDlg);
		refs.itemData = itemData;
		purchasingCount = count;
	}

	private void Init(GameObject dialog)
	{
		refs = dialog.GetComponent<rVaultDlg>();
		// Shows the player's vaulted balance.
		refs.coinsCount.text = cData.Instance.PlayerData.BankCoins.ToString();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_PURCHASE_FROM_VAULT", refs.title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT", refs.vaultText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", refs.purchaseFromVault);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CAN_PURCHASE_FROM_VAULT", refs.text);
	}
	
	public void Close()
	{
		NGUITools.SetActive(rDialogs.Instance.dlgBlocker, false);
		Destroy(refs.gameObject);
		purchaseCallback = null;
		bulkPurchaseCallback = null;
		GenericHelper.FreeMemory();
	}

	public void PurchaseFromVault()
	{
		cData.Instance.GameData.PurchaseFromVault = kVault.PURCHASE_FROM_VAULT_COINS;

		// A set bulk callback takes priority over the single-item one.
		if (bulkPurchaseCallback != null)
		{
			bulkPurchaseCallback.Invoke(refs.itemData, purchasingCount);
		}
		else
		{
			purchaseCallback(refs.itemData);
		}

		bulkPurchaseCallback = null;
		purchaseCallback = null;

		cVaultDialogView.Instance.Close();
	}

	public void GetMoreCoins()
	{
	}
}
