/*
 * Button handler on the common dialog that passes its own rCommonDlg to
 * cCommonDialog.DialogButtonFunctionality.
 */
using UnityEngine;

public class eCommonDialog : MonoBehaviour
{
	public void CommonDialogButtonTapped()
	{
		rCommonDlg referenceFile = GetComponent<rCommonDlg>();
		Singleton<cCommonDialog>.Instance.DialogButtonFunctionality(referenceFile);

	}
}
