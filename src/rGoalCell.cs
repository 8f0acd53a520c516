/*
 * Widget references for one goal row. AddGoal sets goalModel and reads the rest, which it never
 * assigns, so they must already be wired on the cell template.
 */
using UnityEngine;

public class rGoalCell : MonoBehaviour 
{
	public mGoal goalModel;
	
	public UISprite goalIcon;
	public UILabel  goalLabel;
	public UISprite progressBarFill;
	public UILabel  progressBarLabel;
	public UILabel  rewardLabel;
	public UITexture rewardItem;
	public UISprite rewardGems;
	public UISprite rewardGold;
	public UIButton infoButton;
	public UILabel infoButtonLabel;
	public GameObject newTag;
	public UILabel newTagLabel;
}
