using UnityEngine;

/// <summary>
/// Widget references for the maintenance dialog prefab.
/// </summary>
public class rMaintenanceDialog : MonoBehaviour
{
	public UILabel textLbl;
	public UILabel okBtnLbl;
}
