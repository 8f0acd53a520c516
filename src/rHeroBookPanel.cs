/*
 * Holds the labels, sprites and texture of the hero book prefab that cHeroBookPanel fills in after
 * GetComponent. The grade and order icon lists are indexed by value minus one, and
 * evolutionStarList needs at least as many entries as the highest evolution shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class rHeroBookPanel : MonoBehaviour
{
	
	#region Public Variables
	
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
	public List<UISprite> gradeIconList;
	public List<UISprite> orderIconList;
	public List<UISprite> evolutionStarList;
	public UISprite progressBarPlaceholder;
	public UISprite progressBar;
	public UITexture heroImage;
	
	#endregion
}
