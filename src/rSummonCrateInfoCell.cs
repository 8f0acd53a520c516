/*
 * Holds references for one crate info cell: background sprites, title and chance labels, and its
 * hero card objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class rSummonCrateInfoCell : MonoBehaviour {
    
    public List<UISprite>       backgroundSpriteList;

	public UILabel				titleLabel;
	public UILabel				percentageChanceLabel;
	public List<GameObject>		heroCards;
}
