/*
 * Builds and drives a pop-up for restoring stamina or energy with boost items. Open must run
 * first: it instantiates the RefillDialog prefab under the HUD camera and caches its rRefillDialog
 * component, which ShowStaminaRefill or ShowEnergyRefill then fill in. Each Show method picks
 * buy-and-refill mode when the player owns none of that boost and refill mode otherwise, and
 * stores the choice in dialogType. BuyBtnClicked, reached through eRefillDialog, switches on that
 * stored mode to check gems and call cRefillDialogServer. Close destroys the instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class cRefillDialogView : Singleton<cRefillDialogView>
{
	/// <summary>
	/// Records which mode the last Show call chose; None, set by Open, makes BuyBtnClicked do
	/// nothing.
	/// </summary>
	public enum DialogType
	{
		None = 1,
		StaminaBuyAndRefill,
		StaminaRefill,
		EnergyBuyAndRefill,
		EnergyRefill
	}


	/// <summary>
	/// Component on the live dialog instance, assigned in Open and set to null in Close, so every
	/// Show call needs a prior Open.
	/// </summary>
	rRefillDialog rRefillDialog;
	/// <summary>
	/// Kept from ShowStaminaRefill and forwarded to the stamina server calls in BuyBtnClicked;
	/// ShowEnergyRefill leaves it unchanged and the energy calls do not read it.
	/// </summary>
	private bool isRetryRequest = false;

	private DialogType dialogType;


	public void ShowStaminaRefill (bool isRetryRequest = false)
	{
		this.isRetryRequest = isRetryRequest;
		rRefillDialog.boostImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (Singleton<cData>.Instance.GameData.BoostStaminaObject, rRefillDialog.boostImage);
		// Forces the icon to 124 by 124 whatever size the returned texture has.
		rRefillDialog.boostImage.width = 124;
		rRefillDialog.boostImage.height = 124;
		Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA", rRefillDialog.titleLbl);
		
		// With no stamina boosts owned, shows the diamond price and pack size and hides the
		// refill-only group; the else-if below covers every positive count, so exactly one branch
		// runs.
		if (Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount <= 0) {
			dialogType = DialogType.StaminaBuyAndRefill;
			rRefillDialog.value_price_Lbl.text = "" + Singleton<cData>.Instance.GameData.BoostStaminaObject.Diamonds;
			Dictionary<string, string> dynamicData = new Dictionary<string, string> ();
			// The pack text uses BoostCount, while the guidance text below uses BoostQuantity.
			dynamicData.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostStaminaObject.BoostCount.ToString ());
			rRefillDialog.text_packOf_Lbl.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_PACK_OF_STAMINA_POTIONS", dynamicData);
			
			// Stamina left after the steps of a running battle, e.g. Stamina 30 with 5 battle
			// steps gives 25; with StaminaCap 40 that leaves 15 free, and a BoostQuantity of 20 is
			// capped to 15.
			int stamina = Singleton<cData>.Instance.PlayerData.Stamina;
			if (Singleton<cBattle>.Instance.battleData != null) {
				stamina -= Singleton<cBattle>.Instance.battleData.BattleStepsCounter;
			}
			int staminaCapLeft = Singleton<cData>.Instance.PlayerData.StaminaCap - stamina;
			int staminathatCanRefill = Mathf.Min (staminaCapLeft, Singleton<cData>.Instance.GameData.BoostStaminaObject.BoostQuantity);
			
			Dictionary<string, string> dynamicData1 = new Dictionary<string, string> ();
			dynamicData1.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostStaminaObject.BoostQuantity.ToString ());
			rRefillDialog.guidanceLabel.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_STAMINA_REFILL_INFO", dynamicData1);
			
			Singleton<cLocale>.Instance.SetLabelString ("KEY_BUY_AND_REFILL", rRefillDialog.text_buy_refil_Lbl);
			
			NGUITools.SetActive (rRefillDialog.buyAndRefillElements.gameObject, true);
			NGUITools.SetActive (rRefillDialog.refillElements.gameObject, false);
		} else if (Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0) {
			dialogType = DialogType.StaminaRefill;
			Singleton<cLocale>.Instance.SetLabelString ("KEY_REFILL", rRefillDialog.text_refil_Lbl);
			NGUITools.SetActive (rRefillDialog.buyAndRefillElements.gameObject, false);
			NGUITools.SetActive (rRefillDialog.refillElements.gameObject, true);
			
			int stamina = Singleton<cData>.Instance.PlayerData.Stamina;
			if (Singleton<cBattle>.Instance.battleData != null) {
				stamina -= Singleton<cBattle>.Instance.battleData.BattleStepsCounter;
			}
			int staminaCapLeft = Singleton<cData>.Instance.PlayerData.StaminaCap - stamina;
			int staminathatCanRefill = Mathf.Min (staminaCapLeft, Singleton<cData>.Instance.GameData.BoostStaminaObject.BoostQuantity);
			
			// The label field named for stamina receives this text in both stamina and energy
			// refill modes.
			rRefillDialog.text_refill_your_stamina_Lbl_onlyRefil.text = Singleton<cLocale>.Instance.GetString ("KEY_STAMINA_USAGE_INFO");
			Dictionary<string, string> dynamicData = new Dictionary<string, string> ();
			dynamicData.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostStaminaObject.BoostQuantity.ToString ());
			rRefillDialog.guidanceLabel.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_STAMINA_REFILL_INFO", dynamicData);
			
			Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", rRefillDialog.text_owned_Lbl);
			rRefillDialog.value_owned_Lbl.text = "" + Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount;
		}
	}


	/// <summary>
	/// Energy counterpart of ShowStaminaRefill; it takes no retry flag and subtracts no battle
	/// steps from the current amount.
	/// </summary>
	public void ShowEnergyRefill ()
	{
		rRefillDialog.boostImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (Singleton<cData>.Instance.GameData.BoostEnergyObject, rRefillDialog.boostImage);
		rRefillDialog.boostImage.width = 124;
		rRefillDialog.boostImage.height = 124;
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY", rRefillDialog.titleLbl);
		
		if (Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount <= 0) {
			dialogType = DialogType.EnergyBuyAndRefill;
			rRefillDialog.value_price_Lbl.text = "" + Singleton<cData>.Instance.GameData.BoostEnergyObject.Diamonds;
			Dictionary<string, string> dynamicData = new Dictionary<string, string> ();
			dynamicData.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostEnergyObject.BoostCount.ToString ());
			rRefillDialog.text_packOf_Lbl.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_PACK_OF_ENERGY_POTIONS", dynamicData);
			
			// Free room below the cap, e.g. Energy 8 with EnergyCap 10 gives 2, and the min with a
			// BoostQuantity of 5 gives 2.
			int playerCoins = Singleton<cData>.Instance.PlayerData.Energy;
			int coinsCapLeft = Singleton<cData>.Instance.PlayerData.EnergyCap - playerCoins;
			int coinsThatCanRefill = Mathf.Min (coinsCapLeft, Singleton<cData>.Instance.GameData.BoostEnergyObject.BoostQuantity);
			
			Dictionary<string, string> dynamicData1 = new Dictionary<string, string> ();
			dynamicData1.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostEnergyObject.BoostQuantity.ToString ());
			rRefillDialog.guidanceLabel.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_ENERGY_REFILL_INFO", dynamicData1);
			
			Singleton<cLocale>.Instance.SetLabelString ("KEY_BUY_AND_REFILL", rRefillDialog.text_buy_refil_Lbl);
			
			NGUITools.SetActive (rRefillDialog.buyAndRefillElements.gameObject, true);
			NGUITools.SetActive (rRefillDialog.refillElements.gameObject, false);
		} else if (Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount > 0) {
			dialogType = DialogType.EnergyRefill;
			Singleton<cLocale>.Instance.SetLabelString ("KEY_REFILL", rRefillDialog.text_refil_Lbl);
			NGUITools.SetActive (rRefillDialog.buyAndRefillElements.gameObject, false);
			NGUITools.SetActive (rRefillDialog.refillElements.gameObject, true);
			int playerCoins = Singleton<cData>.Instance.PlayerData.Energy;
			int coinsCapLeft = Singleton<cData>.Instance.PlayerData.EnergyCap - playerCoins;
			int coinsThatCanRefill = Mathf.Min (coinsCapLeft, Singleton<cData>.Instance.GameData.BoostEnergyObject.BoostQuantity);
			
			rRefillDialog.text_refill_your_stamina_Lbl_onlyRefil.text = Singleton<cLocale>.Instance.GetString ("KEY_ENERGY_USAGE_INFO");
			Dictionary<string, string> dynamicData = new Dictionary<string, string> ();
			dynamicData.Add ("FMT_QUANTITY", Singleton<cData>.Instance.GameData.BoostEnergyObject.BoostQuantity.ToString ());
			rRefillDialog.guidanceLabel.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_ENERGY_REFILL_INFO", dynamicData);
			
			Singleton<cLocale>.Instance.SetLabelString ("KEY_OWNED", rRefillDialog.text_owned_Lbl);
			rRefillDialog.value_owned_Lbl.text = "" + Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount;
		}
	}


	/// <summary>
	/// Acts on the mode set by the last Show call. Buy modes compare gems with the boost's Diamonds
	/// price, where an equal amount is enough, and either ask the server to buy and refill or open
	/// the need-diamonds dialog; refill modes go straight to the server.
	/// </summary>
	public void BuyBtnClicked ()
	{
		switch (dialogType) {
		case DialogType.EnergyBuyAndRefill:
			if (Singleton<cData>.Instance.PlayerData.Gems >= Singleton<cData>.Instance.GameData.BoostEnergyObject.Diamonds) {
				// The energy purchase passes 3 and a fixed false retry flag, while the stamina
				// purchase below passes 4 and isRetryRequest.
				Singleton<cRefillDialogServer>.Instance.BoostPurchaseAndRefill (3, false);
			} else {
				Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg ();
			}
			break;
		case DialogType.EnergyRefill:
			Singleton<cRefillDialogServer>.Instance.EnergyRefill ();
			break;
		case DialogType.StaminaBuyAndRefill:
			if (Singleton<cData>.Instance.PlayerData.Gems >= Singleton<cData>.Instance.GameData.BoostStaminaObject.Diamonds) {
				Singleton<cRefillDialogServer>.Instance.BoostPurchaseAndRefill (4, isRetryRequest);
			} else {
				Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg ();
			}
			break;
		case DialogType.StaminaRefill:
			Singleton<cRefillDialogServer>.Instance.StaminaRefill (isRetryRequest);
			break;
		// None, or any unset mode, leaves the click without effect.
		default:
			break;
		}
	}


	/// <summary>
	/// Creates the dialog and must precede either Show method. The prefab is loaded from Resources,
	/// pushed on cViewStack with a callback that calls Close with its default argument, parented to
	/// the HUD camera, and reset to zero local position and unit scale.
	/// </summary>
	public void Open ()
	{
		dialogType = DialogType.None;
		GameObject refillDialog = Instantiate (Resources.Load ("RefillDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView (refillDialog, () => Close ());
		refillDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		refillDialog.transform.localPosition = Vector3.zero;
		refillDialog.transform.localScale = Vector3.one;
		rRefillDialog = refillDialog.GetComponent<rRefillDialog> ();
	}


	/// <summary>
	/// Destroys the dialog instance and drops the reference, so a second call without a new Open
	/// would dereference null. Passing false skips re-enabling the hub map 2D camera events.
	/// </summary>
	public void Close (bool shouldEnable2DEvents = true)
	{
		if (shouldEnable2DEvents) {
			Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType (true);
		}
		Object.Destroy (rRefillDialog.gameObject);
		rRefillDialog = null;
	}
}
