/*
 * Holds the hero and the UI widgets of one hero buyer cell.
 */
using UnityEngine;

public class rHeroBuyerCell : MonoBehaviour {

	public mHeroBase hero;
	
	public UILabel heroName ;

	public UITexture heroImage ;
	
	public UILabel heroAttack ;
	
	public UILabel heroGrade ;
	
	public UILabel heroDefense ;
	
}
