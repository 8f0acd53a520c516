/// <summary>
/// Singleton that passes purchase completion and failure on to cChineseInappInterface, which then
/// notifies cInappHelper or hides the loader.
/// </summary>
public class cChineseExampleInAppManager : Singleton<cChineseExampleInAppManager>
{
	public cChineseExampleInAppManager()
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
