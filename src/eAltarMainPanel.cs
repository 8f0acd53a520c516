/*
 * Tap handlers for the altar panel's buttons. Each one forwards to the matching cAltarMainPanel
 * method, which ignores a tap on the tab that is already open.
 */
using UnityEngine;

public class eAltarMainPanel : MonoBehaviour
{
	public void AssignButtonTapped()
	{
		cAltarMainPanel.Instance.OpenAssignTab();
	}
	
	public void EnhanceButtonTapped()
	{
		cAltarMainPanel.Instance.OpenEnhanceTab();
	}
	
	public void EvolveButtonTapped()
	{
		cAltarMainPanel.Instance.OpenEvolveTab();
	}
	
	public void SummonButtonTapped()
	{
		cAltarMainPanel.Instance.OpenSummonTab();
	}

	public void CloseButtonTapped()
	{
		cAltarMainPanel.Instance.CloseAltarOfHeroes();
	}
}
