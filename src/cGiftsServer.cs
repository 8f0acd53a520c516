using UnityEngine;
using System;
using System.Collections.Generic;

public class cGiftsServer : Singleton<cGiftsServer> 
{
	protected cGiftsServer(){

	}
	
	// server url
	private const string SENDGIFT_URL_STRING = "guild_supplies/send_gift/";
	private const string SENDSUPPLY_URL_STRING = "guild_supplies/send_supply/";
	private const string OPENPACKAGE_URL_STRING = "guild_supplies/open_package/";
	
	/// <summary>
			/// Sends the gift to the passed username
			/// </summary>
	public void SendGift(string username) {
		// checks whether its from goal area
		// if it is, forward the goal Id to server 
		var goalArea = 0;
		var goalId = "5003";
		// The World check comes first, so an Alliance goal is considered only when the World
		// branch does not match.
		if ((cChatView.Instance.currentTab == cChatView.CurrentTab.World) && cGoals.Instance.isGoalAvailable(GoalType.GOAL_GIFTS_WORLD)) {
			goalArea = 1; // world
			goalId = "5002";
		}
		else if ((cChatView.Instance.currentTab == cChatView.CurrentTab.Alliance) && cGoals.Instance.isGoalAvailable(GoalType.GOAL_GIFTS_ALLIANCE)) {
			goalArea = 1; // guild
			goalId = "5003";
		}
		
		SNSLoader.Instance.Show();
		
		// This builds a path such as guild_supplies/send_gift/1/5002 when a World goal applies.
		string urlString = SENDGIFT_URL_STRING + goalArea.ToString() + "/" + goalId;
		
		Dictionary<string,string> postData = new Dictionary<string,string>();
		postData.Add("player_name",username);
		postData.Add("uid",cData.Instance.GameData.UniqueId);
		// Both callbacks hide the loader shown just before this request.
		cServer.Instance.SendPostRequest(urlString, postData,SendGiftComplete,SendGiftFailed);
		
	}
	
	
	
	/// <summary>
			/// Call back method for sending gift.
			/// </summary>
	public void SendGiftComplete(Dictionary<string, object> responseDict) {	
		SNSLoader.Instance.Hide();
		string status;
		status = GenericHelper.GetString("i8", responseDict);
		
		// Only a response with status 5005 is passed on; any other status just hides the loader
		// with no message.
		if (status.Equals("5005")) {
			cGifts.Instance.SendGiftComplete(responseDict);
		}
	}
	
	
	
	/// <summary>
			/// Call back method for failing gift sending.
			/// </summary>
	public void SendGiftFailed() {
		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"),"Problems in the gift shop?",cCommonDialog.dialogButtonType.Ok);
	}
	
	/// <summary>
			/// Sends the supply to the passed username
			/// </summary>
	public void SendSupply(string username) {
		SNSLoader.Instance.Show();
		
		string urlString = SENDSUPPLY_URL_STRING;
		
		Dictionary<string,string> postData = new Dictionary<string,string>();
		postData.Add("player_name",username);
		postData.Add("uid",cData.Instance.GameData.UniqueId);
		cServer.Instance.SendPostRequest(urlString, postData,SendSupplyComplete,SendSupplyFailed);
	}
	
	/// <summary>
			/// Call back method for sending supplies.
			/// </summary>
	public void SendSupplyComplete(Dictionary<string, object> responseDict) {
		SNSLoader.Instance.Hide();
		string status;
		status = GenericHelper.GetString("i8", responseDict);
		if (status.Equals("5005")) {
            cGifts.Instance.SendSupplyComplete(responseDict);
		}
	}
	
	
	
	/// <summary>
			/// Call back method for failing supplies sending.
			/// </summary>
	public void SendSupplyFailed() {
		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"),"Problems in the gift shop?",cCommonDialog.dialogButtonType.Ok);
	}
	
	/// <summary>
			/// Opens the package.
			/// </summary>
			/// <param name='supplyId'>
			/// Supply identifier.
			/// </param>
	public void OpenPackage(string supplyId) {
		SNSLoader.Instance.Show();
		
		// The unique id and package id are appended to the path, and the package is opened with a
		// GET request.
		string urlString = OPENPACKAGE_URL_STRING + cData.Instance.GameData.UniqueId + "/" + supplyId;
		cServer.Instance.SendGetRequest(urlString, OpenPackageComplete,OpenPackageFailed);
	}
	
	
	/// <summary>
			/// Call back method for opening package
			/// </summary>
	public void OpenPackageComplete(Dictionary<string, object> responseDict) {
		SNSLoader.Instance.Hide();
		// Each error key is checked in order and the first one reporting 5002 shows its dialog and
		// stops, so the package stays in the local lists.
		string notInguild = GenericHelper.GetString("i525", responseDict);
		if (notInguild != null && notInguild.Equals("5002")) {
			DebugUtility.Debug.Log("notInguild " + GenericHelper.GetString("i562", responseDict));
            cCommonDialog.Instance.Show("KEY_ERROR", "KEY_MEMBER_NOT_IN_ALLIANCE", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		string exceededOpenLimit =  GenericHelper.GetString("i559", responseDict);
		if (exceededOpenLimit != null && exceededOpenLimit == "5002") {
			DebugUtility.Debug.Log("exceededOpenLimit " + GenericHelper.GetString("i562", responseDict));
            cCommonDialog.Instance.Show("KEY_SUPPLY_LIMIT_REACHED_HEADER", "KEY_GIFT_OPEN_LIMIT_REACHED", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		string openExpired = GenericHelper.GetString("i560", responseDict);
		if (openExpired != null && openExpired.Equals("5002")) {
			DebugUtility.Debug.Log("openExpired " + GenericHelper.GetString("i562", responseDict));
            cCommonDialog.Instance.Show("KEY_EXPIRED", "KEY_PACKAGE_EXPIRED", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		
		string status;
		status = GenericHelper.GetString("i8", responseDict);
		// The package is removed locally only after the server reports status 5005.
		if (status.Equals("5005")) {
            cGifts.Instance.OpenPackageComplete(responseDict);
		}
	}
	
	/// <summary>
			/// Call back method when failing to open the package.
			/// </summary>
	public void OpenPackageFailed() {
		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the gift shop?", cCommonDialog.dialogButtonType.Ok);
	}
}
