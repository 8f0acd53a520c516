/*
 * Holds the evolve panel's widgets for cEvolvePanelView, assigned on the prefab in the inspector.
 * Hero fields and feeder fields mirror each other, so the view fills both slots in the same way.
 */
using System.Collections.Generic; 
using UnityEngine; 

public class rEvolvePanel : MonoBehaviour { // references for Evolve Panel
	
	public UILabel evolutionInfoLabel, evolutionDetailsLabel, evolutionCostLabel, evolutionCostValueLabel, evolutionButtonLabel;
	
	public UIButton evolveButton;
	
	public UISprite heroToBeEvolvedCard;
	public UISprite defaultHeroImage;
	public UITexture heroImage;
	public UISprite heroAttackDefenseValueHolder;
	public UISprite heroProgressBarHolder;
	public UISprite heroProgressBar;
	public UIButton heroButton;
	
	/// <summary>
	/// Faded out at the start of the evolve animation.
	/// </summary>
	public UISprite hideableItemsContainer;
	/// <summary>
	/// Activated at the start of the evolve animation; it holds the dark layer, glow layer and glow
	/// overlays.
	/// </summary>
	public UIWidget animationItemsContainer;
	public UITexture darkLayer;
	public UITexture glowLayer;
	public UITexture heroGlow;
	public UITexture heroBangGlow;
	
	/// <summary>
	/// Each list needs at least four entries, because the view always hides indexes 0 to 3.
	/// </summary>
	public List<UISprite> heroEvolutionStarList;
	/// <summary>
	/// Indexed by the hero's Order minus 1.
	/// </summary>
	public List<UISprite> heroOrderIconList;
	
	public UILabel heroNameLabel, heroAttackLabel, heroDefenseLabel, heroMasteryLabel, heroLevelLabel;

	/// <summary>
	/// Feeder fields mirror the hero fields above; feederGlow is the only feeder overlay.
	/// </summary>
	public UISprite feederCard;
	public UISprite defaultFeederImage;
	public UITexture feederImage;
	public UISprite feederAttackDefenseValueHolder;
	public UISprite feederProgressBarHolder;
	public UISprite feederProgressBar;
	public UIButton feederButton;
	
	public UITexture feederGlow;
	
	public List<UISprite> feederEvolutionStarList;
	public List<UISprite> feederOrderIconList;
	
	public UILabel feederNameLabel, feederAttackLabel, feederDefenseLabel, feederMasteryLabel, feederLevelLabel;

}
