/*
 * OK closes the dialog and then asks cIso to carry out the sale; Close only dismisses the dialog.
 */
using UnityEngine;

public class eSellObjectDlg : MonoBehaviour {

	public void OkClicked()
	{
		Singleton<cSellObjectDlg>.Instance.OkClicked();
		Singleton<cIso>.Instance.SellObjectConfirmed();
	}

	public void Close()
	{
		Singleton<cSellObjectDlg>.Instance.Close();
	}
}
