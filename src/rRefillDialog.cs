/*
 * Holds the labels, groups and icon of the refill dialog, which cRefillDialogView fills in and
 * toggles between buy-and-refill and refill-only modes.
 */
using UnityEngine;


public class rRefillDialog : MonoBehaviour
{
	public UILabel titleLbl;
	public UILabel text_packOf_Lbl;
	public UILabel text_refill_your_stamina_Lbl;
	
	//   for buy and Refill
	public UILabel text_buy_refil_Lbl;
	public UILabel value_price_Lbl; 
	public GameObject buyAndRefillElements;
	
	
	// Only refill
	public GameObject refillElements;
	public UILabel text_owned_Lbl;
	public UILabel value_owned_Lbl;
	public UILabel text_refil_Lbl;
	public UILabel text_refill_your_stamina_Lbl_onlyRefil;
	
	public UILabel guidanceLabel;

	public UITexture boostImage;
}
