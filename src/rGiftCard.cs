using UnityEngine;

/// <summary>
/// Holds the scene references for one package card in the gift shop; eGifts.GiftCardClicked on
/// the same object opens the package it holds.
/// </summary>
public class rGiftCard : MonoBehaviour 
{
	public UILabel titleLbl;
	public UILabel senderLbl;
	public UILabel expiryLbl;

	/// <summary>
	/// One picture per kind of package; only the card's own kind is shown.
	/// </summary>
	public GameObject giftImage;
	public GameObject supplyImage;
	public GameObject vipGiftImage;

	public mGiftSupply gift;
}
