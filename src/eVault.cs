/*
 * Button handlers on the vault prefab, each forwarding one click to the cVault singleton,
 * including the two amount-field taps.
 */
using UnityEngine;

public class eVault : MonoBehaviour
{
	public void Close()
	{
		Singleton<cVault>.Instance.Close();
	}

	public void Deposit()
	{
		Singleton<cVault>.Instance.Deposit();
	}

	public void Withdraw()
	{
		Singleton<cVault>.Instance.Withdraw();
	}

	public void DepositTextClick()
	{
		Singleton<cVault>.Instance.DepositInput();
	}

	public void WithdrawTextClick()
	{
		Singleton<cVault>.Instance.WithDrawInput();
	}
}
