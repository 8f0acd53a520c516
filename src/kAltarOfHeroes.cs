/// <summary>
/// String keys for the altar of heroes, each equal to its own name. The HERO_SELECTOR_FOR keys name
/// the reasons a hero selector is opened: champion assignment, evolving, evolution feeding and
/// enhancing. The ANIMATION keys name the enhance and evolve animations.
/// </summary>
public class kAltarOfHeroes  {

	public const string HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT   = "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT";
	public const string HERO_SELECTOR_FOR_EVOLVE_HERO			= "HERO_SELECTOR_FOR_EVOLVE_HERO";
	public const string HERO_SELECTOR_FOR_EVOLUTION_FEEDER		= "HERO_SELECTOR_FOR_EVOLUTION_FEEDER";
	public const string HERO_SELECTOR_FOR_ENHANCE_HERO			= "HERO_SELECTOR_FOR_ENHANCE_HERO";

	public const string HERO_TO_BE_ENHANCED_ANIMATION			= "HERO_TO_BE_ENHANCED_ANIMATION";
	public const string ENHANCEMENT_FEEDER_ANIMATION			= "ENHANCEMENT_FEEDER_ANIMATION";
	public const string ENHANCE_BUTTON_ANIMATION				= "ENHANCE_BUTTON_ANIMATION";
	
	public const string HERO_TO_BE_EVOLVED_ANIMATION			= "HERO_TO_BE_EVOLVED_ANIMATION";
	public const string EVOLUTION_FEEDER_ANIMATION				= "EVOLUTION_FEEDER_ANIMATION";
	public const string EVOLVE_BUTTON_ANIMATION					= "EVOLVE_BUTTON_ANIMATION";


}
