/*
 * Holds a champion card's slot index, assigned hero and UI widgets; eChampionCard reads
 * championType and champion from this component.
 */
using UnityEngine;
using Holoville.HOTween;

public class rChampionCard : MonoBehaviour {
	public int championType;
	public mHero champion;
	public UISprite defaultChampionImage;
	public UISprite lockImage;
	public UISprite questionMarkImage;
	public UITexture championImage;
	public UILabel championNameLabel;
	public UILabel championTypeLabel;
	public UILabel guidanceLabel;

	public UISprite attackDefensePlaceholder;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel skillLabel;

	public UIButton assignButton;
	public UIButton infoButton;

	protected rChampionCard() { }
}
