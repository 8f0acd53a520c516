/*
 * Inspector references for one VIP tier row: badge, purchase amount, and two reward slots. Each
 * slot has an image, count, tip and coming-soon text, and eVipDetailItemClick animates the tips.
 */
using UnityEngine;

public class rVipDetailItem : MonoBehaviour 
{
	public UISprite badgeImage;
	public UILabel badgeNumberLbl;

	public UILabel tierPurchaseAmountLbl;

	public GameObject reward1;
	public UISprite reward1Image;
	public UILabel reward1CountLbl;
	public UIWidget reward1Tip;
	public UILabel reward1TipText;
	public UILabel reward1ComingSoonText;

	public GameObject reward2;
	public UISprite reward2Image;
	public UILabel reward2CountLbl;
	public UIWidget reward2Tip;
	public UILabel reward2TipText;
	public UILabel reward2ComingSoonText;

}
