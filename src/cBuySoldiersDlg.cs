/*
 * A quantity picker for buying soldiers. ShowArmyPurchaseDialog builds the dialog from a prefab,
 * registers Close as its back action, keeps the caller's callback and sizes the slider from the
 * remaining army capacity. SliderValueUpdate turns the slider position into a count and a coin
 * cost. BuyItem passes that count to the callback and then destroys the dialog; refs and
 * selectedCount carry state between these calls.
 */
using UnityEngine;

public class cBuySoldiersDlg : Singleton<cBuySoldiersDlg> {
	
	protected cBuySoldiersDlg () {}
	
	public delegate void PurchaseCallback(int count);
	
	/// <summary>
	/// Set per opening and cleared by Close.
	/// </summary>
	public PurchaseCallback purchaseCallback;

	private rBuySoldiersDlg refs;

	private int selectedCount = 1;
	
	private void Init(GameObject dialog){
		refs = dialog.GetComponent<rBuySoldiersDlg>();

		Singleton<cLocale>.Instance.SetLabelString("KEY_GOLD", refs.goldLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_QUANTITY", refs.quantityLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", refs.buyLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIER", refs.title);
		
		refs.goldLbl.text += ":";
		refs.quantityLbl.text += ":";

	}

	public void ShowArmyPurchaseDialog(PurchaseCallback callback){

		GameObject dialog = Instantiate(Resources.Load("BuySoldiersDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);
		
		purchaseCallback = callback;

		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		
		Init(dialog);

		refs.coinsCost.text = Singleton<cData>.Instance.GameData.SoldierPrice.ToString();

		selectedCount = 1;
		refs.slider.value = 0;
		// One slider step per free army slot: capacity 10 with 7 soldiers gives 3 steps.
		refs.slider.numberOfSteps = Singleton<cData>.Instance.GameData.ArmyCapacity - Singleton<cData>.Instance.PlayerData.ArmyCount;
		refs.itemCount.text = Singleton<cData>.Instance.PlayerData.ArmyCount + "/" + Singleton<cData>.Instance.GameData.ArmyCapacity;
		
		// With a single step there is nothing to choose, so the slider is disabled and faded, and
		// the count stays 1.
		if(refs.slider.numberOfSteps == 1){
			selectedCount = 1;
			refs.slider.enabled = false;
			refs.slider.alpha = 0.3f;
		}
		
		// Cost is marked short when Gold cannot cover the selected count times SoldierPrice.
		if(Singleton<cData>.Instance.PlayerData.Gold < selectedCount * Singleton<cData>.Instance.GameData.SoldierPrice) {
			GenericHelper.SetLessCurrencyTextColor(refs.coinsCost);
		}else{
			refs.coinsCost.color = Color.white;
            refs.coinsCost.snsForceStyle = true;
        }

	}
	
	public void Close()
	{
		purchaseCallback = null;
		Destroy(refs.gameObject);
	}
	
	public void BuyItem()
	{
		// The count goes to the callback before Close, which clears it.
		purchaseCallback(selectedCount);

		Close ();
	}
    
	public void SliderValueUpdate()
	{
		// With 3 steps the slider values are 0, 0.5 and 1: 0 gives 1, 0.5 gives (int)1.5 + 1 = 2,
		// and 1 gives 4, which the next check lowers to 3.
		selectedCount =	(int)(refs.slider.value * refs.slider.numberOfSteps) + 1;
        
        if (refs.slider.value == 1) {
            selectedCount--;
        }

		refs.itemQuantity.text = selectedCount.ToString();
		refs.coinsCost.text = (selectedCount * Singleton<cData>.Instance.GameData.SoldierPrice).ToString();
		
		if(Singleton<cData>.Instance.PlayerData.Gold < selectedCount * Singleton<cData>.Instance.GameData.SoldierPrice) {
			GenericHelper.SetLessCurrencyTextColor(refs.coinsCost);
		}else{
			refs.coinsCost.color = Color.white;
            refs.coinsCost.snsForceStyle = true;
        }
		
	}
}
