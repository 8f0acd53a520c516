/*
 * Inspector references for the VIP window. It holds a button and label for each of the three tabs
 * (main, market, detail), coin, diamond and footer labels, and the objects for each tab's view.
 */
using UnityEngine;

public class rVipMarket : MonoBehaviour 
{
	public UIButton vipMainTab;
	public UIButton vipMarketTab;
	public UIButton vipDetailTab;
	public UILabel vipMainTabLabel;
	public UILabel vipMarketTabLabel;
	public UILabel vipDetailTabLabel;
	
	public UILabel coinsLabel;
	public UILabel diamondsLabel;
	public UILabel footerDescLbl;
	

	//Main Tab Stuff
	public GameObject nextRewardItems;
	/// <summary>
	/// Main tab: current and next tier badges, a fill bar with its label, tier labels, and a group
	/// shown for the top tier.
	/// </summary>
	public GameObject mainView;
	
	public UILabel nextTierRewardTitle;
	public UISprite nextTierBadgeImg;
	public UILabel nextTierBadgeNumber;
	public UISprite currentTierBadgeImg;
	public UILabel currentTierBadgeNumber;
	public UISprite fillBar;
	public UILabel progressBarLabel;

	public GameObject maxVipTier;
	public UILabel maxVipTierText;

	public UILabel tierProgressLbl;
	public UILabel currentTierLbl;
	public UILabel nextTierLbl;

	/// <summary>
	/// Four reward slots that share the rVipItem layout.
	/// </summary>
	public rVipItem NextRewardItemRef;
	public rVipItem NextRewardGiftBoxRef;
	public rVipItem NextRewardOneTimeGift1Ref;
	public rVipItem NextRewardOneTimeGift2Ref;	

	/// <summary>
	/// Notch objects drawn on the main tab.
	/// </summary>
	public GameObject notchHorizontal;
	public GameObject secondVerticalNotch;

	//Market Tab Stuff
	public GameObject marketView;
	/// <summary>
	/// Market tab grid and the panel that contains it.
	/// </summary>
	public UIGrid grid;
	public UIPanel scroll;


	//Vip Detail Stuff
	public GameObject detailView;
	/// <summary>
	/// Detail tab vertical scroll, its grid, and the tier, amount and reward labels.
	/// </summary>
	public UIScrollView verticalScroll;
	public UIGrid verticalScrollGrid;
	public UILabel vipTierLbl;

	public UILabel amountLbl;
	public UILabel tierRewardLbl;

}
