/*
 * Button handlers that forward buy, done and close clicks to the offer singletons.
 */
using UnityEngine;

public class eOffers : MonoBehaviour
{

	public void BuyBtnClicked()
	{
		Singleton<cOffers>.Instance.BuyBtnClicked();
	}
	
	public void DoneSuccessBtn()
	{
		Singleton<cOffersView>.Instance.DoneSuccessBtn();
	}
	public void CloseBtnClicked()
	{
		Singleton<cOffersView>.Instance.Close();
	}
	
}
