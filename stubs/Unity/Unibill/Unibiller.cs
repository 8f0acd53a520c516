// Stand-in for Unibill (headless): a fake app store that answers unpaid unless a test has armed a success.
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace Unibill
{
	/// <summary>Holds the store's next-frame answers (the namespace Unibill is imported by the game).</summary>
	internal static class StoreQueue
	{
		static readonly List<Action> pending = new List<Action>();

		static StoreQueue()
		{
			Loop.AddTicker(() =>
			{
				Action[] due = pending.ToArray();
				pending.Clear();
				foreach (Action a in due) a();
			});
			Loop.OnReset(pending.Clear);
		}

		/// <summary>Runs the answer on the next frame, as a store answers after its own dialog.</summary>
		public static void Later(Action answer) => pending.Add(answer);
	}
}

public enum PurchaseType
{
	Consumable,
	NonConsumable,
	Subscription,
}

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR,
}

public class ProductDefinition
{
	public ProductDefinition(string id, PurchaseType type)
	{
		PlatformSpecificId = id;
		Type = type;
	}

	public string PlatformSpecificId { get; private set; }
	public PurchaseType Type { get; private set; }
}

public class PurchasableItem
{
	internal PurchasableItem(string id, PurchaseType type, string price)
	{
		Id = id;
		PurchaseType = type;
		localizedPriceString = price;
	}

	public string Id { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
	public string localizedPriceString { get; private set; }
}

public class PurchaseEvent
{
	internal PurchaseEvent(PurchasableItem item, string receipt, string transactionId)
	{
		PurchasedItem = item;
		Receipt = receipt;
		TransactionId = transactionId;
	}

	public PurchasableItem PurchasedItem { get; private set; }
	public string Receipt { get; private set; }
	public string TransactionId { get; private set; }
}

/// <summary>
/// The store. Initialise keeps the products and reports ready; a purchase is cancelled (the user
/// paid nothing) unless a test armed the next one with ArmNextPurchaseForTest(true).
/// </summary>
public static class Unibiller
{
	/// <summary>The price every product shows: there is no store to ask.</summary>
	public const string PlainPrice = "$0.99";

	public static event Action<UnibillState> onBillerReady;
#pragma warning disable CS0414 // restores and deferred purchases never happen headless
	public static event Action<bool> onTransactionsRestored;
#pragma warning restore CS0414
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning disable CS0414
	public static event Action<PurchasableItem> onPurchaseDeferred;
#pragma warning restore CS0414

	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
	static bool? armed;
	static int transactions;

	static Unibiller()
	{
		Loop.OnReset(() =>
		{
			items.Clear();
			armed = null;
			onBillerReady = null;
			onTransactionsRestored = null;
			onPurchaseCancelled = null;
			onPurchaseFailed = null;
			onPurchaseCompleteEvent = null;
			onPurchaseDeferred = null;
		});
	}

	/// <summary>Test hook: the next initiatePurchase succeeds (true) or is cancelled (false).</summary>
	public static void ArmNextPurchaseForTest(bool succeed) => armed = succeed;

	public static void Initialise(List<ProductDefinition> runtimeProducts)
	{
		foreach (ProductDefinition p in runtimeProducts)
			if (p.PlatformSpecificId != null)
				items[p.PlatformSpecificId] = new PurchasableItem(p.PlatformSpecificId, p.Type, PlainPrice);
		Unibill.StoreQueue.Later(() => onBillerReady?.Invoke(UnibillState.SUCCESS));
	}

	public static PurchasableItem GetPurchasableItemById(string unibillPurchasableId)
	{
		if (unibillPurchasableId == null) return null;
		return items.TryGetValue(unibillPurchasableId, out PurchasableItem item) ? item : null;
	}

	/// <summary>Answers on the next frame: cancelled, or completed when a test armed a success. An unknown product fails.</summary>
	public static void initiatePurchase(string purchasableId, string developerPayload = "")
	{
		bool succeed = armed == true;
		armed = null;
		PurchasableItem item = GetPurchasableItemById(purchasableId);
		if (item == null)
		{
			var unknown = new PurchasableItem(purchasableId, PurchaseType.Consumable, "");
			Unibill.StoreQueue.Later(() => onPurchaseFailed?.Invoke(unknown));
			return;
		}
		if (!succeed)
		{
			Unibill.StoreQueue.Later(() => onPurchaseCancelled?.Invoke(item));
			return;
		}
		int n = ++transactions;
		string transactionId = "TEST-TRANSACTION-" + n;
		// Shaped as a Google Play receipt: JSON holding the signed purchase data and its signature.
		string data = fastJSON.JSON.ToJSON(new Dictionary<string, object>
		{
			{ "orderId", transactionId },
			{ "productId", item.Id },
			{ "purchaseToken", "test-token-" + n },
			{ "developerPayload", developerPayload ?? "" },
		});
		string receipt = fastJSON.JSON.ToJSON(new Dictionary<string, object> { { "json", data }, { "signature", "test-signature-" + n } });
		var e = new PurchaseEvent(item, receipt, transactionId);
		Unibill.StoreQueue.Later(() => onPurchaseCompleteEvent?.Invoke(e));
	}
}
