// Stand-in for the Unity Analytics plugin (UnityEngine.Cloud.Analytics, headless): nothing is sent; calls answer Ok once started.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized,
	}

	public static class UnityAnalytics
	{
		static bool started;

		public static AnalyticsResult StartSDK(string appId)
		{
			started = true;
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			started ? AnalyticsResult.Ok : AnalyticsResult.NotInitialized;

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) =>
			started ? AnalyticsResult.Ok : AnalyticsResult.NotInitialized;
	}
}
