/*
 * Sends vault withdraw and deposit requests as GET paths of the form prefix/UniqueId/amount and
 * applies the responses. Each Do method shows the SNSLoader, records goal progress and sends the
 * request with a completion and a failure callback; every callback path ends by hiding the loader.
 * On success the user dictionary under "i4" supplies the new Gold ("i22") and BankCoins ("i172"),
 * and cVault then refreshes its labels and clears the input fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cVaultServer : Singleton<cVaultServer>
{
    private const string WITHDRAW_URL_STRING = "bw/f/";
    private const string DEPOSIT_URL_STRING = "bd/f/";

	protected cVaultServer()
	{
	}

    public void DoWithdraw(int amount)
    {
        SNSLoader.Instance.Show();

		// Goal progress is recorded when the request is sent, before any response arrives.
		cGoalsUpdate.Instance.Update_GOAL_WITHDRAW(amount);

        // Example: UniqueId "abc" and amount 250 give "bw/f/abc/250".
        string urlString = WITHDRAW_URL_STRING +
            cData.Instance.GameData.UniqueId + "/" + amount;

        cServer.Instance.SendGetRequest(urlString, WithdrawComplete, WithdrawFailed, kServer.REQUEST_TYPE.None, false);
    }

    public void WithdrawComplete(Dictionary<string, object> responseDict)
    {
        // The sound plays before the error check, so it also plays when the error dialog is shown.
        cAudio.Instance.PlaySfxVaultTransaction();

        string errorCode = GenericHelper.GetString("i8", responseDict);

        // Only "5004" under "i8" takes the rejection path; any other value, or none, takes the
        // success path.
        if (errorCode != null && errorCode.Equals("5004"))
        {
            cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
        }
        else
        {
			Dictionary<string, object> userDataObj = GenericHelper.GetDictionary("i4", responseDict);
            cCommonDialog.Instance.Show("KEY_TRANSACTION_COMPLETED", "KEY_YOUR_TRANSACTION_COMPLETED", cCommonDialog.dialogButtonType.Ok);
            cData.Instance.PlayerData.Gold = GenericHelper.GetInt("i22", userDataObj);
            cData.Instance.PlayerData.BankCoins = GenericHelper.GetInt("i172", userDataObj);
			cVault.Instance.RefreshLabels();
			cVault.Instance.ResetInputCountLables();
			// Passes false to UpdateUserData, while DepositComplete passes true.
			cData.Instance.UpdateUserData(userDataObj, false);
        }

		SNSLoader.Instance.Hide();
    }

    public void WithdrawFailed()
    {
		cCommonDialog.Instance.Show("KEY_INVALID_TRANSACTION", "KEY_ENTER_VALID_AMMOUNT", cCommonDialog.dialogButtonType.Ok);
		SNSLoader.Instance.Hide();
    }

	public void DoDeposit(int amount)
	{
        SNSLoader.Instance.Show();

		cGoalsUpdate.Instance.Update_GOAL_DEPOSIT(amount);

		string urlString = DEPOSIT_URL_STRING + 
							cData.Instance.GameData.UniqueId + "/" + amount;

		cServer.Instance.SendGetRequest(urlString, DepositComplete, DepositFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void DepositComplete(Dictionary<string, object> responseDict)
	{
		string errorCode = GenericHelper.GetString("i8", responseDict);
		Dictionary<string, object> userDataObj = GenericHelper.GetDictionary("i4", responseDict);
		// Unlike the withdraw path, the user data is applied before the response is checked, so it
		// runs on both branches.
		cData.Instance.UpdateUserData(userDataObj, true);
		string deltaGold = GenericHelper.GetString("i161", responseDict);

		// "5002" under "i161" selects the lost-coins dialog; on that branch only the labels are
		// refreshed and the typed amounts stay.
		if (deltaGold != null && deltaGold.Equals("5002"))
		{
            cCommonDialog.Instance.Show("KEY_OOPS", "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok);

			cVault.Instance.RefreshLabels();
		}
		else
		{
			cCommonDialog.Instance.Show("KEY_TRANSACTION_COMPLETED", "KEY_YOUR_TRANSACTION_COMPLETED", cCommonDialog.dialogButtonType.Ok);
            cData.Instance.PlayerData.Gold = GenericHelper.GetInt("i22", userDataObj);
            cData.Instance.PlayerData.BankCoins = GenericHelper.GetInt("i172", userDataObj);
			cVault.Instance.RefreshLabels();
			cVault.Instance.ResetInputCountLables();
			cAudio.Instance.PlaySfxVaultTransaction();
		}
		
		SNSLoader.Instance.Hide();
	}

	public void DepositFailed()
	{
        // Passes strings already resolved by cLocale.GetString, where WithdrawFailed passes the
        // keys themselves.
        cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"), cLocale.Instance.GetString("KEY_ENTER_VALID_AMMOUNT"), cCommonDialog.dialogButtonType.Ok);
		SNSLoader.Instance.Hide();
	}
}
