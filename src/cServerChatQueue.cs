/*
 * Runs chat GET and POST requests against the game server one at a time, in the order they were
 * queued. Each add method builds a request object and enqueues it, but it starts ExecuteRequest
 * only when the queue was empty; later requests wait behind the head. ExecuteRequest peeks the
 * head into serverRequestObj, which the GET or POST method and the response coroutine all read.
 * The head is dequeued only after its success callback has run, and then the next request starts.
 * A rejected response drops the current request and every queued one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cServerChatQueue : Singleton<cServerChatQueue>
{

    /// <summary>
    /// The request at the head of the queue. ExecuteRequest sets it, and the execute methods and
    /// the response coroutine read it, so only one request can be in flight.
    /// </summary>
    private mServerRequestObj serverRequestObj;
    private bool isTransactionCompleted;
    public delegate void CallBackErrorDelegate();
    public delegate void CallBackSuccessDelegate(Dictionary<string, System.Object> dictionary);

   /// <summary>
   /// Holds mServerRequestObj items. The head stays in the queue while it is in flight, so Count
   /// includes the running request.
   /// </summary>
   public Queue chatMessageRequestQueue = new Queue();



   public void addToGetChatMessageQueue(string url, cServer.CallBackSuccessDelegate callBackSuccess, cServer.CallBackErrorDelegate callBackError)
    {
        // While the connection error flag is set, new requests are dropped and neither callback is
        // called.
        if (!Singleton<cErrorHandler>.Instance.connectionError)
        {
            mServerRequestObj msg = new mServerRequestObj();

            msg.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
            msg.callBackError = callBackError;
            msg.callBackSuccess = callBackSuccess;

            chatMessageRequestQueue.Enqueue(msg);
            // Count is 1 only when this request is the sole item, which means nothing is in
            // flight; otherwise the running request starts this one after it finishes.
            if (chatMessageRequestQueue.Count <= 1)
                ExecuteRequest();

        }
    }

  public void addToSendChatMessageQueue(string url, Dictionary<string, string> postDict, cServer.CallBackSuccessDelegate callBackSuccess, cServer.CallBackErrorDelegate callBackError)
    {
        if (!Singleton<cErrorHandler>.Instance.connectionError)
        {
            mServerRequestObj msg = new mServerRequestObj();
            msg.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
            msg.callBackError = callBackError;
            msg.callBackSuccess = callBackSuccess;
            msg.postValueDict = postDict;
            msg.isPostRequest = true;
            chatMessageRequestQueue.Enqueue(msg);
            if (chatMessageRequestQueue.Count <= 1)
                ExecuteRequest();
        }
    }


    private void ExecuteRequest()
    {
        if (Singleton<cServerHelper>.Instance.CheckInternet())
        {
            // Peek, not Dequeue, keeps the request counted until its response is handled, so the
            // add methods do not start a second one.
            serverRequestObj = chatMessageRequestQueue.Peek() as mServerRequestObj;

            if (serverRequestObj.isPostRequest)
            {
                ExecutePostRequest();
            }
            else
            {
                ExecuteGetRequest();
            }
        }
        else
        {
            // As cServer does: the flag CheckInternet set holds every request back, so the error dialog offers to reconnect.
            Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Reconnect, Singleton<cLoading>.Instance.RetryConnection);
        }

    }

    public void ExecuteGetRequest()
    {
        Dictionary<string, string> header = Singleton<cServerHelper>.Instance.GetHeader();

        // ServerRequiredParameters appends the timestamp, session token and signature to the URL;
        // null post data makes WWW send a GET.
        WWW www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url), null, header);

        StartCoroutine(WaitForServerResponse(www));
    }

    public void ExecutePostRequest()
    {
        // The body is the URL-escaped form text, while the URL signature is built from the
        // unescaped form of the same dictionary.
        byte[] sendData = Singleton<cServerHelper>.Instance.GetPostValueBytes(serverRequestObj.postValueDict);
        Dictionary<string, string> header = Singleton<cServerHelper>.Instance.GetHeader();


        WWW www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postValueDict), sendData, header);

        StartCoroutine(WaitForServerResponse(www));
    }

    public IEnumerator WaitForServerResponse(WWW www)
    {
       
        yield return www;
        // A null dictionary means the handler rejected the response.
        Dictionary<string, System.Object> dictionary = Singleton<cErrorHandler>.Instance.GetValidatedDictionary(www);
        www.Dispose();

        if (dictionary != null)
        {
            // The callback runs before Dequeue, so a request added from inside the callback still
            // sees the finished one queued and only enqueues.
            serverRequestObj.callBackSuccess(dictionary);
            chatMessageRequestQueue.Dequeue();
            if (chatMessageRequestQueue.Count > 0)
                if (chatMessageRequestQueue.Count > 0)
                    ExecuteRequest();
        }
        else
        {
            serverRequestObj = null;
            // Replacing the queue discards all waiting requests without calling their callbacks.
            chatMessageRequestQueue = new Queue();
        }
    }
}
