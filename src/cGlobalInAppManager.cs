/*
 * Wraps the Unibill billing library. Initialize subscribes the handlers to Unibiller's events and
 * then starts Unibill with the product list, and Purchase asks Unibill to buy one product. A
 * completed purchase is first saved as the pending purchase and then sent to cInAppServer.
 * Cancelled, deferred and failed purchases only log and hide the SNSLoader overlay.
 */
using System.Collections.Generic;
using Unibill;
using DebugUtility;

public class cGlobalInAppManager : Singleton<cGlobalInAppManager> 
{		
	public cGlobalInAppManager()
	{
		
	}

	public void Initialize(List<ProductDefinition> prods)
	{		
        // Handlers are attached before Unibiller.Initialise runs, so events raised during
        // initialisation reach them; calling Initialize twice would attach each handler twice.
        Unibiller.onBillerReady += OnBillerReady;
        Unibiller.onTransactionsRestored += OnTransactionsRestored;
        Unibiller.onPurchaseCancelled += OnCancelled;
        Unibiller.onPurchaseFailed += OnFailed;
        Unibiller.onPurchaseCompleteEvent += OnPurchased;
        Unibiller.onPurchaseDeferred += OnDeferred;

        Unibiller.Initialise(prods);		
	}

	public void Purchase(string productID)
	{
		DebugUtility.Debug.Log("purchasing: " + productID); 
        Unibiller.initiatePurchase(productID, string.Empty);
    }

	private void OnBillerReady(UnibillState state)
	{
	}

	private void OnTransactionsRestored(bool success)
	{
		DebugUtility.Debug.Log("Transactions restored.");
	}

	private void OnPurchased(PurchaseEvent e)
	{
		DebugUtility.Debug.Log("purchase id:  " + e.PurchasedItem.Id);

		// Saving the receipt before the server call lets cInappHelper.CheckForPendingPurchases
		// resend it the next time the store is initialised.
		Singleton<cInappHelper>.Instance.AddPendingPurchase(e.PurchasedItem.Id, e.Receipt, e.TransactionId);

		Singleton<cInAppServer>.Instance.PurchaseItem(e.PurchasedItem.Id, e.Receipt, e.TransactionId);
    }

	private void OnCancelled(PurchasableItem item)
	{
		DebugUtility.Debug.Log("Purchase cancelled: " + item.Id);
		Singleton<SNSLoader>.Instance.Hide();
    }

	private void OnDeferred(PurchasableItem item)
	{
		DebugUtility.Debug.Log("Purchase deferred blud: " + item.Id);
		Singleton<SNSLoader>.Instance.Hide();
    }

	private void OnFailed(PurchasableItem item)
	{
		DebugUtility.Debug.Log("Purchase failed: " + item.Id);
		Singleton<SNSLoader>.Instance.Hide();
	}
	

	public void Close()
	{

	}
}
