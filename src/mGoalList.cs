/*
 * Holds the active, displayable-active and completed goal lists that cGoalsView reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalList
{
	public List<mGoal> activeGoals;
	public List<mGoal> activeGoalsToDisplay;
	public List<mGoal> completedGoals;
	
	public void MoveGoalToCompletedList(mGoal goal)
	{
		if(goal == null)
			return;
		
		// Removes the goal from activeGoals only, and appends it to completedGoals even when it
		// was not found. activeGoalsToDisplay is left untouched.
		activeGoals.Remove(goal);
		completedGoals.Add(goal);
	}
}
