using UnityEngine;

/// <summary>
/// Forwards the gift shop's button events to cGifts: the shop's close button, a tap on a package
/// card, and the opened package's send-back and close buttons.
/// </summary>
public class eGifts : MonoBehaviour 
{
	public eGifts() {}

	public void CloseClicked()
	{
		cGifts.Instance.CloseGiftShop();
	}

	/// <summary>
	/// Sits on a card; needs rGiftCard on the same object.
	/// </summary>
	public void GiftCardClicked()
	{
		cGifts.Instance.OpenGift(gameObject.GetComponent<rGiftCard>().gift);
	}

	public void SendBackClicked()
	{
		cGifts.Instance.SendBackGift(cGiftsView.Instance.GiftRef.giftOpenedView.gift);
	}

	public void CloseGiftOpenedClicked()
	{
		cGifts.Instance.CloseGiftOpened();
	}
}
