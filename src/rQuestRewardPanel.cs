/*
 * Widget references of the reward panel prefab, assigned in the editor and read by
 * cQuestRewardPanel to fill and animate the hero card or the gold bag.
 */
using UnityEngine;
using System.Collections.Generic;

public class rQuestRewardPanel : MonoBehaviour 
{
	public UIWidget awardedHeroContainer;
	public UIWidget awardedGoldContainer;
	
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
	
	public UILabel rewardLabel;
	
	/// <summary>
	/// Indexed by the hero's Grade or Order minus one; the first Evolution entries of
	/// evolutionStarList are switched on.
	/// </summary>
	public List<UISprite> gradeIconList;
	public List<UISprite> orderIconList;
	public List<UISprite> evolutionStarList;
	
	public UISprite background1;
	public UISprite background2;
	public UISprite progressBarPlaceholder;
	public UISprite progressBar;
	public UISprite goldBag;
	
	public UITexture heroImage;
	public UITexture glowBackground;
	
	public UIButton goToAltarButton;
	public UILabel goToAltarButtonLabel; //localization
}
