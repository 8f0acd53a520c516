/*
 * Public references to a feeder selection screen's empty-list image and text, its button, cost and
 * count labels, its tab buttons with their labels, and its scroll view and wrap container.
 */
using System.Collections.Generic;
using UnityEngine;

public class rFeederSelectorScreen : MonoBehaviour
{
	public UITexture noHeroesAvailableImage;

	public UILabel noHeroesAvailableTextLabel;

	public UILabel resetButtonLabel;

	public UILabel doneButtonLabel;

	public UILabel enhancementCostLabel;

	public UILabel enhancementCostValueLabel;

	public UILabel noOfFeedersLabel;

	public UILabel feederCountLabel;

	public UILabel cardsLabel;

	public List<UILabel> tabLabelList;

	public List<UIButton> tabList;

	public UIButton doneButton;

	public UIButton resetButton;

	public UIScrollView scrollView;

	public UIWrapContent wrapContent;
}
