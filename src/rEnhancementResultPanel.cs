/*
 * Holds the labels, sprites and texture that cEnhancementResultPanel fills in on Open and
 * animates.
 */
using UnityEngine;

public class rEnhancementResultPanel : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel levelTextLabel;
	public UILabel masteryTextLabel;
	public UILabel attackTextLabel;
	public UILabel defenseTextLabel;
	public UILabel expValueLabel;
	/// <summary>
	/// The Previous labels show the hero before enhancement, and the Updated labels show it after.
	/// </summary>
	public UILabel levelPreviousValueLabel;
	public UILabel attackPreviousValueLabel;
	public UILabel defensePreviousValueLabel;
	public UILabel masteryPreviousValueLabel;
	public UILabel levelUpdatedValueLabel;
	public UILabel attackUpdatedValueLabel;
	public UILabel defenseUpdatedValueLabel;
	public UILabel masteryUpdatedValueLabel;
	public UILabel enhancedHeroNameLabel;
	public UISprite expProgressBar;
	public UISprite background;
	public UITexture enhancedHeroImage;
}
