/*
 * Opens the hero book for the hero stored on the tapped crate-info card.
 */
using UnityEngine;

public class eCrateInfoHeroCard : MonoBehaviour
{
	public void HeroTapped()
	{
		rCrateInfoHeroCard rHero = gameObject.GetComponent<rCrateInfoHeroCard>();
		        
		Singleton<cHeroBookPanel>.Instance.Open(rHero.hero);
	}
}
