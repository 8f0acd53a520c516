/*
 * Shows the "LowRepDialog" prefab, which compares the player's reputation with the minimum raid
 * reputation in GameData. showLowRepDialog places the prefab under the HUD camera, sets
 * cIso.isUIOpen, stores its rLowRepDialog and then calls Initialize to fill the labels from
 * cLocale, cData and GenericHelper. Close is registered with cViewStack and called by
 * eLowRepDialog; it clears the flag and destroys the object. Initialize must run after the
 * reference is stored, because it reaches every label through it.
 */
using UnityEngine;
using System.Collections.Generic;

public class cLowRepDialog : Singleton < cLowRepDialog >
{
	private rLowRepDialog rLowRepDialog;
	protected cLowRepDialog() {}

	
	public void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_LOW_REP",this.rLowRepDialog.titleLbl);

		Dictionary<string,string> dict = new Dictionary<string, string>();
		// The token is replaced inside KEY_LOW_REP_DESC by the grade GenericHelper returns for the
		// minimum raid reputation; the key must match the placeholder exactly as spelled.
		dict.Add("FMT_MINIMUM_REPUTAION",GenericHelper.GetReputationGradeForPercentage(Singleton<cData>.Instance.GameData.MinimumRaidRep));
		this.rLowRepDialog.descLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LOW_REP_DESC",dict);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LOW_REP_HINT",this.rLowRepDialog.hintLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REP",this.rLowRepDialog.reputationLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CURRENT_REP",this.rLowRepDialog.currRepTitleLbl);
		// Example: reputation 40 with a cap of 100 shows "40/100".
		this.rLowRepDialog.currRepLbl.text = Singleton<cData>.Instance.PlayerData.Reputation + "/" + Singleton<cData>.Instance.PlayerData.ReputationCap;
		this.rLowRepDialog.repAlphabetLbl.text = GenericHelper.GetUserReputationGrade();

	}

	public void showLowRepDialog()
	{
        // Set while the dialog is open and cleared in Close.
        Singleton<cIso>.Instance.isUIOpen = true;
        GameObject lowRepDialog = (GameObject)Object.Instantiate(Resources.Load("LowRepDialog"));
        Singleton<cViewStack>.Instance.PushView(lowRepDialog, Close);
		lowRepDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		lowRepDialog.transform.localPosition = new Vector3(-27,0,0);
		lowRepDialog.transform.localScale = Vector3.one;
		this.rLowRepDialog = lowRepDialog.GetComponent<rLowRepDialog>();
		Initialize();
	}	

	/// <summary>
	/// Destroys the object behind the last stored reference.
	/// </summary>
	public void Close()
	{
        Singleton<cIso>.Instance.isUIOpen = false;
		Object.Destroy(this.rLowRepDialog.gameObject);

	}
	


}
