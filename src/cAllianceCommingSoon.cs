/*
 * Shows one placeholder panel under the HUD camera with the HUD disabled; Close, which is also
 * registered with the view stack, restores the HUD and destroys the panel.
 */
using UnityEngine;

public class cAllianceCommingSoon : Singleton<cAllianceCommingSoon> 
{
	
	private GameObject allianceCommingSoon;
	
	public void Open()
	{ 
		// Close doesn't clear this field, but Unity's overloaded == treats a destroyed object as
		// null, so Open can create the panel again after Close.
		if(allianceCommingSoon == null)
		{
			Singleton<cHUD>.Instance.DisableHud(false);
			allianceCommingSoon = Instantiate(Resources.Load("AllianceCommingSoon")) as GameObject;
			allianceCommingSoon.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			allianceCommingSoon.transform.localScale = Vector3.one;
			allianceCommingSoon.transform.localPosition = Vector3.zero;
			
			Singleton<cViewStack>.Instance.PushView(allianceCommingSoon, Close);
		}
	}
	
	public void Close()
	{
		Singleton<cHUD>.Instance.EnableHud(false);
		Destroy(allianceCommingSoon);
	}	
}
