/*
 * Downloads asset bundles one at a time through Unity's cache and hands each to its caller. A
 * normal request gets the bundle wrapped with its ids, and a splash request gets the bundle's
 * single texture. The DownloadImage overloads and TestDownload enqueue a request and start
 * ExecuteRequest only when the queue held nothing else. ExecuteRequest peeks the head into
 * serverRequestObj and starts DownloadAndCache, which dequeues the head once the download ends and
 * moves on to the next. When the queue empties after a non-splash download, the loading sequence
 * advances, and the splash bundle stays in splashAssetBundle until Close unloads it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cServerDownloadQueue : Singleton<cServerDownloadQueue> {

    public delegate void CallBackErrorDelegate();
    public delegate void CallBackSuccessDelegate(mAssetBundleObj assetBundleObj);
    public delegate void SplashCallBackSuccessDelegate(Texture splash);

    /// <summary>
    /// A plain data holder. A normal request sets CallBackSuccess and a splash request sets
    /// SplashCallBackSuccess, and IsSplash decides which one DownloadAndCache calls.
    /// </summary>
    public class mDownloadImageRequest
    {
        string _assetID;
        string _assetName;
        string _url;
        CallBackErrorDelegate _callBackError;
        CallBackSuccessDelegate _callBackSuccess;
        SplashCallBackSuccessDelegate _splashCallBackSuccess;
        bool isSplash;

        public string AssetID
        {
            get
            {
                return _assetID;
            }
            set
            {
                _assetID = value;
            }
        }

        public string AssetName
        {
            get
            {
                return _assetName;
            }
            set
            {
                _assetName = value;
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public CallBackErrorDelegate CallBackError
        {
            get
            {
                return _callBackError;
            }
            set
            {
                _callBackError = value;
            }
        }

        public CallBackSuccessDelegate CallBackSuccess
        {
            get
            {
                return _callBackSuccess;
            }
            set
            {
                _callBackSuccess = value;
            }
        }

        public SplashCallBackSuccessDelegate SplashCallBackSuccess
        {
            get
            {
                return _splashCallBackSuccess;
            }
            set
            {
                _splashCallBackSuccess = value;
            }
        }
        public bool IsSplash
        {
            get
            {
                return isSplash;
            }
            set
            {
                isSplash = value;
            }
        }
    }

    /// <summary>
    /// The head request while its download runs; DownloadAndCache keeps reading it after the head
    /// has been dequeued.
    /// </summary>
    private mDownloadImageRequest serverRequestObj;
    private Queue downloadImageRequestQueue = new Queue();
    private int retryAttempsLimit;
    public int version = -1;
    public AssetBundle splashAssetBundle;

    /// <summary>
    /// prefabName becomes AssetID, and bunbleName is both AssetName and the file name; for example,
    /// bunbleName "hero" gives DownloadURL + "/hero.Android".
    /// </summary>
    public void DownloadImage(string prefabName, string bunbleName, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError)
    {
        mDownloadImageRequest msg = new mDownloadImageRequest();
        msg.AssetID = prefabName;
        msg.AssetName = bunbleName;
        msg.IsSplash = false;
        msg.CallBackError = callBackError;
        msg.CallBackSuccess = callBackSuccess;
       
        msg.Url = Singleton<cData>.Instance.GameData.DownloadURL + "/" + bunbleName + ".Android";
        downloadImageRequestQueue.Enqueue(msg);

        // Count equals 1 only when the new request is alone, meaning no download is running;
        // otherwise DownloadAndCache reaches it after the earlier ones.
        if (downloadImageRequestQueue.Count == 1)
        {
            ExecuteRequest();
        }

    }

    /// <summary>
    /// Same as the other overload, but the request is marked as splash, so success delivers a
    /// texture instead of a bundle wrapper.
    /// </summary>
    public void DownloadImage(string prefabName, string bunbleName, SplashCallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError)
    {
        mDownloadImageRequest msg = new mDownloadImageRequest();
        msg.AssetID = prefabName;
        msg.AssetName = bunbleName;
        msg.IsSplash = true;
        msg.CallBackError = callBackError;
        msg.SplashCallBackSuccess = callBackSuccess;

        msg.Url = Singleton<cData>.Instance.GameData.DownloadURL + "/" + bunbleName + ".Android";
        downloadImageRequestQueue.Enqueue(msg);

        if (downloadImageRequestQueue.Count == 1)
        {
            ExecuteRequest();
        }

    }

    public void TestDownload(string packageName)
    {
        mDownloadImageRequest msg = new mDownloadImageRequest();
        msg.AssetName = packageName;
        msg.Url = "http://192.168.0.127:8080/"+ packageName + ".Android";
        downloadImageRequestQueue.Enqueue(msg);

        if (downloadImageRequestQueue.Count == 1)
        {
            ExecuteRequest();
        }

    }




    private void ExecuteRequest()
    {
        if (Singleton<cServerHelper>.Instance.CheckInternet())
        {
            serverRequestObj = downloadImageRequestQueue.Peek() as mDownloadImageRequest;
            StartCoroutine(DownloadAndCache());
        }
        else
        {
            // Retry in the dialog calls InternetCallBackFailure, which tries the same head request
            // again.
            Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, InternetCallBackFailure);
        }

    }
    public void InternetCallBackFailure()
    {
        retryAttempsLimit = 0;
        ExecuteRequest();
    }

    IEnumerator DownloadAndCache () {
        // Wait for the Caching system to be ready
        while (!Caching.ready) {
            yield return null;
        }

        // Start the download
        using(WWW www = WWW.LoadFromCacheOrDownload (serverRequestObj.Url, version)) {
            yield return www;

            // The head is removed as soon as the download finishes, failed or not, so the rest of
            // the method works only from serverRequestObj.
            if (downloadImageRequestQueue.Count >= 1)
            {

                downloadImageRequestQueue.Dequeue();
            }

            // On error, neither of the request's callbacks runs; the error text goes to the error
            // handler instead.
            if (www.error != null)
            {
                DebugUtility.Debug.LogError("WWW download had an error:" + www.error);
                Singleton<cErrorHandler>.Instance.DownloadImageError(www.error);
            }
            else
            {

                // The bundle is taken before Dispose; the using block also disposes www when it
                // ends.
                AssetBundle bundle = www.assetBundle;
                www.Dispose();
                if (serverRequestObj.IsSplash)
                {
                    splashAssetBundle = bundle;


                    UnityEngine.Object[] objList = splashAssetBundle.LoadAll();
                    // A splash bundle must hold exactly one object, and its runtime type must be
                    // exactly Texture2D, so a subclass fails the GetType check.
                    if (objList.Length == 1 && objList[0].GetType() == typeof(Texture2D))
                    {
                       serverRequestObj.SplashCallBackSuccess(objList[0] as Texture2D);
                    }
                    else
                    {
                        DebugUtility.Debug.LogError("Invalid AssetBundle For Splash");
                    }
                }
                else
                {
                    mAssetBundleObj assetBundleObj = new mAssetBundleObj();
                    assetBundleObj.AssetId = serverRequestObj.AssetID;
                    assetBundleObj.AssetName = serverRequestObj.AssetName;
                    assetBundleObj.Bundle = bundle;                  

                    serverRequestObj.CallBackSuccess(assetBundleObj);
                }

                // After the dequeue, a non-empty queue means other downloads are still waiting.
                if (downloadImageRequestQueue.Count >= 1)
                {

                    ExecuteRequest();
                }
                else
                {
                    // The loading phase advances only when the last download was not a splash one.
                    if (!serverRequestObj.IsSplash)
                    {
                        Singleton<cLoading>.Instance.ExecuteLoadingPhase(kLoading.LOADING_PHASE.LoadIso);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Unload(true) also destroys objects loaded from the splash bundle, including a texture
    /// already passed to the splash callback.
    /// </summary>
    public void Close()
    {
        serverRequestObj = null;

        if (splashAssetBundle != null) { splashAssetBundle.Unload(true); }
    }
}
