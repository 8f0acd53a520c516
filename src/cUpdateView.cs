/*
 * Shows the update dialog. Mandatory updates always show; optional ones show at most once per 24
 * hours, tracked by a timestamp string in player prefs. In mandatory mode OpenStore leaves the
 * dialog up and Cancel quits. In optional mode both buttons clear askingForUpdate and fade the
 * dialog out before destroying it.
 */
using UnityEngine;
using System;
using DG.Tweening;
using DebugUtility;
using Debug = DebugUtility.Debug;
public class cUpdateView : Singleton<cUpdateView>
{
	private rUpdateDialog dialogRefs = null;
	private bool isMendatoryUpgrade = false;
    public bool askingForUpdate = false;
    UIPanel panel;
	protected cUpdateView()
	{
		
	}
	
	public void ShowUpdateDialog(bool isMendatoryUpgrade)
	{
		//show optional update utility once at a time in a day
		int dayInSeconds = 24*60*60;
		// The stored string is parsed with Convert.ToDateTime; ResetUpdateShown writes a value old
		// enough that the next optional check passes.
		DateTime optionalUpdateLastShownEpochTime = Convert.ToDateTime(Singleton<cPlayerPrefs>.Instance.OptionalUpdateShownEpochTime);
		if(!isMendatoryUpgrade)
		{
			// Example: shown 10 hours ago gives 36000 s, which is at most 86400, so the method
			// returns and the log reports 50400 s remaining.
			if((DateTime.Now - optionalUpdateLastShownEpochTime).TotalSeconds <= dayInSeconds)
			{
				Debug.Log("already shown optional update to user..." + (dayInSeconds - (DateTime.Now - optionalUpdateLastShownEpochTime).TotalSeconds));
				return;
			}
		}
		
		if(!isMendatoryUpgrade)
		{
			Singleton<cPlayerPrefs>.Instance.OptionalUpdateShownEpochTime = DateTime.Now.ToString();
		}
		
		GameObject updateDialog = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UpdateDialog")) as GameObject;
		updateDialog.transform.parent = UICamera.mainCamera.transform;
		updateDialog.transform.localScale = Vector3.one;
		updateDialog.transform.localPosition = Vector3.zero;
		
		dialogRefs = updateDialog.GetComponent<rUpdateDialog>();
		this.isMendatoryUpgrade = isMendatoryUpgrade;
        askingForUpdate = true;
		
		// Init reads dialogRefs and isMendatoryUpgrade, so both must be assigned first.
		Init();
		
        panel = updateDialog.GetComponent<UIPanel>();
		panel.alpha = 0f;
		
		DOTween.To(() => panel.alpha, (val) => panel.alpha = val, 1f, 0.25f);
		
	}
	
	private void Init()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_UPDATE", dialogRefs.yesBtnLbl);
		Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_GAME_NAME", dialogRefs.gameName, true);
		if(isMendatoryUpgrade)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_MENDATORY_UPDATE_AVAILABLE", dialogRefs.textLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_QUIT", dialogRefs.noBtnLbl);    
		}else
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_OPTIONAL_UPDATE_AVAILABLE", dialogRefs.textLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_NO", dialogRefs.noBtnLbl);
		}
	}
	
	public void OpenStore()
	{
		Application.OpenURL(cData.Instance.GameData.UpgradeUrl);
        if(!isMendatoryUpgrade)
        {
            askingForUpdate = false;
            Close();
        }
        
	}
	
	public void Cancel()
	{
		if(isMendatoryUpgrade)
		{
			Application.Quit();
		}else 
		{
            askingForUpdate = false;
			Close();
		}
	}
	
	public void ResetUpdateShown()
	{
		Singleton<cPlayerPrefs>.Instance.OptionalUpdateShownEpochTime = "01/01/1970 00:00:00"; 
	}
	
	public void Close()
	{	
		// Uses the panel set in ShowUpdateDialog; destruction runs only when the fade completes.
		DOTween.To(() => panel.alpha, (val) => panel.alpha = val, 0f, 0.5f)
			.OnComplete(Destroy);
		
	}
	
    public void Destroy()
    {
        GameObject.Destroy(dialogRefs.gameObject);
    }
}
