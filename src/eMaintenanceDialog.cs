using UnityEngine;

/// <summary>
/// Button hook of the maintenance dialog prefab, forwarded to cMaintenanceDialogView.
/// </summary>
public class eMaintenanceDialog : MonoBehaviour
{
	public void Quit()
	{
		Singleton<cMaintenanceDialogView>.Instance.Quit();
	}
}
