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
	
	/// <summary>
	/// The Summon button has no handler, so tapping it does not change the tab.
	/// </summary>
	public void SummonButtonTapped()
	{
	}

	public void CloseButtonTapped()
	{
		cAltarMainPanel.Instance.CloseAltarOfHeroes();
	}
}
