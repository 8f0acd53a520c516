/// <summary>
/// Singleton with the same forwarding as cChineseExampleInAppManager: purchase completion and
/// failure both go to cChineseInappInterface.
/// </summary>
public class cChineseInappManager : Singleton<cChineseInappManager>
{
	public cChineseInappManager()
	{
		
	}

	public void InitializeSDK()
	{

	}

	public void PurchaseStart(string productID)
	{
		
	}

	public void PurchaseComplete()
	{
		Singleton<cChineseInappInterface>.Instance.PurchaseComplete();
	}

	public void PurchaseFailed()
	{
		Singleton<cChineseInappInterface>.Instance.PurchaseFailed();
	}

}
