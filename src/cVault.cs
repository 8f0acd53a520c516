/*
 * Vault controller. Open and Close set the isOpen and cIso.isUIOpen flags and hand the window to
 * cVaultView. Deposit and Withdraw check the amount typed into the view's label before calling
 * cVaultServer, and the input methods open the number keyboard with the setter for the matching
 * label.
 */
using UnityEngine;
using DebugUtility;

public class cVault : Singleton<cVault>
{
	public bool isOpen = false;

	public rVault vaultRefs;

	protected cVault()
	{
	}

	public void Open()
	{
		isOpen = true;
		Singleton<cIso>.Instance.isUIOpen = true;
		cHUD.Instance.DisableHud(false);
		cVaultView.Instance.Open();
	}

	public void Close()
	{
		DebugUtility.Debug.Log("closing vault...");
		isOpen = false;
		cVaultView.Instance.Close();
		Singleton<cIso>.Instance.isUIOpen = false;
		GenericHelper.FreeMemory();
	}

	public void RefreshLabels()
	{
		cVaultView.Instance.RefreshLabels();
	}

	public void ResetInputCountLables()
	{
		cVaultView.Instance.ResetInputCountLables();
	}

	public void Withdraw()
	{
		int iAmount = 0;

		// Empty or non-numeric text, or a value outside int range, fails parsing and shows the
		// invalid-amount dialog.
		if(!int.TryParse(vaultRefs.withdrawCountLbl.text, out iAmount))
		{
			cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		// Valid withdrawals run from 1 to BankCoins: with 500 banked, 0 and 600 are rejected and
		// 500 is sent to the server.
		if(iAmount > cData.Instance.PlayerData.BankCoins | iAmount <= 0)
		{
			cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
		}
		else
		{
			cVaultServer.Instance.DoWithdraw(iAmount);
		}
	}

	public void Deposit()
	{
		int iAmount = 0;

		if(!int.TryParse(vaultRefs.depositCountLbl.text, out iAmount))
		{
			cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
			return;
		}

		// Deposits are capped by Gold instead of BankCoins.
		if(iAmount > cData.Instance.PlayerData.Gold | iAmount <= 0)
		{
			cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
		}
		else
		{
			cVaultServer.Instance.DoDeposit(iAmount);
		}
	}

	public void WithDrawInput()
	{
		cVaultView.Instance.GetInput(cVaultView.Instance.SetWithdrawCount);
	}

	public void DepositInput()
	{
		cVaultView.Instance.GetInput(cVaultView.Instance.SetDepositCount);
	}
}
