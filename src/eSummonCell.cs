/*
 * Handles a summon cell's buttons: the buy button passes the cell's crate to the purchase flow,
 * and the info button opens that crate's details.
 */
using UnityEngine;

public class eSummonCell : MonoBehaviour
{
	public void summonCrateBuyButtonTapped()
	{
		rSummonCell rCrate = this.gameObject.GetComponent<rSummonCell>();
		
		Singleton<cSummonPanel>.Instance.BuyCrate(rCrate.crate);	
	}
    
    public void summonCrateInfoButtonTapped()
    {   
        rSummonCell rCrate = this.gameObject.GetComponent<rSummonCell>();

        Singleton<cSummonPanel>.Instance.OpenCrateDetails(rCrate.crate);
    }	
}
