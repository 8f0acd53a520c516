/*
 * Builds and drives the vault window. Open instantiates the "Vault" prefab under the HUD camera,
 * stores its rVault on cVault for the other vault classes, and registers cVault.Close on
 * cViewStack. GetInput opens a number-pad keyboard, and Update polls it every frame, passing the
 * finished text once to the stored setter for the deposit or withdraw label. Close destroys the
 * window, re-enables the HUD and drops the callback and keyboard.
 */
using UnityEngine;
using System;

public class cVaultView : Singleton<cVaultView>
{
	public delegate void InputCallback(string InputText);

	/// <summary>
	/// True from GetInput until the keyboard result is delivered; keeps Update from calling back
	/// more than once.
	/// </summary>
	private bool getInput = false;
	private InputCallback callback;
	private TouchScreenKeyboard keyboard;

	protected cVaultView()
	{
	}

	public void Open()
	{
		SNSLoader.Instance.Show();

		GameObject vaultDlg = Instantiate(Resources.Load("Vault")) as GameObject;
		cVault.Instance.vaultRefs = vaultDlg.GetComponent<rVault>();

		// Registered before Init so the view stack closes the window through cVault, which also
		// clears the UI-open flags.
		cViewStack.Instance.PushView(vaultDlg, cVault.Instance.Close);
		
		vaultDlg.transform.parent = cHUD.Instance.hudRefs.camera.transform;
		
		vaultDlg.transform.localPosition = Vector3.zero;
		vaultDlg.transform.localScale = Vector3.one;
		
		Init();

		SNSLoader.Instance.Hide();
	}

	private void Init()
	{
		cVault.Instance.vaultRefs.goldCountLbl.text = cData.Instance.PlayerData.Gold.ToString();
		cVault.Instance.vaultRefs.goldCountVaultedLbl.text = cData.Instance.PlayerData.BankCoins.ToString();
		// Fee shown as a percentage, e.g. a charge of 10 reads "10%".
		cVault.Instance.vaultRefs.depositFeeLbl.text = cData.Instance.GameData.BankDepositCharge + "%";
		// The deposit field starts at the player's full Gold and the withdraw field at 0.
		cVault.Instance.vaultRefs.depositCountLbl.text = cData.Instance.PlayerData.Gold.ToString();
		cVault.Instance.vaultRefs.withdrawCountLbl.text = "0";

		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT", cVault.Instance.vaultRefs.vaultTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", cVault.Instance.vaultRefs.goldText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULTED_GOLD", cVault.Instance.vaultRefs.vaultedGoldText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEPOSIT", cVault.Instance.vaultRefs.depositText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WITHDRAW", cVault.Instance.vaultRefs.withdrawText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEPOSIT_FEE", cVault.Instance.vaultRefs.depositFeeTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEPOSIT", cVault.Instance.vaultRefs.depositBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WITHDRAW", cVault.Instance.vaultRefs.withdrawBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VAULTING_YOUR_GOLD", cVault.Instance.vaultRefs.bottomText);

		// Runs after SetLabelString so the colon follows the localized caption.
		cVault.Instance.vaultRefs.goldText.text += ":";
	}

	public void Close()
	{
		Destroy(cVault.Instance.vaultRefs.gameObject);
		cHUD.Instance.EnableHud(false);
		// With callback and keyboard cleared, Update ignores a keyboard that finishes after the
		// window closes.
		callback = null;
		keyboard = null;
	}

	public void GetInput(InputCallback inputCallback)
	{
		callback = inputCallback;
		getInput = true;
		// Opens with empty text, so keyboard.text holds only what the player types.
		keyboard = TouchScreenKeyboard.Open(String.Empty, TouchScreenKeyboardType.NumberPad);
	}

	public void RefreshLabels()
	{
		cVault.Instance.vaultRefs.goldCountLbl.text = cData.Instance.PlayerData.Gold.ToString();
		cVault.Instance.vaultRefs.goldCountVaultedLbl.text = cData.Instance.PlayerData.BankCoins.ToString();
		// Resets the deposit field to the new full Gold.
		cVault.Instance.vaultRefs.depositCountLbl.text = cData.Instance.PlayerData.Gold.ToString();
	}

	public void SetDepositCount(string ammount)
	{
		cVault.Instance.vaultRefs.depositCountLbl.text = ammount.ToString();
	}

	public void SetWithdrawCount(string ammount)
	{
		cVault.Instance.vaultRefs.withdrawCountLbl.text = ammount.ToString();
	}

	public void ResetInputCountLables()
	{
		cVault.Instance.vaultRefs.depositCountLbl.text = "0";
		cVault.Instance.vaultRefs.withdrawCountLbl.text = "0";
	}

	public void Update()
	{
		if (getInput && keyboard != null && keyboard.done)
		{
			// Cleared before the callback so each GetInput delivers one result.
			getInput = false;
			// If the player types 120 after tapping the deposit field, the deposit label becomes
			// "120", and Deposit later parses it.
			callback(keyboard.text);
		}
	}
}
