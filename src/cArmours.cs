/*
 * Routes the armour tab's open, close and purchase events to the armour view and the other market
 * singletons. Open waits one frame before building the view and hiding the loader. A purchase
 * either refreshes the VIP store, or records the new count and updates the army market labels and
 * that item's cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#region cArmours

public class cArmours : Singleton<cArmours> {
	
	protected cArmours () {}
	
	public void Open(){
		StartCoroutine(OpenCoroutine());
	}

	/// <summary>
	/// Yielding null first defers the view build to the next frame, so it starts after the caller
	/// returns.
	/// </summary>
	IEnumerator OpenCoroutine() {
		yield return null;
		Singleton<cArmoursView>.Instance.Open();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	public void ArmoursPurchasedOrSold(int itemId, int count, int maxCount){

		if (Singleton<cVip>.Instance.isOpen) {
			// The item bought was from VIP store
			Singleton<cVip>.Instance.ReOpenVipMarket ();
			Singleton<cVip>.Instance.RefreshLabels ();
		} else {
			Singleton<cArmyMarket>.Instance.RefreshLabels();
			// The counter is written before the view updates, because UpdateItemCount reads it
			// back for the sold-out check.
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(itemId, count);
			Singleton<cArmoursView>.Instance.UpdateItemCount(itemId, count, maxCount);
			Singleton<cArmoursView>.Instance.RefreshItemsCosts (true);
		}
		
	}
	
	public void Close(){
		Singleton<cArmoursView>.Instance.Close();
	}
	
}

#endregion
