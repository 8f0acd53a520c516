/*
 * Passes the tapped cell's hero to cHeroBuyerDialog.BuyHero on a tap.
 */
using UnityEngine;

public class eHeroBuyerCell : MonoBehaviour {

	public void HeroTapped(){

		rHeroBuyerCell rHero = this.gameObject.GetComponent<rHeroBuyerCell>();
		Singleton<cHeroBuyerDialog>.Instance.BuyHero( rHero.hero);
	}

}
