/*
 * Forwards each revive dialog button to the matching cReviveView method; close goes straight to
 * Close, which hides the dialog and destroys it later.
 */
using UnityEngine;

public class eReviveTaps : MonoBehaviour
{
	public eReviveTaps ()
	{}
	
	public void CleanTapped()
	{
		Singleton<cReviveView>.Instance.CleanTapped();
	}
	
	public void ReviveTapped()
	{
		Singleton<cReviveView>.Instance.ReviveTapped();
	}
	
	public void BuyPotionsTapped()
	{
		Singleton<cReviveView>.Instance.BuyPotionsTapped();
	}
	
	public void CloseTapped()
	{
		Singleton<cReviveView>.Instance.Close();
	}
}
