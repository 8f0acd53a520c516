/*
 * Starts the Unity Analytics SDK with the kAnalytics project ID on Start.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {

	// Use this for initialization
	void Start () {

		UnityAnalytics.StartSDK (kAnalytics.unityAnalyticsProductID);
	}
}
