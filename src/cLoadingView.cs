/*
 * Runs the loading screen UI: the splash fades, the rotating status text, the animated dots and
 * the progress bar. Open must run first, because it finds the "Loading" object and every other
 * method dereferences refLoading. The splash chain is ShowSplash, then a 1 s wait and a fade, then
 * 2.5 s, then polling every 0.1 s until cLoading.promoSplashReady, then the promo fade, and 2.5 s
 * later splashSequenceCompleted is set. The text, dots and bar each re-start their own coroutine
 * on every tick. All three stop once cErrorHandler reports a connection error.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class cLoadingView : Singleton< cLoadingView >
{
	#region class members
	
	/// <summary>
	/// Set by Open and cleared by Close.
	/// </summary>
	public rLoading refLoading = null;
	
	public float barValue = 0;
	/// <summary>
	/// Added to the base rate of 0.05 per second when the progress bar is advanced.
	/// </summary>
	public float barAnimationMultiplier = 0.0f;
	
	/// <summary>
	/// ShowLoadingText removes each key after showing it, so each key appears at most once before
	/// the list runs out.
	/// </summary>
	public List<string> loadingTextList = new List<string>
	{
		"KEY_THIS_WORLD_HAS_CHANGED",
		"KEY_SUMMONING_HEROES",
		"KEY_AWAKENING_DENIZENS",
		"KEY_OPENING_MARKETS",
        "KEY_RECRUITING_ARMY"
	};
    
    private int continueDotIndex = 0;
    /// <summary>
    /// Cycled by continueDotIndex modulo the count, giving a repeating 0-to-3-dot animation.
    /// </summary>
    private List<string> continueDotsList = new List<string>
    {
        string.Empty,
        ".",
        "..",
        "...",
    };
	
	private string loadingText = null;
	/// <summary>
	/// Set by WaitAfterPromoSplash; reset to false by Open and Close.
	/// </summary>
	public bool splashSequenceCompleted = false;
    #endregion
    public cLoadingView()
	{

	}
    #region loading
    public void Open()
    {
        refLoading = GameObject.Find("Loading").GetComponent<rLoading>();
        Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_GAME_NAME", refLoading.gameName, true);
        barAnimationMultiplier = 0;
        
        splashSequenceCompleted = false;
        
        StartCoroutine(LoadingTextContinue());
    }
    
    /// <summary>
    /// Removes the extended splash texture
    /// </summary>
    public void RemovedExtendedSplash()
    {
        refLoading.ExtendedSplash.GetComponent<UITexture>().mainTexture = null;
    }

    public void ShowSplash()
    {
        refLoading.buildVersionLabel.gameObject.SetActive(false);
        StartCoroutine(SplashStartSequence());
    }

    IEnumerator SplashStartSequence()
    {
        yield return new WaitForSeconds(1f);
        TweenColor t1 = refLoading.ExtendedSplash.GetComponent<TweenColor>();
        t1.duration = 0.5f;
        t1.enabled = true;
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(WaitForPromoSplash());
    }

    public IEnumerator WaitForPromoSplash()
    {
		yield return new WaitForSeconds(0.1f);
        
        // Polls by starting a fresh coroutine every 0.1 s until the promo splash is ready.
        if(!cLoading.Instance.promoSplashReady)
        {
            StartCoroutine(WaitForPromoSplash());
        }else 
        {
            ShowPromoSplash();
        }
    }
    
    public void ShowPromoSplash()
    {
        TweenColor t1 = refLoading.GameFixedSplash.GetComponent<TweenColor>();
        t1.duration = 0.5f;
        t1.enabled = true;
        StartCoroutine(WaitAfterPromoSplash());
    }

    public void SetPromoSplash(Texture promoSplash)
    {
        refLoading.PromoSplash.GetComponent<UITexture>().mainTexture = promoSplash;
    }

    IEnumerator WaitAfterPromoSplash()
    {
        yield return new WaitForSeconds(2.5f);
        splashSequenceCompleted = true;
    }

    public void ShowFixedSplash(float extendedSplashTime)
    {
        StartCoroutine(WaitBeforeShowFixedSplash(extendedSplashTime));
    }

    IEnumerator WaitBeforeShowFixedSplash(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        refLoading.ExtendedSplash.GetComponent<TweenColor>().enabled = true;
    }

    public void FadeOutPromoSplash()
    {
        TweenColor t3 = refLoading.PromoSplash.GetComponent<TweenColor>();
        t3.duration = 0.5f;
        t3.enabled = true;
        
        
        TweenColor t2 = refLoading.LoadingBar.GetComponent<TweenColor>();
        t2.duration = 0.5f;
        t2.GetComponent<TweenColor>().enabled = true;
        
    }

    public void ShowLoadingText()
    {
        if(!cErrorHandler.Instance.connectionError)
        {
            // hack to prevent null reference exception in cLoadingView from breaking 
            // the mainloop
            if (refLoading.LoadingText != null)
            {
                if(loadingTextList != null && loadingTextList.Count > 0)
                {
                    // Random.Range on ints excludes the upper bound, so i is always a valid index.
                    int i = UnityEngine.Random.Range(0, loadingTextList.Count);
                    Singleton<cLocale>.Instance.SetLabelString(loadingTextList[i], refLoading.LoadingText);
                    loadingTextList.RemoveAt(i);
                    StartCoroutine(WaitBeforeTextChanged());
                }else if(!cLoading.Instance.isDownloadingNewContents)
                {
                    Singleton<cLocale>.Instance.SetLabelString("KEY_LOADING_KINGDOM", refLoading.LoadingText);
                }else
                {
                    if (loadingTextList != null)
                    {
                        // Nulling the list keeps later calls out of the first branch, so the
                        // downloading text is reshown every 2.5 s.
                        loadingTextList = null;
                    }
                    Singleton<cLocale>.Instance.SetLabelString("KEY_DOWNLOADING_NEW_CONTENTS", refLoading.LoadingText);
                    StartCoroutine(WaitBeforeTextChanged());
                }    
            }
        }
    }
    
    
    public IEnumerator LoadingTextContinue()
    {
        yield return new WaitForSeconds(0.9f);
        if(!cErrorHandler.Instance.connectionError)
        {
            // hack to prevent null reference exception in cLoadingView from breaking 
            // the mainloop
            if (refLoading.LoadingText != null)
            {
                // Example: at index 5, 5 % 4 = 1 shows ".".
                refLoading.LoadingContinue.text = continueDotsList[this.continueDotIndex++ % continueDotsList.Count];
                StartCoroutine(LoadingTextContinue());
            }
        }
    }

    IEnumerator WaitBeforeTextChanged()
    {
        yield return new WaitForSeconds(2.5f);
        ShowLoadingText();
    }

    public  IEnumerator StartProgressBar()
    {
        yield return new WaitForSeconds(0.01f);

        if (refLoading.LoadingBar != null && !cErrorHandler.Instance.connectionError)
        {
            // This IS WORKAROUND
            if (refLoading.LoadingBar.value >= 1)
            {
                cLoading.Instance.LoadingBarCompleted();
            }

            barValue = refLoading.LoadingBar.value;

            // During FinalizeLoading the bar keeps growing with no cap; in every other phase it
            // only grows while below 0.8. Example: with multiplier 0.95 and deltaTime 0.02, each
            // tick adds 0.02.
            if (cLoading.Instance.loadingPhase == kLoading.LOADING_PHASE.FinalizeLoading)
            {
                refLoading.LoadingBar.value += Time.deltaTime * (0.05f + barAnimationMultiplier);
            }

            else
                if (barValue < 0.8f)
                {
                    refLoading.LoadingBar.value += Time.deltaTime * (0.05f + barAnimationMultiplier);
                }

            // The loop ends only when LoadingBar is null or a connection error is reported.
            StartCoroutine(StartProgressBar());
        }

    }
    
    /// <summary>
    /// To be called after promo splash has faded out
    /// Used to Destroy any assetBundle present for the splash
    /// </summary>
    public void PromoSplashFadedOut()
    {
        if(cServerDownloadQueue.Instance.splashAssetBundle != null)
        {
            // Unload(true) also destroys any assets already loaded from the bundle.
            cServerDownloadQueue.Instance.splashAssetBundle.Unload(true);
        }   
        cInbox.Instance.LoadMessages(); // Load final message to DISPLAY
    }
    
    public void DestoryLoading()
    {
        GameObject.Destroy(refLoading.UIRoot);
    }

	#endregion

    public void Close()
    {
        StopCoroutine(StartProgressBar());
        // Assumes refLoading is still set, so Close must follow Open.
        refLoading.LoadingBar.value = 0.0f;
        refLoading = null;
		barValue = 0;
        splashSequenceCompleted = false;
    }
}
