using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Congratulates the player on a new VIP tier. A purchase reply that changes the tier only raises
/// showTierUpDialog; the dialog itself waits until the purchase screens have closed and call
/// CheckAndShowTierUpDialog, so it never opens beneath them.
/// </summary>
public class cVipTierUpDialog : Singleton<cVipTierUpDialog>
{
	#region SINGLETON
	
	protected cVipTierUpDialog() { }
	
	#endregion
	//--------------------------------------
	#region PUBLIC_MEMBER_VARIABLES
	
	/// <summary>
	/// Set when the VIP tier changes; cleared once the dialog has been shown.
	/// </summary>
	public bool showTierUpDialog = false;
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	/// <summary>
	/// The prefab's name is not in the game's files; it is taken from its reference class,
	/// rVipTierUpDialog.
	/// </summary>
	private const string TIER_UP_PREFAB_NAME = "VipTierUpDialog";
	private const string GLOW_TWEEN_ID = "VIP_TIER_UP_GLOW";
	private const string badgeSpriteName = "badge_";
	
	private GameObject dialog;
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void CheckAndShowTierUpDialog()
	{
		if (!showTierUpDialog)
			return;
		
		showTierUpDialog = false;
		
		dialog = Instantiate(Resources.Load(TIER_UP_PREFAB_NAME)) as GameObject;
		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);
		
		rVipTierUpDialog refs = dialog.GetComponent<rVipTierUpDialog>();
		int tier = Singleton<cData>.Instance.PlayerData.VipTier;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATULATIONS", refs.title);
		// The placeholder's name is not in the game's files; FMT_NUMBER is taken from gLocale's
		// list.
		Dictionary<string, string> fmt = new Dictionary<string, string>();
		fmt.Add("FMT_NUMBER", tier.ToString());
		refs.toptext.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REACHED_VIP_TIER", fmt);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_GIFTS", refs.giftBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_VIP", refs.vipBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_GIFT_DESC", refs.goToGiftsText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_VIP_DESC", refs.goToVipText);
		
		refs.badgeNumber.text = "V" + tier;
		Dictionary<string, object> tierDict = GenericHelper.GetDictionary(tier.ToString(), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
		refs.badgeImage.spriteName = badgeSpriteName + GenericHelper.GetString("i3259", tierDict);
		refs.badgeImage.MakePixelPerfect();
		
		// The glow behind the badge turns for as long as the dialog is open: one turn every 8 s.
		refs.glowTransform.DORotate(new Vector3(0, 0, -360), 8f, RotateMode.LocalAxisAdd)
			.SetEase(Ease.Linear)
			.SetLoops(-1)
			.SetId(GLOW_TWEEN_ID);
	}
	
	public void Close()
	{
		DOTween.Kill(GLOW_TWEEN_ID);
		Destroy(dialog);
		dialog = null;
	}
	
	/// <summary>
	/// The tier's VIP gifts were added to the gift shop with the purchase reply; the gift shop is
	/// opened the way the HUD opens it.
	/// </summary>
	public void OpenGifts()
	{
		Close();
		Singleton<cHUD>.Instance.giftClicked();
	}
	
	public void OpenVip()
	{
		Close();
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.vipMarket);
	}
	
	#endregion
}
