/*
 * Inspector-wired references to a dialog's buttons, labels and background sprites, which
 * cIsoUIView reads once in Awake. The prepurchase dialog uses the rotate, cancel and place labels,
 * and the object-tapped dialog uses the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class rIsoDlgBtn : MonoBehaviour
{
	public List<UISprite> buttonBgs;
	public UILabel rotateLbl;
	public UILabel cancelLbl;
	public UILabel placeLbl;
	public UILabel infoLbl;
	public UILabel storeLbl;
	public UILabel sellLbl;
	public UILabel plantLbl;
	public UILabel caption;
	
	public GameObject infoBtn;
	public GameObject plantBtn;
	public GameObject sellBtn;
	public TweenScale plantBtnTweenScale;
	public UISprite plantBtnSprite;
	public UIButton plantBtnUIButton;
	public UISprite storeBtnSprite;
	public UIButton storeBtnUIButton;
	public UISprite sellBtnSprite;
	public UIButton sellBtnUIButton;
	public UISprite rotateBtnSprite;
	public UISprite placeBtnSprite;
	public UIButton rotateBtnUIButton;
	public UIButton placeBtnUIButton;
}
