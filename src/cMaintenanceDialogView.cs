/*
 * Builds the maintenance dialog from the "MaintenanceDialog" resource under the UI camera. It
 * fills the OK and message labels, then fades the panel alpha from 0 to 1 over 0.5 s with DOTween.
 * Quit exits the application.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class cMaintenanceDialogView : Singleton<cMaintenanceDialogView>
{
	private rMaintenanceDialog dialogRefs = null;

	protected cMaintenanceDialogView()
	{
		
	}
	
	public void ShowMaintenanceDialog()
	{
		GameObject maintenanceDialog = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("MaintenanceDialog")) as GameObject;
		// After parenting, scale and position are reset so the dialog sits at the camera origin at
		// unit size.
		maintenanceDialog.transform.parent = UICamera.mainCamera.transform;
		maintenanceDialog.transform.localScale = Vector3.one;
		maintenanceDialog.transform.localPosition = Vector3.zero;
		
		dialogRefs = maintenanceDialog.GetComponent<rMaintenanceDialog>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", dialogRefs.okBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_UNDER_MAINTENANCE", dialogRefs.textLbl);
		
		UIPanel dialogPanel = maintenanceDialog.GetComponent<UIPanel>();
		dialogPanel.alpha = 0f;
		
		DOTween.To(() => dialogPanel.alpha, (val) => dialogPanel.alpha = val, 1f, 0.5f);
	}

	public void Quit()
	{
		Application.Quit();
	}
}
