/*
 * Holds the heroes dialog's title, its empty-state widgets and its scrolling list widgets.
 */
using UnityEngine;

public class rViewYourHeroesDialog : MonoBehaviour {

	public UILabel titleLabel ;

	public UISprite noHeroesAvailableStrip ;

	public UITexture noHeroesAvailableTextTexture;

	public UIScrollView scrollView ; 

	public UIWrapContent wrapContent;

}
