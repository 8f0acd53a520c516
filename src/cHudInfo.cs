/*
 * Shows a small info dialog for one of the four HUD stats (level, reputation, energy or stamina),
 * attached under that stat's label in cHUD's rHUD. Open either creates the dialog from the
 * "hudInfoDialog" resource or reuses the open one, then fills its labels from cData through
 * cLocale, sizes the background and bounces it in. While isOpen is true, cHUD.Tick keeps the
 * energy or stamina countdown text current through UpdateEnergyTimer and UpdateStaminaTimer; Close
 * destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cHudInfo : Singleton<cHudInfo>
{
    /// <summary>
    /// True between Open and Close; it decides whether Open reuses the existing object and whether
    /// cHUD.Tick sends timer updates.
    /// </summary>
    public bool isOpen;

    /// <summary>
    /// The last type passed to Open; each timer update method writes only when this matches its
    /// stat. Close does not reset it.
    /// </summary>
    public DialogType dialogType;

	public rHudInfo hudInfoRefs;

    protected cHudInfo(){}

	public enum DialogType
	{
		level = 0,
		reputation = 1,
		energy = 2,
		stamina = 3,
	}


	public void Open (DialogType type) {

		GameObject dialog;

		if (isOpen) {
			dialog = hudInfoRefs.gameObject;
		} else {
			dialog = Instantiate (Resources.Load ("hudInfoDialog")) as GameObject;
			hudInfoRefs = dialog.GetComponent<rHudInfo> ();
		}

		isOpen = true;

		dialogType = type;

		// Reparents the dialog under the tapped stat's label parent, then sets local position (50,
		// -135) and half scale, the starting point of the bounce.
		dialog.transform.parent = GetParent(type);
		dialog.transform.localPosition = new Vector3 (50, -135, 0);
		dialog.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		//Setting data 
		SetDialogData (type);

		//Adjust size
		int dialogHeight = hudInfoRefs.title.height + hudInfoRefs.longDesc.height+hudInfoRefs.shorDesc.height;
		// The background is 1.6 times the three label heights, with the extra part truncated: 40 +
		// 100 + 30 = 170 gives 170 + 102 = 272.
		hudInfoRefs.bgImage.height = dialogHeight + (int) (dialogHeight*0.6);

		//Animation
        Sequence scaleSequence = DOTween.Sequence ();
		// Bounces the scale from 0.5 to 1 over 0.5 s.
		scaleSequence.Append (dialog.transform.DOScale (Vector3.one, 0.5f)).SetEase (Ease.OutBounce).Play();
	}

	void SetDialogData (DialogType type) {

		if (type == DialogType.level) {

			Dictionary<string, string> tempDic = new Dictionary<string, string> ();

			tempDic.Add ("FMT_LEVEL", Singleton<cData>.Instance.PlayerData.Level.ToString());
			hudInfoRefs.title.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_LEVEL_INFO_TITLE", tempDic);

			// Shows experience within the level: a level start of 100, next level at 300 and
			// experience of 150 give "50/200".
			string quantity = (Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel) + "/" 
				+ (Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel);

			// Cleared so the second format call gets only FMT_QUANTITY.
			tempDic.Clear ();
			tempDic.Add ("FMT_QUANTITY", quantity);
			hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_LEVEL_INFO_SHORT_DESC", tempDic);

            Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL_INFO_LONG_DESC", hudInfoRefs.longDesc);
    	}
        else if(type == DialogType.reputation)
        {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_REP_INFO_TITLE", hudInfoRefs.title);
			Singleton<cLocale>.Instance.SetLabelString ("KEY_REP_INFO_LONG_DESC", hudInfoRefs.longDesc);

			Dictionary<string, string> tempDic = new Dictionary<string, string> ();
			tempDic.Add ("FMT_REP_GRADE", GenericHelper.GetUserReputationGrade ());
			tempDic.Add ("FMT_CURRENT_REP", Singleton<cData>.Instance.PlayerData.Reputation.ToString ());
			tempDic.Add ("FMT_REP_CAP", Singleton<cData>.Instance.PlayerData.ReputationCap.ToString ());

			hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_REP_INFO_SHORT_DESC", tempDic);
        }
        else if(type == DialogType.energy)
        {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY_INFO_TITLE", hudInfoRefs.title);
			Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY_INFO_LONG_DESC", hudInfoRefs.longDesc);

			Dictionary<string, string> tempDic = new Dictionary<string, string>();
			// Reads the shared energy countdown for the text that is shown.
			tempDic.Add("FMT_TIMER", GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextEnergySec));
			hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ENERGY_INFO_SHORT_DESC", tempDic);
        }
        else if(type == DialogType.stamina)
        {
			Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA_INFO_TITLE", hudInfoRefs.title);
			Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA_INFO_LONG_DESC", hudInfoRefs.longDesc);

			Dictionary<string, string> tempDic = new Dictionary<string, string>();
			// As with energy, this reads the real stamina countdown.
			tempDic.Add("FMT_TIMER", GenericHelper.getTimerStringValue (Singleton<cData>.Instance.GameData.NextStaminaSec));
			hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_STAMINA_INFO_SHORT_DESC", tempDic);
        }
    }

	Transform GetParent (DialogType type) {
        
		if (type == DialogType.level) {
			return Singleton<cHUD>.Instance.hudRefs.level.transform.parent;
		} else if (type == DialogType.reputation) {
			return Singleton<cHUD>.Instance.hudRefs.reputation.transform.parent;
		} else if (type == DialogType.energy) {
			return Singleton<cHUD>.Instance.hudRefs.energy.transform.parent;
		} else if (type == DialogType.stamina) {
			return Singleton<cHUD>.Instance.hudRefs.stamina.transform.parent;
		} else {
			// Used for any value outside the four named members.
			return Singleton<cHUD>.Instance.hudRefs.transform;
		}
	}

	public void UpdateStaminaTimer(string time)
	{
		// Ignores updates meant for another dialog type; callers must also check isOpen, because
		// Close destroys the labels.
		if (dialogType != DialogType.stamina)
			return;
			
		Dictionary<string, string> tempDic = new Dictionary<string, string>();
		tempDic.Add("FMT_TIMER", time);
		hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_STAMINA_INFO_SHORT_DESC", tempDic);
	}

	public void UpdateEnergyTimer(string time)
	{
        if (dialogType != DialogType.energy)
			return;

		Dictionary<string, string> tempDic = new Dictionary<string, string>();
		tempDic.Add("FMT_TIMER", time);
		hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ENERGY_INFO_SHORT_DESC", tempDic);
	}

	public void Close () {
		// Cleared before destroying, so cHUD.Tick stops sending timer updates.
		isOpen = false;

		Destroy (hudInfoRefs.gameObject);
	}
}
