/*
 * Receives store purchase outcomes: completion goes to cInappHelper.ChineseStorePurchaseComplete,
 * and failure only hides the SNSLoader overlay.
 */
using UnityEngine;
using fastJSON;
using System.Security.Cryptography;
using DebugUtility;

public class cChineseInappInterface : Singleton<cChineseInappInterface>
{
	public cChineseInappInterface()
	{
		
	}

	public void InitializeSDK()
	{

	}

	public void PurchaseStart(string productId)
	{

	}

	public void PurchaseComplete()
	{
		Singleton<cInappHelper>.Instance.ChineseStorePurchaseComplete();
	}

	public void PurchaseFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}
}
