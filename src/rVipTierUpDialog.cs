/*
 * Inspector references for the VIP tier-up dialog: texts, button labels, badge sprite and number,
 * and a glow transform.
 */
using UnityEngine;

public class rVipTierUpDialog : MonoBehaviour 
{
	public UILabel title;
	public UILabel toptext;
	public UILabel giftBtnLabel;
	public UILabel vipBtnLabel;
	public UILabel goToVipText;
	public UILabel goToGiftsText;

	public UILabel badgeNumber;
	public UISprite badgeImage;

	public Transform glowTransform;
}
