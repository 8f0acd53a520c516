/*
 * Holds the completion dialog's widget references, assigned in the Unity inspector. It has no
 * behaviour of its own and only exposes these fields to the code that fills and animates the
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class rHubCompletionView : MonoBehaviour
{

	public UIWidget dialogContainer;
	public UIWidget rewardItemContainer;

	public UIWidget rewardHeroContainer;

	public UISprite glow;
	public UISprite rewardGlow;

	public UISprite rewardHeroGlow;
	public UISprite chest;
	public UISprite rewardGem;
	public UISprite foreground;
	public UISprite background;
	public UISprite progressBarPlaceholder;
	public UISprite progressBar;
	
	public UITexture rewardItemImage;

	public UITexture heroImage;
	
	public UILabel rewardLabel;
	public UILabel gradeLabel;
	public UILabel heroNameLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel evolutionTextLabel;
	public UILabel orderLabel;
	public UILabel skillTextLabel;
	public UILabel skillLabel;
	public UILabel skillDescriptionLabel;
	public UILabel masteryLabel;
	public UILabel storyTextLabel;
	public UILabel heroDescriptionLabel;
	public UILabel levelLabel;
	
	public UIButton closeButton;
	public UIButton chestButton;
	public UIButton rewardGemCloseButton;
	public UIButton rewardHeroCloseButton;
	
	/// <summary>
	/// Lists of sprites for grade, order and evolution, where the dialog uses several icons of each
	/// kind.
	/// </summary>
	public List<UISprite> gradeIconList;
	public List<UISprite> orderIconList;
	public List<UISprite> evolutionStarList;
	
}
