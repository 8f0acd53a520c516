/*
 * One hero card's parts, filled by the view. gradeIconList is indexed by Grade − 1, orderIconList
 * by Order − 1, and the first Evolution stars are lit.
 */
using System.Collections.Generic;
using UnityEngine;

public class rHeroSelectorScreenCard : MonoBehaviour
{
	public mHero hero;

	public UILabel heroNameLabel;

	public UILabel championTypeLabel;

	public UILabel levelLabel;

	public UILabel attackLabel;

	public UILabel defenseLabel;

	public UILabel masteryLabel;

	public UILabel gradeLabel;

	public UITexture heroImage;

	public UISprite heroLowerBackground;

	public UISprite championLowerBackground;

	public UISprite levelProgressBar;

	public List<UISprite> gradeIconList;

	public List<UISprite> orderIconList;

	public List<UISprite> evolutionStarList;
}
