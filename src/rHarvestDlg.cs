/*
 * Holds the three labels of the harvest dialog: title, this crop and all crops.
 */
using UnityEngine;

public class rHarvestDlg : MonoBehaviour
{
	public UILabel harvestLbl;
	public UILabel thisCropLbl;
	public UILabel allCropsLbl;
}
