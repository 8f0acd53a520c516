/*
 * Inspector references for the goals panel: a grid and scroll view each for the active and
 * completed tabs, title, tab and column labels, tab toggles, an empty-state label and frame, and a
 * cell object.
 */
using UnityEngine;

public class rGoalsPanel : MonoBehaviour {

	public UIGrid activeGoalCellsGrid;

	public UIScrollView activeGoalScroll;

	public UIGrid completedGoalCellsGrid;

	public UIScrollView completedGoalScroll;

	public UILabel TitleLabel;

	public UILabel activeTabLabel;

	public UILabel compeltedTabLabel;

	public UILabel noGoalsLabel;

	public UILabel goalColumnLabel;

	public UILabel progressColumnLabel;

	public UILabel rewardColumnLabel;

	public UILabel characterLabel;

	public UIToggle activeGoalsTab;

	public UIToggle completedGoalsTab;

	public UISprite noGoalsFrame;

	public GameObject goalsCell;
}
