/*
 * Button handlers on the refill dialog that pass clicks to cRefillDialogView.
 */
using UnityEngine;


public class eRefillDialog : MonoBehaviour
{


	public void CloseBtnClicked ()
	{
		Singleton<cRefillDialogView>.Instance.Close (true);
	}


	public void BuyBtnClicked ()
	{
		Singleton<cRefillDialogView>.Instance.BuyBtnClicked ();
	}
}
