using UnityEngine;

// The MonoBehavior attached to FeederSelector Screen game object
public class eFeederSelectorScreen : MonoBehaviour 
{
	// Called when the close button on the Screen is tapped
	public void CloseButtonTapped()	
	{
		// The handlers hold no state of their own; every tap is forwarded to the
		// cFeederSelectorScreen singleton, which must exist before any button on this screen can
		// be tapped.
		cFeederSelectorScreen.Instance.Close();
	}
	
	// Called when the Common tab button is tapped
	public void CommonTabTapped()
	{
		cFeederSelectorScreen.Instance.OpenCommonTab();
	}

	// Called when the uncommon tab button is tapped
	public void UncommonTabTapped()
	{
		cFeederSelectorScreen.Instance.OpenUncommonTab();
	}

	// Called when the Rare tab button is tapped
	public void RareTabTapped()
	{
		cFeederSelectorScreen.Instance.OpenRareTab();
	}

	// Called when the Reset button is tapped
	public void ResetButtonTapped()
	{
		// Reset and Done act on the selection kept in cFeederSelectorScreen, not on anything in
		// this component.
		cFeederSelectorScreen.Instance.ResetFeederSelection();
	}

	// Called when the Done button is tapped
	public void DoneButtonTapped()
	{
		cFeederSelectorScreen.Instance.FeederSelectionDone();
	}
}
