/*
 * Button handlers on the alliance info panel. Each forwards straight to the matching cAllianceInfo
 * singleton method and keeps no state of its own.
 */
using UnityEngine;

public class eAllianceInfo : MonoBehaviour 
{	
	public void JoinClicked()
	{
		Singleton<cAllianceInfo>.Instance.JoinAllianceClicked();
	}	
	
	public void CloseClicked()
	{
		Singleton<cAllianceInfo>.Instance.Close();
	}
	
	public void GoToAllianceClicked()
	{
		Singleton<cAllianceInfo>.Instance.GoToAllianceClicked();
	}
}
