using UnityEngine;

// The Card MonoBehavior logic. 
public class eFeederSelectorScreenCard : MonoBehaviour 
{
	// Called when the card is tapped
	public void FeederTapped()
	{
		// The rFeederSelectorScreenCard must sit on the same game object as this component; the
		// whole card reference is passed, not just its feeder.
		rFeederSelectorScreenCard lFeederCard = gameObject.GetComponent<rFeederSelectorScreenCard>();
		cFeederSelectorScreen.Instance.FeederSelected(lFeederCard);
	}

	/// <summary>
	/// Opens the detail book for this card's feeder; unlike the hero card, this is not blocked in
	/// tutorial mode.
	/// </summary>
	public void InfoButtonTapped()
	{
		rFeederSelectorScreenCard lFeederCard = gameObject.GetComponent<rFeederSelectorScreenCard>();
		cFeederSelectorScreen.Instance.ShowHeroDetailBook(lFeederCard.feeder);
	}
}
