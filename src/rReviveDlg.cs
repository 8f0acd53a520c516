/*
 * Holds the revive dialog's widgets; cReviveView disables renderLabels and renderSprites when
 * closing and enables buyTween when no potions are left.
 */
using UnityEngine;
using System.Collections.Generic;

public class rReviveDlg : MonoBehaviour
{
	public List<UILabel> renderLabels;
	public List<UISprite> renderSprites;

	public UILabel titleLbl;
	public UILabel cleanLbl;
	public UILabel potionValue;
	public UILabel reviveLbl;
	public UILabel instructionsLbl;
	public UILabel buyLbl;
	public TweenScale buyTween;
}
