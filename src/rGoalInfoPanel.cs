/*
 * Widget references for the goal info panel, read right after instantiation by OpenGoalInfoPanel,
 * which activates at most one of the three reward widgets.
 */
using UnityEngine;

public class rGoalInfoPanel : MonoBehaviour 
{
	public UISprite goalIcon;
	public UILabel panelTitle;
	public UILabel descriptionTitleLabel;
	public UILabel description;
	public UILabel rewardDescriptionTitleLabel;
	public UILabel rewardDescription;
	public UILabel tipsTitleLabel;
	public UILabel tips;
	public UISprite rewardGems;
	public UISprite rewardGold;
	public UITexture rewardItem;
	
}
