/*
 * Acts on the crate held by this object's rSpecialsCrate, buying it or opening its detail view
 * through CSpecials.
 */
using UnityEngine;

public class eSpecialsCrate : MonoBehaviour 
{
    rSpecialsCrate refs;

	public void Start () 
	{
	    refs = gameObject.GetComponent<rSpecialsCrate> ();
	}

	public void Buy () 
	{
	    Singleton<CSpecials>.Instance.Buy (refs.crate);
	}

	public void OpenDetail () 
	{
		Singleton<CSpecials>.Instance.OpenDetailedView (refs.crate);	    
	}
}
