using UnityEngine;

// The Card MonoBehavior logic. 
public class eHeroSelectorScreenCard : MonoBehaviour 
{
	// Called when the card is tapped
	public void HeroTapped()
	{
		// The rHeroSelectorScreenCard must sit on the same game object; only its hero is passed
		// on.
		rHeroSelectorScreenCard lHeroCard = gameObject.GetComponent<rHeroSelectorScreenCard>();
		cHeroSelectorScreen.Instance.HeroSelected(lHeroCard.hero);
	}

	public void InfoButtonTapped()
	{
		// Hero details are blocked for the whole tutorial so the player stays on the guided path.
		if(cTutorial.Instance.IsTutorialMode())
		{
			// Ignore button tap.
			return;
		}
		
		rHeroSelectorScreenCard lHeroCard = gameObject.GetComponent<rHeroSelectorScreenCard>();
		cHeroSelectorScreen.Instance.ShowHeroDetailBook(lHeroCard.hero);
	}
}
