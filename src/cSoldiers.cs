public class cSoldiers : Singleton<cSoldiers>
{
	protected cSoldiers ()
	{
	}
	
	/// <summary>
	/// Opens the soldier market
	/// </summary>
	public void Open()
	{
		Singleton<cSoldiersView>.Instance.Open();
	}
	
	/// <summary>
	/// Close the soldier market
	/// </summary>
	public void Close()
	{
		// The tab is cleared before the view closes so the market no longer reports the soldier
		// tab as current.
		Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
		Singleton<cSoldiersView>.Instance.Close();
	}
	
	#region Purchase
	
	/// <summary>
	/// Called when purchase of soldier is initiated
	/// </summary>
	public void PurchaseSoldiers()
	{
        // At or over capacity no purchase starts; the low capacity dialog opens instead.
        if (Singleton<cData>.Instance.PlayerData.ArmyCount >= Singleton<cData>.Instance.GameData.ArmyCapacity)
		{
			Singleton<cLowArmyCapacityDlg>.Instance.Open();
			return;
		}
		
		Singleton<cMarketPurchase>.Instance.BeginPurchase(Singleton<cData>.Instance.PlayerData.SoldierUnit.ItemType, 
			21);
	}
	
	/// <summary>
	/// Called when the soldier is purchased successfully
	/// </summary>
	public void PurchaseComplete(int purchasedSoldiersCount)
	{
		Singleton<cSoldiersView>.Instance.RefreshLabels();
		Singleton<cSoldiersView>.Instance.PurchaseSoldiersAnimation(purchasedSoldiersCount);
	}
	
	#endregion
}
