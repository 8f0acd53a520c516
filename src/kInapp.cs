/*
 * Constants for in-app purchasing: the store identifiers, the market sent as storeId with every
 * purchase request, and the sandbox flag sent as isSandbox.
 */
using UnityEngine;

public class kInapp
{
    public const string IN_APP_MARKET_TYPE = "GooglePlay";
    public const string GSV_APPLE_STORE_INAPP_MARKET = "AppleStore";
	public const string GSV_GOOGLE_PLAY_INAPP_MARKET = "GooglePlay";	
	public const string GSV_AMAZON_STORE_INAPP_MARKET = "AmazonStore";	
	public const string GSV_EXAMPLE_CHINESE_STORE = "ExampleChineseStore";		
	
	private const int INAPP_PURCHASE_SANDBOX_MODE_ON = 1;
	private const int INAPP_PURCHASE_SANDBOX_MODE_OFF = 0;
	
	/// <summary>
	/// Equals INAPP_PURCHASE_SANDBOX_MODE_ON.
	/// </summary>
	public const int INAPP_PURCHASE_SANDBOX_MODE = 1;//for test purchases PURCHASE_SANDBOX_MODE_ON
}
