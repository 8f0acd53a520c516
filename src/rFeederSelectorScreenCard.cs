/*
 * One feeder card's hero and selected flag, plus its display parts: name, stat and grade labels,
 * level bar, lower backgrounds, selection glows, tick and stamp, and lists of grade, order and
 * evolution icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class rFeederSelectorScreenCard : MonoBehaviour
{
	public mHero feeder;

	public bool isSelected;

	public UILabel feederNameLabel;

	public UILabel championTypeLabel;

	public UILabel levelLabel;

	public UILabel attackLabel;

	public UILabel defenseLabel;

	public UILabel masteryLabel;

	public UILabel gradeLabel;

	public UILabel stampLabel;

	public UITexture feederImage;

	public UISprite feederLowerBackground;

	public UISprite championLowerBackground;

	public UISprite levelProgressBar;

	public UISprite championSelectionGlow;

	public UISprite heroSelectionGlow;

	public UISprite selectionTick;

	public UISprite stamp;

	public List<UISprite> gradeIconList;

	public List<UISprite> orderIconList;

	public List<UISprite> evolutionStarList;
}
