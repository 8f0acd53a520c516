/*
 * Holds one champion card's hero and widgets; PopulateChampionCard fills it and turns on either
 * the hero widgets or the default image.
 */
using UnityEngine;

public class rViewChampionsCell : MonoBehaviour
{
	public mHero    hero;
	
	public UILabel 		heroName;
	public UILabel 		heroAttack;
	public UILabel 		heroDefense;
	
	public UILabel 		skillLabel;
	public UILabel 		championTypeLabel;
	
	public UITexture 	heroImage;
	
	public UISprite     defaultHeroImage;
	public UISprite     attackDefensePlaceholder;
	
	public UIButton		infoButton;
}
