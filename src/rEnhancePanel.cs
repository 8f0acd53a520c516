/*
 * Holds the widget references for the enhance panel as serialized fields, so controller code can
 * reach the widgets without searching the hierarchy. The fields cover the target hero's card,
 * image and glows, its stat and level labels and progress bar, the feeder thumbnails, the cost
 * display, and the layers and destination used for animation.
 */
using UnityEngine;

public class rEnhancePanel : MonoBehaviour {

	public UISprite heroToBeEnhancedCard;
	public UISprite defaultHeroImage;
	public UITexture heroImage;
	public UITexture heroGlow;
	public UITexture heroBangGlow;
	public UISprite heroAttackDefenseValueHolder;
	public UISprite heroProgressBarHolder;
	public UISprite heroProgressBar;
	public UISprite feederCardsContainer;
	public UISprite hideableItemsContainer;
	public UISprite selectHeroInfoBackground;
	public UISprite enhanceDetailsBackground;
	public UIWidget animationItemsContainer;
	public UITexture darkLayer;
	public UITexture glowLayer;
	public UIButton heroButton;
	/// <summary>
	/// This list holds star sprites for the hero's evolution stars.
	/// </summary>
	public System.Collections.Generic.List<UISprite> heroEvolutionStarList;
	public System.Collections.Generic.List<UISprite> heroOrderIconList;
	public UILabel selectHeroInfoLabel;
	public UILabel heroNameLabel;
	public UILabel heroAttackLabel;
	public UILabel heroDefenseLabel;
	public UILabel heroMasteryLabel;
	public UILabel heroLevelLabel;
	/// <summary>
	/// The feeder thumbnail objects in this list carry the fields defined by rFeederThumbnail.
	/// </summary>
	public System.Collections.Generic.List <GameObject> feederThumbnailList;
	public Shader shader;
	public UILabel enhanceDetailsLabel;
	public UILabel enhanceCostLabel;
	public UILabel enhanceCostValueLabel;
	public UISprite goldIcon;
	public UILabel enhanceButtonLabel;
	public UIButton feederButton;
	public UIButton enhanceButton;
	public GameObject feederCardFallingDestination;
}
