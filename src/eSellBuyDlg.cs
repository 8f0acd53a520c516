/*
 * Forwards the sell/buy dialog's events to cSellBuyDlg, which holds all of the dialog's state and
 * logic.
 */
using UnityEngine;

public class eSellBuyDlg : MonoBehaviour 
{
    public void Sell () 
    {
		Singleton<cSellBuyDlg>.Instance.SellItem ();
    }

	public void Buy () 
	{
		Singleton<cSellBuyDlg>.Instance.BuyItem ();
	}

	public void Close () 
	{
		Singleton<cSellBuyDlg>.Instance.Close ();
	}

	public void SliderValueUpdate () 
	{
	    Singleton<cSellBuyDlg>.Instance.SliderValueUpdate ();
	}
}
