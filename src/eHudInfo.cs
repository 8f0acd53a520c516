using UnityEngine;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

/// <summary>
/// Closes the open hud info popup when a click lands anywhere other than the popup itself.
/// </summary>
public class eHudInfo : MonoBehaviour
{
	public void Start ()
	{
		UICamera.onClick += Clicked;
	}

	public void Clicked (GameObject obj)
	{
		// Compares by object name, so any other object sharing the popup's name also keeps it
		// open.
		if (Singleton<cHudInfo>.Instance.isOpen && obj.name != Singleton<cHudInfo>.Instance.hudInfoRefs.gameObject.name) {

			//This either means they clicked on the parent, but the parent's collider didn't get triggered.
			//Or, they clicked the parent's child, but the parent's collider got triggered and closed out the hudInfo before the child's collider was triggered.
			string level = Singleton<cHUD>.Instance.hudRefs.level.transform.parent.name;
			string reputation = Singleton<cHUD>.Instance.hudRefs.reputation.transform.parent.name;
			string energy = Singleton<cHUD>.Instance.hudRefs.energy.transform.parent.name;
			string stamina = Singleton<cHUD>.Instance.hudRefs.stamina.transform.parent.name;
			// Clicks on the level, reputation, energy or stamina parents are ignored so the popup
			// they opened is not closed at once.
			if (obj.name == level || obj.name == reputation || obj.name == energy || obj.name == stamina) {
				return;
			}	

			Singleton<cHudInfo>.Instance.Close ();

		} else {

			global::DebugUtility.Debug.Log ("clicked me" + obj.name);
		}
	}
}
