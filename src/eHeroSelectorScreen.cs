using UnityEngine;

// The MonoBehavior attached to HeroSelector Screen game object
public class eHeroSelectorScreen : MonoBehaviour 
{
	// Called when the close button on the Screen is tapped
	public void CloseButtonTapped()	
	{
		// During the tutorial the screen cannot be closed until a hero has been assigned, so the
		// player cannot leave the step unfinished.
		if(cTutorial.Instance.IsTutorialMode() && !cTutorial.Instance.IsHeroAssigned())
		{
			// Ignore button tap.
			return;
		}
		
		cHeroSelectorScreen.Instance.Close();
	}
	
	// Called when the All tab button is tapped
	public void AllTabTapped()
	{
		// Tab handlers forward straight to cHeroSelectorScreen; filtering by rarity happens there.
		cHeroSelectorScreen.Instance.OpenAllTab();
	}
	
	// Called when the Legendary tab button is tapped
	public void LegendaryTabTapped()
	{
		cHeroSelectorScreen.Instance.OpenLegendaryTab();
	}

	// Called when the Epic tab button is tapped
	public void EpicTabTapped()
	{
		cHeroSelectorScreen.Instance.OpenEpicTab();
	}

	// Called when the Rare tab button is tapped
	public void RareTabTapped()
	{
		cHeroSelectorScreen.Instance.OpenRareTab();
	}
	
	// Called when the Uncommon tab button is tapped
	public void UncommonTabTapped()
	{
		cHeroSelectorScreen.Instance.OpenUncommonTab();
	}

	// Called when the Common tab button is tapped
	public void CommonTabTapped()
	{
		cHeroSelectorScreen.Instance.OpenCommonTab();	
	}
}
