/*
 * Sends game-server requests one at a time from a queue and hands validated replies to callers.
 * The Send* methods queue a request object and start it only if the queue was empty.
 * ExecuteRequest peeks at the head and dispatches a JSON, POST or GET request;
 * WaitForServerResponse then validates the reply through cErrorHandler, while a polling coroutine
 * enforces the timeout. The head is dequeued only on success, which starts the next request; a
 * failure either clears the whole queue or keeps it for RetryRequest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using fastJSON;
using GameServerCommunication;
using DebugUtility;

public class cServer : Singleton<cServer>
{
	public delegate void CallBackSuccessDelegate(Dictionary<string,object> dictionary);
	public delegate void CallBackErrorDelegate();

	/// <summary>
	/// Result codes in "i8": 5005 is success, as cErrorHandler checks; 5004 is the error result.
	/// </summary>
	public enum cReturnCodeConst
	{
		Error = 5004,
		kRetHeroEnhanced = 5005
	}

	/// <summary>
	/// Sub-codes in "i161": 5002 is the refused payment, as the other purchase replies read it.
	/// </summary>
	public enum ERROR_TYPE
	{
		INSUFFICIENT_CURRENCY = 5002
	}

    /// <summary>
    /// The head is the request in flight; it stays queued until its reply validates.
    /// </summary>
    public Queue serverRequestQueue = new Queue();	
	
    private mServerRequestObj serverRequestObj;

    private bool isTransactionCompleted;
    private int retryAttempsLimit;
    private float requestStartTime;
    /// <summary>
    /// In seconds, compared against the Time.time elapsed since requestStartTime.
    /// </summary>
    private float requestTimeOut;
    private WWW www;
	
	public void SendGetRequest(string url, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError = null,
        kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.None, bool isRetryRequest = false)
	{
        // While an error is being shown, new requests are dropped without calling either callback.
        if (!Singleton<cErrorHandler>.Instance.connectionError)
        {
            mServerRequestObj serverReqObj = new mServerRequestObj();
            serverReqObj.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
            serverReqObj.callBackError = callBackError;
            serverReqObj.callBackSuccess = callBackSuccess;
            serverReqObj.RequestType = requestType;
            serverReqObj.IsRetryRequest = isRetryRequest;
            serverRequestQueue.Enqueue(serverReqObj);

            // Count is 1 only if the queue was empty; otherwise this request waits until the head
            // succeeds and WaitForServerResponse starts the next one.
            if (serverRequestQueue.Count <= 1)
                ExecuteRequest();
        }
	}
	
	public void SendPostRequest(string url, Dictionary<string, string> postValueDict, 
        CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError,
        kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.None, bool isRetryRequest = false)
	{
        if (!Singleton<cErrorHandler>.Instance.connectionError)
        {
            mServerRequestObj serverReqObj = new mServerRequestObj();
            serverReqObj.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
            serverReqObj.callBackError = callBackError;
            serverReqObj.callBackSuccess = callBackSuccess;
            serverReqObj.postValueDict = postValueDict;
            serverReqObj.RequestType = requestType;
            serverReqObj.IsRetryRequest = isRetryRequest;
            serverReqObj.isPostRequest = true;
            serverRequestQueue.Enqueue(serverReqObj);
            if (serverRequestQueue.Count <= 1)
                ExecuteRequest();
        }
	}

    public void SendJsonRequest(string url, string JsonString,
        CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError,
        kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.None, bool isRetryRequest = false)
    {
        if (!Singleton<cErrorHandler>.Instance.connectionError)
        {
            mServerRequestObj serverReqObj = new mServerRequestObj();
            serverReqObj.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
            serverReqObj.callBackError = callBackError;
            serverReqObj.callBackSuccess = callBackSuccess;
            serverReqObj.postString = JsonString;
            serverReqObj.RequestType = requestType;
            serverReqObj.IsRetryRequest = isRetryRequest;
            serverReqObj.isJasonString = true;
            serverRequestQueue.Enqueue(serverReqObj);
            if (serverRequestQueue.Count <= 1)
                ExecuteRequest();
        }
    }
	
	private void ExecuteRequest()
	{       
        if (Singleton<cServerHelper>.Instance.CheckInternet())
        {
            serverRequestObj = serverRequestQueue.Peek() as mServerRequestObj;

            // EC and RD requests get a fixed 30 s; all others use the server-supplied
            // ServerTimeOut.
            if(serverRequestObj.RequestType == kServer.REQUEST_TYPE.EC || serverRequestObj.RequestType == kServer.REQUEST_TYPE.RD)
            {
                requestTimeOut = 30;
            }
            else
            {
                requestTimeOut = Singleton<cData>.Instance.GameData.ServerTimeOut; 
            }
            
            // Lets HTTP errors offer a Retry button that re-sends this same queue head.
            if (serverRequestObj.IsRetryRequest)
                Singleton<cErrorHandler>.Instance.retryRequestDelegate = RetryRequest;
            
            // Checked in this order, so a request flagged as JSON is sent as JSON even if
            // isPostRequest were also set.
            if (serverRequestObj.isJasonString)
                ExecuteJsonRequest();
            else if (serverRequestObj.isPostRequest)
                ExecutePostRequest();
            else
                ExecuteGetRequest();
        }
        else
        {
            // Without internet nothing is sent, and the request stays at the head for the retry or
            // reconnect path.
            serverRequestObj = serverRequestQueue.Peek() as mServerRequestObj;
            if (serverRequestObj.IsRetryRequest)
                Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, RetryRequest);
            else
                Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Reconnect, Singleton<cLoading>.Instance.RetryConnection);
        }
	}
	
	public void ExecuteGetRequest()
	{
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("user-agent", "SNS");
        requestStartTime = Time.time;
		// Null post data makes WWW issue a GET.
		www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url), null, headers);
        StartCoroutine(RequestTimeOutCoroutine());
		StartCoroutine(WaitForServerResponse());		
	}
	
	public void ExecutePostRequest()
	{
        byte[] postBytes = Singleton<cServerHelper>.Instance.GetPostValueBytes(serverRequestObj.postValueDict);
        Dictionary<string, string> headers = Singleton<cServerHelper>.Instance.GetHeader();

        requestStartTime = Time.time;
		www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postValueDict), postBytes, headers);
        StartCoroutine(RequestTimeOutCoroutine());
		StartCoroutine(WaitForServerResponse());		
	}

    public void ExecuteJsonRequest()
    {
        string str = serverRequestObj.postString;
        UTF8Encoding encoding = new UTF8Encoding();
        // The JSON string is sent as UTF-8 bytes.
        byte[] bytes = encoding.GetBytes(str);
        Dictionary<string, string> headers = Singleton<cServerHelper>.Instance.GetHeader();
        requestStartTime = Time.time;
        www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postString), bytes, headers);
        StartCoroutine(RequestTimeOutCoroutine());
        StartCoroutine(WaitForServerResponse());
    }
	
	public IEnumerator WaitForServerResponse()
	{
		yield return www;
		
		// Null here means a timeout or Close has already abandoned this request, so its late reply
		// is ignored.
		if (serverRequestObj == null) yield break;
		
		StopCoroutine(RequestTimeOutCoroutine());

		DebugUtility.Debug.Log(www.url);
		DebugUtility.Debug.Log(www.text);

        
		Dictionary<string, object> dictionary = Singleton<cErrorHandler>.Instance.GetValidatedDictionary(www);
		
		www.Dispose();
		// Clearing www also ends the timeout polling, which stops once www is null.
		www = null;
		
		if (dictionary != null)
		{
			// The callback runs before Dequeue, so a request sent from inside it sees a count of 2
			// and is left for the ExecuteRequest call below.
			serverRequestObj.callBackSuccess(dictionary);
			serverRequestQueue.Dequeue();

            if (serverRequestQueue.Count > 0)
                ExecuteRequest();
		}
		else
		{
            // A failed retryable request stays queued for RetryRequest; any other failure discards
            // the whole queue.
            if(!serverRequestObj.IsRetryRequest)
            {
                Close();
            }
		}
	}
    public IEnumerator RequestTimeOutCoroutine()
    {
        // Polls every 0.1 s; RequestTimeOut reschedules this coroutine until the reply arrives or
        // time runs out.
        yield return new WaitForSeconds(0.1f);
        RequestTimeOut();
    }
    public void RequestTimeOut()
    {
        if (www != null)
        {
            // Example: with ServerTimeOut 10 and a start at Time.time 5, the first poll after 15
            // that finds the reply unfinished closes the queue and shows the C-7 dialog.
            if (!www.isDone && Time.time - requestStartTime > requestTimeOut)
            {
                StopCoroutine(RequestTimeOutCoroutine());
                Close();
                Singleton<cErrorHandler>.Instance.RequestTimeOut();
            }
            else
            {
                StartCoroutine(RequestTimeOutCoroutine());
            }
        }
    }
    public void RetryRequest()
    {
        // Clears the error flag so new Send* calls are accepted again, then re-executes the
        // current queue head.
        Singleton<cErrorHandler>.Instance.connectionError = false;
        retryAttempsLimit = 0;
        Singleton<SNSLoader>.Instance.Show();
        serverRequestObj = null;
        ExecuteRequest();
    }
	
	/// <summary>
	/// Hides the loader and replaces the queue, so all pending requests and their callbacks are
	/// dropped.
	/// </summary>
	public void Close()
	{
        Singleton<SNSLoader>.Instance.Hide();
		
		serverRequestObj = null;
		retryAttempsLimit = 0;
        serverRequestQueue = new Queue();
	}
}
