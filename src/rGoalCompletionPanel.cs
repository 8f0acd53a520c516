/*
 * Widget references that OpenGoalCompletionPanel fills; at most one of the three reward icons is
 * activated.
 */
using UnityEngine;

public class rGoalCompletionPanel : MonoBehaviour 
{
	public UILabel congratulationsTitle;
	public UILabel goalName;
	public UILabel rewawrdText;
	public UITexture rewardItemIcon;
	public UISprite rewardGoldIcon;
	public UISprite rewardGemsIcon;
	public UILabel rewardDescription;
}
