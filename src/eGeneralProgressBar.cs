/*
 * Fills a bar from empty over a set number of seconds counted from its first frame, then reports
 * its object to cIsoUI and destroys itself. Initialize must give a nonzero duration, or the bar
 * logs an error and removes itself.
 */
using UnityEngine;

public class eGeneralProgressBar : MonoBehaviour
{
    public UILabel caption;
	public UIWidget barWidget;
	public UIWidget barBgWidget;

    private float elapsedTime;
    private float endTime;
	private UISprite fillBar;
    private mIsoObjectExt isoObject;
	
	
	void Start()
	{
		fillBar = barWidget.gameObject.GetComponent<UISprite>();
		fillBar.fillAmount = 0;
	}
	
	public void Initialize(float endTime, string caption, mIsoObjectExt isoObject)
	{
	    this.endTime = endTime;
	    this.caption.text = caption;
        this.isoObject = isoObject;
	}
	
	void Update()
	{
	    elapsedTime += Time.deltaTime;
	    
	    if (endTime == 0)
	    {
	        DebugUtility.Debug.LogError("End time on general progress bar has not been set.");

			DestroyMe();
			
            return;
	    }
	    
	    float ratio = elapsedTime/endTime;
	    
	    fillBar.fillAmount = ratio;
	    
	    // Example: with endTime 2 the fill reaches 0.5 after one second, and completion fires on
	    // the first frame past 2 seconds.
	    if (ratio > 1)
	    {
	        Singleton<cIsoUI>.Instance.GeneralProgressBarComplete(isoObject);
            DestroyMe();
	    }
	}
	
    void DestroyMe()
    {
        Object.Destroy(gameObject);
    }

}
