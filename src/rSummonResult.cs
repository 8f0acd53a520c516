/*
 * Holds the summon result screen's widgets. cSummonResult fills the four confirmed-hero lists by a
 * shared index, so entry n of each list belongs to the same hero slot. It hides the bonus
 * container when there is no bonus hero and rotates the glow transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class rSummonResult : MonoBehaviour
{
	public GameObject 	confirmedHeroesContainer;
	public GameObject 	BonusHeroContainer;
	
	public UILabel 		viewYourHeroesButtonLabel;
	public UILabel 		summonAgainButtonLabel;
	
	public Transform	bgGlowTransform;
	
	public List<UILabel>		confirmedHeroesName;
	public List<UILabel>		confirmedHeroesAttack;
	public List<UILabel>		confirmedHeroesDefense;
	public List<UITexture>		confirmedHeroesImage;

	public UILabel				bonusHeroName;
	public UILabel				bonusHeroAttack;
	public UILabel				bonusHeroDefense;
	public UITexture			bonusHeroImage;
	
	public UITexture			titleTexture;
}
