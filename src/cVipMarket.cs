/// <summary>
/// Passes open and close of the VIP market tab through to its view.
/// </summary>
public class cVipMarket : Singleton<cVipMarket>
{
	#region SINGLETON
	
	protected cVipMarket() { }
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void Open()
	{
		Singleton<cVipMarketView>.Instance.Open ();
	}
	
	public void Close()
	{
		Singleton<cVipMarketView>.Instance.Close ();
	}
	
	#endregion
}
