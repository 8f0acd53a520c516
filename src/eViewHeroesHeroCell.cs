/*
 * Opens the hero book panel for the hero stored on the tapped cell.
 */
using UnityEngine;

public class eViewHeroesHeroCell : MonoBehaviour {
	
	public void HeroTapped(){

		rViewHeroesHeroCell rHero = this.gameObject.GetComponent<rViewHeroesHeroCell>();
		Singleton<cHeroBookPanel>.Instance.Open(rHero.hero);
	}
}
