/*
 * Holds references to the widgets of one crop market row: an enabled and a disabled set of
 * objects, caption and value labels, crop image, required-level label, tap handler, drag-scroll
 * component, background sprite and button.
 */
using UnityEngine;

public class rCropMarketItem : MonoBehaviour 
{
	public GameObject enabledSet;
	public GameObject disabledSet;
	
	public UILabel lblCropName;
	public UILabel lblTimeCaption;
	public UILabel lblTimeValue;
	public UILabel lblCostCaption;
	public UILabel lblCostValue;
	public UILabel lblSaleCaption;
	public UILabel lblSaleValue;
	public UILabel lblExpCaption;
	public UILabel lblExpValue;
	public UILabel lblRemaining;

	public UITexture imgCrop;
	public UILabel lblRequireslevel;
	public eCropTapped tapEvent;
	public UIDragScrollView dragScrollView;
	public UISprite bgSprite;
	
	public UIButton button;
}
