/*
 * Forwards the continent panel's taps to cContinent: close, the previous and next arrows, and zone
 * selection.
 */
using UnityEngine;

public class eContinent : MonoBehaviour
{
	public void CloseButtonTapped()
            {
               cContinent.Instance.Close();
            }
	
	public void PreviousArrowTapped()
            {
               cContinent.Instance.LoadPreviousContinent();
            }
	
	public void NextArrowTapped()
            {
               cContinent.Instance.LoadNextContinent();
            }

	public void ZoneTapped(GameObject button)
	{
		// The zone comes from the button name with the first "Zone" and the first "Button"
		// removed: "Zone3Button" gives 3 and opens zone index 2; a name that leaves non-digits
		// makes Convert.ToInt32 throw.
		string buttonName=button.name;
		string rPostfix = "Zone";
		int posToRemove = buttonName.IndexOf(rPostfix);
		buttonName = (posToRemove < 0) ? buttonName : buttonName.Remove( posToRemove, rPostfix.Length );
		rPostfix = "Button";
		posToRemove = buttonName.IndexOf(rPostfix);
		buttonName = (posToRemove < 0) ? buttonName : buttonName.Remove( posToRemove, rPostfix.Length );
		int zoneTapped=System.Convert.ToInt32(buttonName);
		cContinent.Instance.OpenZone(zoneTapped-1);
	}
}
