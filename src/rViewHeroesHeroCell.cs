/*
 * Holds one hero list cell's widgets and the hero it shows, which LoadHeroDataForScroll sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class rViewHeroesHeroCell : MonoBehaviour {

	public mHero hero;
	
	public UILabel heroName ;

	public UITexture heroImage ;
	
	public UILabel heroAttack ;
	
	public UILabel heroDefense ;

	public UILabel gradeLabel ;

	/// <summary>
	/// Indexed by grade minus one, and the order icons by order minus one.
	/// </summary>
	public List<UISprite> gradeIconList ;

	public List<UISprite> orderIconList ;

}
