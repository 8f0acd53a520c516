/*
 * Holds the evolution result panel's widgets as public fields, which Unity serializes so they can
 * be assigned in the inspector. The class has no logic; other code reads and fills these fields.
 */
using System.Collections.Generic; 
using UnityEngine; 

public class rEvolutionResultPanel : MonoBehaviour { // references for Evolution Result Panel

	public UILabel titleLabel;
	public UILabel guidanceLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel masteryLabel;
	public UILabel evolutionLabel;
	
	/// <summary>
	/// Each stat has a previous-value label and an updated-value label.
	/// </summary>
	public UILabel attackPreviousValueLabel;
	public UILabel defensePreviousValueLabel;
	public UILabel masteryPreviousValueLabel;
	
	public UILabel attackUpdatedValueLabel;
	public UILabel defenseUpdatedValueLabel;
	public UILabel masteryUpdatedValueLabel;
	
	public UILabel evolvedHeroNameLabel, heroToBeEvolvedBonusStatsLabel, evolutionFeederBonusStatsLabel;

	public UISprite background;
	
	public UITexture evolvedHeroImage;
	public Shader shader;
	
	public UITexture heroToBeEvolvedMask;
	public UITexture heroToBeEvolvedImage;
	
	public UITexture evolutionFeederMask;
	public UITexture evolutionFeederImage;
	
	/// <summary>
	/// Star rows for the previous evolution level and the updated one.
	/// </summary>
	public List<UISprite> previousEvolutionStarList;
	public List<UISprite> updatedEvolutionStarList;
}
