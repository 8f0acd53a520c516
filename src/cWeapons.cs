/*
 * Opens the weapon page a frame after the request, telling the tutorial first when it is running.
 * After a weapon purchase or sale, it routes the refresh either to the VIP market or to the army
 * market and the weapon page.
 */
using System.Collections;
public class cWeapons : Singleton<cWeapons>
{
	protected cWeapons ()
	{
	}
	
	#region Open/Close

	/// <summary>
	/// Opens the weapon market
	/// </summary>
	public void Open()
	{
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		       Singleton<cTutorial>.Instance.WeaponTabSelected();
		
		StartCoroutine(OpenCoroutine());
	}
	
	IEnumerator OpenCoroutine()
	{		
		yield return null;
		Singleton<cWeaponsView>.Instance.Open();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	public void WeaponsPurchasedOrSold(int itemId, int count, int maxCount)
	{
		if(Singleton<cVip>.Instance.isOpen)
		{
			Singleton<cVip>.Instance.ReOpenVipMarket();
			Singleton<cVip>.Instance.RefreshLabels();
		}
		else
		{
			Singleton<cArmyMarket>.Instance.RefreshLabels();
			// The counter is stored before UpdateItemCount, because its sold-out check reads it.
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(itemId, count);
			Singleton<cWeaponsView>.Instance.UpdateItemCount(itemId, count, maxCount);
			Singleton<cWeaponsView>.Instance.RefreshItemsCosts(true);
		}
	}
	

	/// <summary>
	/// Close the weapon market
	/// </summary>
	public void Close()
	{
		Singleton<cWeaponsView>.Instance.Close();
	}
	
	#endregion
}
