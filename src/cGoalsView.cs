/*
 * Builds and tears down the goal screens under the HUD camera: a list panel with active and
 * completed scrolls, a per-goal info panel, and a completion panel that shows a reward. Each panel
 * is loaded from Resources and pushed onto cViewStack together with the method that closes it. It
 * is then parented to the HUD camera and given zero local position and unit scale. The list and
 * info panels are kept in fields so that later calls can reach them: localizing, adding cells,
 * switching tabs and closing. Each completion panel is instead captured in its own close delegate.
 * Goal data comes from the lists in cGoals' goalsModel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cGoalsView : Singleton<cGoalsView>
{
	//references
	rGoalsPanel goalsPanelRef;
	/// <summary>
	/// Holds the info panel opened most recently. CloseGoalInfoPanel destroys whatever this field
	/// points at.
	/// </summary>
	rGoalInfoPanel goalInfoPanelRef;

	/// <summary>
	/// Opens the goals panel
	/// </summary>
	public void OpenGoalsPanel()
	{
		Singleton<cHUD>.Instance.DisableHud(false);
		
		GameObject goalsPanel = Instantiate(Resources.Load("GoalsPanel")) as GameObject;
		
		// Pairs the new panel with CloseGoalsPanel on the view stack.
		Singleton<cViewStack>.Instance.PushView(goalsPanel, CloseGoalsPanel);
		// Parenting first, then zeroing the local position and setting unit scale, puts the panel
		// at the camera's origin at prefab size, wherever Instantiate placed it.
		goalsPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		goalsPanel.transform.localPosition = Vector3.zero;
		goalsPanel.transform.localScale = Vector3.one;

		// Must be assigned before Localize and CreateScroll run, because both read goalsPanelRef,
		// AddGoal included.
		goalsPanelRef = goalsPanel.GetComponent<rGoalsPanel>();

		// Opening the list clears the new-goal counter, and the HUD notification is refreshed to
		// match.
		Singleton<cGoals>.Instance.countOfNewGoals = 0;
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();
		

		//localize panel
		Localize();

		//create active goals scroll
		CreateScroll(Singleton<cGoals>.Instance.goalsModel.activeGoalsToDisplay, goalsPanelRef.activeGoalScroll, goalsPanelRef.activeGoalCellsGrid);

		//create completed goals scroll
		CreateScroll(Singleton<cGoals>.Instance.goalsModel.completedGoals, goalsPanelRef.completedGoalScroll, goalsPanelRef.completedGoalCellsGrid);
	}
	
	/// <summary>
	/// Localizes the goal panel view
	/// </summary>	
	void Localize()
	{
		goalsPanelRef.TitleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GOALS");
		
		// The character text has three cases. If displayable active goals exist it is
		// KEY_GOAL_CHARACTER_TEXT. If active goals exist but the display list is empty it is
		// KEY_RAISE_LEVEL. With no active goals at all it is KEY_CONGRATULATIONS. The display list
		// is checked first, so it wins when both lists have entries.
		if (Singleton<cGoals>.Instance.goalsModel.activeGoalsToDisplay.Count > 0)
		{
			goalsPanelRef.characterLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GOAL_CHARACTER_TEXT");
		}
		else if (Singleton<cGoals>.Instance.goalsModel.activeGoals.Count > 0)
		{
			goalsPanelRef.characterLabel.text = Singleton<cLocale>.Instance.GetString("KEY_RAISE_LEVEL");
		}
		else
		{
			goalsPanelRef.characterLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATULATIONS");
		}
		
		goalsPanelRef.activeTabLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ACTIVE");
		goalsPanelRef.compeltedTabLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COMPLETED");
		goalsPanelRef.goalColumnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GOALS");
		goalsPanelRef.progressColumnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_PROGRESS");
		goalsPanelRef.rewardColumnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_REWARD");
		
		// The empty-list message depends on activeGoals, not on the display list. With two active
		// goals and none displayable it reads KEY_NO_GOALS. Only with zero active goals does it
		// read KEY_ALL_GOALS_COMPLETED.
		if (Singleton<cGoals>.Instance.goalsModel.activeGoals.Count > 0)
		{
			goalsPanelRef.noGoalsLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NO_GOALS");
		}
		else
		{
			goalsPanelRef.noGoalsLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ALL_GOALS_COMPLETED");
		}
	}

	/// <summary>
	/// Creates the active or completed scroll
	/// </summary>
	/// <param name="goals">Goals.</param>
	/// <param name="scroll">Scroll.</param>
	/// <param name="grid">Grid.</param>
	public void CreateScroll(List<mGoal> goals, UIScrollView scroll, UIGrid grid)
	{
		//create goal cells and place them in the grid
		foreach (mGoal goalMdl in goals) 
		{
			// Cells are added in list order. An empty list adds none, and a null list throws in
			// the foreach.
			AddGoal(goalMdl, grid);
		}

		//reposition grid
		grid.repositionNow = true;
		// Setting repositionNow makes the NGUI grid lay out the new cells on its next update.
		// ResetPosition then returns the scroll view to its starting position.
		scroll.ResetPosition();
	}
	
	/// <summary>
	/// Opens the goal info panel
	/// </summary>
	/// <param name="goalModel">Goal model</param>
	public void OpenGoalInfoPanel(mGoal goalModel)
	{
		// Each call loads a fresh info panel and pushes it with CloseGoalInfoPanel as its close
		// callback.
		GameObject goalInfoPanel = Instantiate(Resources.Load("GoalInfoPanel")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(goalInfoPanel, CloseGoalInfoPanel);
		goalInfoPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		goalInfoPanel.transform.localPosition = Vector3.zero;
		goalInfoPanel.transform.localScale = Vector3.one;
		
		// After the component is taken, the icon is chosen. Hero-category goals use heroGoalIcons
		// keyed by goal type; all others use goalIcons keyed by category. A key missing from the
		// chosen dictionary makes the indexer throw KeyNotFoundException.
		goalInfoPanelRef = goalInfoPanel.GetComponent<rGoalInfoPanel>();
		//set goal icon
		
		goalInfoPanelRef.goalIcon.spriteName = (goalModel.categoryCode== GoalCategory.Hero)?kGoal.heroGoalIcons[goalModel.type]: kGoal.goalIcons[goalModel.categoryCode];
		
		//set panel title
		goalInfoPanelRef.panelTitle.text = goalModel.name;
		
		//set description
		goalInfoPanelRef.description.text = goalModel.shortDescription;
		
		//set reward items
		if(goalModel.rewardItemID > 0)
		{
			// Only one reward is shown, in the priority item, then gold, then gems. A goal with
			// rewardItemID 12 and rewardGold 50 shows only the item. If none is positive, no
			// reward widget is activated and rewardDescription is never set here.
			goalInfoPanelRef.rewardItem.gameObject.SetActive(true);
			// Builds an item model from the live catalog entry keyed by the id string, so that
			// cCatalog can supply the UI texture.
			mIsoObjectExt rewardItem = new mIsoObjectExt( GenericHelper.GetDictionary(goalModel.rewardItemID.ToString(),Singleton<cData>.Instance.GameData.LiveCatalogDictionary),goalModel.rewardItemID);
			goalInfoPanelRef.rewardItem.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(rewardItem,goalInfoPanelRef.rewardItem);
			// Multiplies the existing local scale by GetImageScale, given 100 and 70 and the
			// texture widget's current width and height.
			goalInfoPanelRef.rewardItem.transform.localScale = goalInfoPanelRef.rewardItem.transform.localScale * GenericHelper.GetImageScale(100, 70, goalInfoPanelRef.rewardItem.width, goalInfoPanelRef.rewardItem.height);

			goalInfoPanelRef.rewardDescription.text = "x 1";

		}
		else if(goalModel.rewardGold > 0)
		{
			goalInfoPanelRef.rewardGold.gameObject.SetActive(true);
			// Concatenating with an empty string turns the integer amount into label text, so 250
			// becomes "250".
			goalInfoPanelRef.rewardDescription.text = "" +goalModel.rewardGold ; 
		}
		else if(goalModel.rewardGems > 0)
		{
			goalInfoPanelRef.rewardGems.gameObject.SetActive(true);
			goalInfoPanelRef.rewardDescription.text = "" +goalModel.rewardGems ; 
		}
		
		//set tips
		goalInfoPanelRef.tips.text = goalModel.longDescription;
		
		//set labels
		goalInfoPanelRef.tipsTitleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_TIPS");
		goalInfoPanelRef.descriptionTitleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_DESCRIPTION");
		goalInfoPanelRef.rewardDescriptionTitleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_REWARD");

	}
	
	/// <summary>
	/// Closes the goal info panel.
	/// </summary>
	public void CloseGoalInfoPanel()
	{
		//destroy goal info panel
		NGUITools.Destroy(goalInfoPanelRef.gameObject);
	}
	
	
	/// <summary>
	/// Opens the goal completion panel.
	/// </summary>
	/// <param name="goalModel">Goal model.</param>
	public void OpenGoalCompletionPanel(mGoal goalModel)
	{
		//Enable Disable the 2D camera on Hubmap
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
		GameObject goalCompletionPanel = Instantiate(Resources.Load("GoalCompletionPanel")) as GameObject;
		// The delegate captures this call's own GameObject. Closing it destroys exactly that
		// instance, even when several completion panels are open.
		Singleton<cViewStack>.Instance.PushView(goalCompletionPanel, delegate() {		
			//stuff want to do when the open goal completion panel is closed
			CloseGoalCompletionPanel(goalCompletionPanel);			
		});
		goalCompletionPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		goalCompletionPanel.transform.localPosition = Vector3.zero;
		goalCompletionPanel.transform.localScale = Vector3.one;
		
		// The hub map call above passes false when the panel opens; CloseGoalCompletionPanel makes
		// the same call with true as it closes.
		rGoalCompletionPanel goalCompletionPanelRef = goalCompletionPanel.GetComponent<rGoalCompletionPanel>();
		
		//set up reward
		if(goalModel.rewardItemID > 0)
		{
			goalCompletionPanelRef.rewardItemIcon.gameObject.SetActive(true);
			mIsoObjectExt rewardItem = new mIsoObjectExt( GenericHelper.GetDictionary(goalModel.rewardItemID.ToString(),Singleton<cData>.Instance.GameData.LiveCatalogDictionary),goalModel.rewardItemID);
			goalCompletionPanelRef.rewardItemIcon.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(rewardItem,goalCompletionPanelRef.rewardItemIcon);
			goalCompletionPanelRef.rewardItemIcon.transform.localScale = goalCompletionPanelRef.rewardItemIcon.transform.localScale * GenericHelper.GetImageScale(100, 70, goalCompletionPanelRef.rewardItemIcon.width, goalCompletionPanelRef.rewardItemIcon.height);

			// The completion panel shows the item's name. Gold and gems show the amount, a space
			// and the localized word, so 250 gold yields "250 " followed by the KEY_GOLD string.
			goalCompletionPanelRef.rewardDescription.text = rewardItem.GetName();
		}
		else if(goalModel.rewardGold > 0)
		{
			goalCompletionPanelRef.rewardGoldIcon.gameObject.SetActive(true);
			goalCompletionPanelRef.rewardDescription.text = "" + goalModel.rewardGold + " " + Singleton<cLocale>.Instance.GetString("KEY_GOLD");
		}
		else if(goalModel.rewardGems > 0)
		{
			goalCompletionPanelRef.rewardGemsIcon.gameObject.SetActive(true);
			goalCompletionPanelRef.rewardDescription.text = "" + goalModel.rewardGems + " " +Singleton<cLocale>.Instance.GetString("KEY_GEMS");
		}
		
		//set up goal name
		goalCompletionPanelRef.goalName.text = goalModel.name;
		
		//localize
		goalCompletionPanelRef.congratulationsTitle.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATULATIONS");
		goalCompletionPanelRef.rewawrdText.text = Singleton<cLocale>.Instance.GetString("KEY_REWARD");
		
	}
	
	/// <summary>
	/// Destroy the goal completion panel
	/// </summary>
	/// <param name="goalCompletionPanel">Goal completion panel</param>
	public void CloseGoalCompletionPanel(GameObject goalCompletionPanel)
	{
		//Enable Disable the 2D camera on Hubmap
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		// Receives the panel captured by the delegate in OpenGoalCompletionPanel, after the hub
		// map call has been reversed.
		NGUITools.Destroy(goalCompletionPanel);		
	}

	
	/// <summary>
	/// shows active goals and hide completed goals
	/// </summary>
	public void ActiveGoalsTabClicked()
	{
		// UIToggle.current is the toggle whose change fired this handler. Acting only when its
		// value is true ignores the event of a tab being switched off.
		if(UIToggle.current.value)
		{
			ShowActiveGoals();
		}
	}
	
	/// <summary>
	/// shows completed goals
	/// </summary>
	public void CompletedGoalsTabClicked()
	{
		// Same guard: only the tab that became selected changes the view.
		if(UIToggle.current.value)
		{
			ShowCompletedGoals();
		}
	}
	
	/// <summary>
	/// shows active goals and hides completed goals
	/// </summary>
	public void ShowActiveGoals()
	{		
		// A null or empty list shows noGoalsFrame and hides both scrolls; otherwise only the
		// active scroll is visible.
		if(Singleton<cGoals>.Instance.goalsModel.activeGoalsToDisplay == null || Singleton<cGoals>.Instance.goalsModel.activeGoalsToDisplay.Count == 0)
		{
			goalsPanelRef.noGoalsFrame.gameObject.SetActive(true);
			goalsPanelRef.activeGoalScroll.gameObject.SetActive(false);
			goalsPanelRef.completedGoalScroll.gameObject.SetActive(false);
		}
		else
		{
			goalsPanelRef.activeGoalScroll.gameObject.SetActive(true);
			goalsPanelRef.completedGoalScroll.gameObject.SetActive(false);
			goalsPanelRef.noGoalsFrame.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// shows completed goals and hides active goals
	/// </summary>
	public void ShowCompletedGoals()
	{	
		// Mirrors ShowActiveGoals for completedGoals and uses the same noGoalsFrame.
		if(Singleton<cGoals>.Instance.goalsModel.completedGoals == null || Singleton<cGoals>.Instance.goalsModel.completedGoals.Count == 0)
		{
			goalsPanelRef.noGoalsFrame.gameObject.SetActive(true);
			goalsPanelRef.activeGoalScroll.gameObject.SetActive(false);
			goalsPanelRef.completedGoalScroll.gameObject.SetActive(false);
		}
		else
		{
			goalsPanelRef.completedGoalScroll.gameObject.SetActive(true);
			goalsPanelRef.activeGoalScroll.gameObject.SetActive(false);
			goalsPanelRef.noGoalsFrame.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds a goal to the scroll
	/// </summary>
	/// <param name="goalModel">Goal model</param>
	/// <param name="grid">Grid</param>
	void AddGoal(mGoal goalModel, UIGrid grid)
	{
		// Clones the goalsCell template held by the goals panel and activates the clone, leaving
		// the template itself unchanged.
		GameObject goalCell = Instantiate(goalsPanelRef.goalsCell) as GameObject;
		
		goalCell.SetActive(true);
		
		//parent must be set before doing any localisations otherwise collider size will not be calculated correctly
		goalCell.transform.parent = grid.transform;
		goalCell.transform.localPosition = Vector3.zero;
		goalCell.transform.localScale = Vector3.one;
		
		rGoalCell goalCellRef = goalCell.GetComponent<rGoalCell>();
		goalCellRef.goalModel = goalModel;
		// Same icon rule as OpenGoalInfoPanel, with the same KeyNotFoundException for keys that
		// are absent.
		goalCellRef.goalIcon.spriteName = (goalModel.categoryCode== GoalCategory.Hero)?kGoal.heroGoalIcons[goalModel.type]: kGoal.goalIcons[goalModel.categoryCode];
		goalCellRef.goalLabel.text = goalModel.name;
		goalCellRef.infoButtonLabel.text = Singleton<cLocale>.Instance.GetString("KEY_INFO");
		goalCellRef.newTagLabel.text = Singleton<cLocale>.Instance.GetString("KEY_NEW");
		
		// Completed goals always show full progress and never get the new tag.
		if(goalModel.isCompleted)
		{
			goalCellRef.progressBarFill.fillAmount = 1;
		}
		else
		{
			// Progress is currentCount divided by completionCount, clamped to the range 0 to 1.
			// Three of four gives 0.75, while six of four clamps to 1.
			goalCellRef.progressBarFill.fillAmount = Mathf.Clamp(((float) goalModel.currentCount / (float) goalModel.completionCount), 0f, 1f);
			Dictionary<string,object> dictionary  = Singleton<cPlayerPrefs>.Instance.ActiveGoalsDictionary;
			// The new tag appears only on incomplete goals, and only when the active-goals prefs
			// dictionary is non-null and non-empty and GetBool for this goal's itemId returns
			// false. With no stored entries, no cell is tagged.
			if(dictionary!=null && dictionary.Count>0){

				bool hasSeen= GenericHelper.GetBool (goalModel.itemId.ToString(),dictionary);
				if (!hasSeen) {
					goalCellRef.newTag.SetActive(true);
				}
			}
		}
		
		// Rounds the fill to a whole percent: two of three gives about 0.667 and the label "67%".
		goalCellRef.progressBarLabel.text = Mathf.RoundToInt(goalCellRef.progressBarFill.fillAmount * 100) + "%";
		
		
		//set up reward
		if(goalModel.rewardItemID > 0)
		{
			// The same reward priority as the info panel applies. Here the image is fitted with 50
			// and 40, and the label reads "x1".
			goalCellRef.rewardItem.gameObject.SetActive(true);
			//item objects are created with a sprite clone so object is assigned to it when spawning.
			//For UI has to write custom code to make it work.
			mIsoObjectExt reward0 = new mIsoObjectExt( GenericHelper.GetDictionary(goalModel.rewardItemID.ToString(),Singleton<cData>.Instance.GameData.LiveCatalogDictionary),goalModel.rewardItemID);
			goalCellRef.rewardItem.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(reward0,goalCellRef.rewardItem);
			goalCellRef.rewardItem.transform.localScale = goalCellRef.rewardItem.transform.localScale * GenericHelper.GetImageScale(50, 40, goalCellRef.rewardItem.width, goalCellRef.rewardItem.height);
			goalCellRef.rewardLabel.text = "x1";
		}
		else if(goalModel.rewardGold > 0)
		{
			goalCellRef.rewardGold.gameObject.SetActive(true);
			goalCellRef.rewardLabel.text = "" +goalModel.rewardGold ; 
		}
		else if(goalModel.rewardGems > 0)
		{
			goalCellRef.rewardGems.gameObject.SetActive(true);
			goalCellRef.rewardLabel.text = "" +goalModel.rewardGems ; 
		}
	}
	
	/// <summary>
	/// Closes the goals panel
	/// </summary>
	public void CloseGoalsPanel()
	{
		// Destruction is deferred. The coroutine runs on this component, waits one frame, then
		// re-enables the HUD and destroys the panel, so goalsPanelRef still points at the panel
		// for the rest of the current frame.
		StartCoroutine(CloseNextFrame());
	}
	IEnumerator CloseNextFrame()
	{
		yield return null;
		
		Singleton<cHUD>.Instance.EnableHud(false);
		NGUITools.Destroy(goalsPanelRef.gameObject);
	}
}
