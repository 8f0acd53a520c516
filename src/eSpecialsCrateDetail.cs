/*
 * Buys the crate CSpecials holds as currentCrate, or closes the detail view.
 */
using UnityEngine;

public class eSpecialsCrateDetail : MonoBehaviour 
{
	public void Buy () 
	{
		Singleton<CSpecials>.Instance.Buy (Singleton<CSpecials>.Instance.currentCrate);
	}
	public void Close () 
	{
		Singleton<CSpecials>.Instance.CloseDetailedView ();
	}
}
