/*
 * Sends a poll GET request and routes its outcome to cPoller. Poll builds the path from the pl/f/
 * prefix, the player's unique id, the latest supply and gift timestamps, the gift window size and
 * the latest news timestamp, joined by slashes, and passes PollComplete and PollFailed to cServer
 * as the success and error callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class cPollerServer : Singleton <cPollerServer>
{
	private const string POLL_URL_STRING="pl/f/";
	protected cPollerServer ()
		{ 
		}
	public void Poll ()
		{
		string url = POLL_URL_STRING + Singleton  <cData>.Instance.GameData.UniqueId+"/"+
			(Singleton<cGifts>.Instance.LatestSupplyTimeStamp)+"/"+
			(Singleton<cGifts>.Instance.LatestGiftTimeStamp)+"/"+
			(Singleton<cGifts>.Instance.GetGiftWindowSizeToRetrieve ()+"/"+
				(Singleton<cPlayerPrefs>.Instance.LatestNewsTimestamp));

		Singleton <cServer>.Instance.SendGetRequest (url, 
			new cServer.CallBackSuccessDelegate (PollComplete), 
			new cServer.CallBackErrorDelegate (PollFailed),
			kServer.REQUEST_TYPE.Poller,
			false);
		}  
	public void PollComplete (Dictionary <string, object> responseDict)
		{
		// A response whose i8 value is anything other than 5005 is dropped without notifying
		// cPoller.
		string transactionType = GenericHelper.GetString ("i8", responseDict);
		if (transactionType.Equals ("5005"))
			Singleton <cPoller>.Instance.PollComplete (responseDict); 
		}      
	public void PollFailed ()
		{
		Singleton <cPoller>.Instance.PollFailed ();
		Singleton <cCommonDialog>.Instance.Show (Singleton <cLocale>.Instance.GetString ("KEY_INVALID_TRANSACTION"), "Problems in the poller?", cCommonDialog.dialogButtonType.Ok, null);  
		}
	}
